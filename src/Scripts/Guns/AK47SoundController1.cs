/*
 * Plays one gun's shot, reload and bolt sounds through a single AudioSource that Awake adds; each
 * play method swaps that source's clip and calls Play, and does nothing while GameR.bSound is
 * false.
 */
using UnityEngine;

public class AK47SoundController1 : GunSoundController {
	
	public AudioClip Shoot;
	private AudioSource ak47Audio;
	
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;
	
	void Awake(){
		ak47Audio=gameObject.AddComponent("AudioSource") as AudioSource;
		ak47Audio.loop=false;
		ak47Audio.playOnAwake=false;
		ak47Audio.clip=Shoot;
		ak47Audio.volume=1.0f;
	}
	
	void Update () {
		
	}
	
	public override void ShootSound(){
		if(!GameR.bSound){
			return;
		}
		ak47Audio.clip=Shoot;
		ak47Audio.Play();
	}
	
	public override void ClipSound(){
		if(!GameR.bSound){
			return;
		}
		ak47Audio.clip=clipout;
		ak47Audio.Play();
		
		// ClipInSound runs 1.6 s later on the same source, so the clip-out sound is cut off if it
		// is still playing then.
		Invoke("ClipInSound",1.6f);
	}
	
	public void ClipInSound(){
		if(!GameR.bSound){
			return;
		}
		ak47Audio.clip=clipin;
		ak47Audio.Play();
	}
	
	public override void BoltpullSound(){
		if(!GameR.bSound){
			return;
		}
		ak47Audio.clip=boltpull;
		ak47Audio.Play();
	}
}
