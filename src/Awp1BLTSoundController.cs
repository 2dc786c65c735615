/*
 * Plays a gun's shot, reload and bolt sounds from two AudioSources it adds to its GameObject in
 * Awake: the second plays only the shot clip, and the first carries the reload chain. ClipSound
 * starts a timed chain through Invoke: clip-out, clip-in 1.0 s later, bolt-back 0.5 s after that,
 * then bolt-forward 0.5 s later, 2.0 s from the call. Every entry point returns early when
 * GameR.bSound is false, which also stops a pending chain at its next step.
 */
using UnityEngine;

public class Awp1BLTSoundController : GunSoundController {

	public AudioClip Shoot;
	private AudioSource gunAudio;
	/// <summary>
	/// A shot played here leaves a reload clip on gunAudio running, because Play restarts only the
	/// source it is called on.
	/// </summary>
	private AudioSource gunAudio2;

	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpullback;
	public AudioClip boltpullforward;

	void Awake () {
		gunAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio.loop = false;
		gunAudio.playOnAwake = false;
		gunAudio.clip = Shoot;
		gunAudio.volume = 1;
		
		gunAudio2 = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio2.loop = false;
		gunAudio2.playOnAwake = false;
		gunAudio2.clip = Shoot;
		gunAudio2.volume = 1;
		
		gunAudio2.clip = Shoot;
	}

	void Update () {

	}
	
	public override void ShootSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }

	  gunAudio2.clip = Shoot;
	    gunAudio2.Play();
	}


    public override void ClipSound()
    {
        if (!GameR.bSound)
        {
            return;
        }

        gunAudio.clip = clipout;
        gunAudio.Play();

        // Invoke finds the method by its name string, so renaming ClipInSound stops the chain.
        Invoke("ClipInSound",1.0f);
    }

    public void ClipInSound()
    {
        if (!GameR.bSound)
        {
            return;
        }

        gunAudio.clip = clipin;
        gunAudio.Play();
        Invoke("JujiBoltpullSound", 0.5f);
    }

    public override void JujiBoltpullSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }

        gunAudio.clip = boltpullback;
        gunAudio.Play();

        Invoke("JujiBoltpull2Sound", .5f);
    }
	
    public void JujiBoltpull2Sound()
    {
        if (!GameR.bSound)
        {
            return;
        }

        gunAudio.clip = boltpullforward;
        gunAudio.Play();
    }
    public override void BoltpullSound()
    {
        
        if(!GameR.bSound)
        {
            return;
        }

        // Plays through the component's built-in audio property, not through gunAudio or
        // gunAudio2.
        audio.clip = boltpullback;
        audio.Play();
    }
}
