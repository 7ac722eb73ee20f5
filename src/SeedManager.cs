/*
 * Shows the number of collected seeds on a label. At ten it plays a sound, turns on a particle
 * effect and flags the ApplePickup component on the same object. Awake finds the tagged label and
 * seed objects and hides the particle. Start reads the SeedDestroy component from that seed, so it
 * relies on Awake having found it first. SeedCount rewrites the label from seedCount each time it
 * is called.
 */
using System;
using UnityEngine;

[Serializable]
public class SeedManager : MonoBehaviour
{
	public int seedCount;

	public int totalCount;

	private GameObject seedLabel;

	public GameObject seedParticle;

	public AudioClip seedSound;

	private GameObject seed;

	private SeedDestroy seedDestroy;

	public SeedManager()
	{
		totalCount = 10;
	}

	public virtual void Awake()
	{
		seedLabel = GameObject.FindWithTag("Label");
		if (seedParticle != null)
			seedParticle.SetActive(false);
		seed = GameObject.FindWithTag("seed");
	}

	public virtual void Start()
	{
		seedDestroy = (SeedDestroy)seed.GetComponent(typeof(SeedDestroy));
	}

	/// <summary>
	/// Only counts 0 through 10 have a case, so any other value leaves the label text as it was.
	/// Only 10 calls FinishSeed.
	/// </summary>
	public virtual void SeedCount()
	{
		switch (seedCount)
		{
			case 0:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "0 / 10";
				break;
			case 1:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "1 / 10";
				break;
			case 2:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "2 / 10";
				break;
			case 3:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "3 / 10";
				break;
			case 4:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "4 / 10";
				break;
			case 5:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "5 / 10";
				break;
			case 6:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "6 / 10";
				break;
			case 7:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "7 / 10";
				break;
			case 8:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "8 / 10";
				break;
			case 9:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "9 / 10";
				break;
			case 10:
				((UILabel)seedLabel.GetComponent(typeof(UILabel))).text = "10 / 10";
				FinishSeed();
				break;
		}
	}

	public virtual void FinishSeed()
	{
		// With no particle assigned nothing happens, and the ApplePickup flag is not set either.
		if (seedParticle != null)
		{
			GetComponent<AudioSource>().PlayOneShot(seedSound);
			seedParticle.SetActive(true);
			seedParticle.GetComponent<ParticleEmitter>().emit = true;
			((ApplePickup)GetComponent(typeof(ApplePickup))).gotAllSeeds = true;
		}
	}

	public virtual void Main()
	{
	}
}
