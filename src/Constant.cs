using UnityEngine;

/// <summary>
/// Screen anchor for an ad banner.
/// </summary>
public enum AdMobAdPlacement
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight    
}

/// <summary>
/// Banner sizes; the names give width by height in pixels.
/// </summary>
public enum AdMobAndroidAd
{
	phone320x50,            //!< 320x50 Standard phone banner
	tablet300x250,         //!< Interactive Medium Rectangle Tablet Ad 300x250
	tablet468x60,           //!< Full Size Tablet Ad 468x60
	tablet728x90,           //!< 728x90 Leaderboard Tablet Ad
	smartBanner             //!< Smart Banner
}

public enum AppleGameState
{
	playing,
	won,
	lost
}
