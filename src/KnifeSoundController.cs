/*
 * Plays a weapon's sounds on one AudioSource added in Awake: ShootSound picks a random clip from
 * the shoot array on every call, while the empty and bolt sounds use fixed clips.
 */
using UnityEngine;

public class KnifeSoundController : GunSoundController {
private AudioSource audio;

public AudioClip[] shoot;
public AudioClip shootEmpty;
public AudioClip boltpull;

void Awake () {
		audio = gameObject.AddComponent("AudioSource") as AudioSource;
		audio.loop = false;
		audio.playOnAwake = false;
		audio.clip = shootEmpty;
		audio.volume = 1;
	}
	public override void ShootSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }

	        // The int Random.Range excludes the top, so with four clips the index is 0 to 3; an
	        // empty array throws here.
	        audio.clip = shoot[Random.Range(0,shoot.Length)];
			audio.Play();
	}

    public void ShootEmptySound()
    {
        
        if(!GameR.bSound)
        {
            return;
        }

        audio.clip = shootEmpty;
        audio.Play();
    }

    public override void BoltpullSound()
    {
        
        if(!GameR.bSound)
        {
            return;
        }

        audio.clip = boltpull;
        audio.Play();
    }

}
