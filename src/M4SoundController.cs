/*
 * Plays a gun's sounds on one AudioSource added in Awake. ClipSound chains clip-out, clip-in 0.25
 * s later and the bolt pull 0.6 s after that through Invoke, so the bolt pull starts 0.85 s after
 * the call.
 */
using UnityEngine;

public class M4SoundController : GunSoundController {

	public AudioClip Shoot;
	private AudioSource audio;

	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;

	void Awake () {
		audio = gameObject.AddComponent("AudioSource") as AudioSource;
		audio.loop = false;
		audio.playOnAwake = false;
		audio.clip = Shoot;
		audio.volume = 1;
	}

	void Update () {
	}
	
	public override void ShootSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }


		audio.clip = Shoot;
		audio.Play();
	}

	public override void ClipSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }


		audio.clip = clipout;
		audio.Play();
		Invoke("ClipInSound",0.25f);
	}

	public void ClipInSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }


		audio.clip = clipin;
		audio.Play();
        
        // Invokes the BoltpullSound override by name, the same method callers use to play the bolt
        // pull on its own.
        Invoke("BoltpullSound",0.6f);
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
