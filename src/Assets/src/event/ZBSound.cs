/*
 * Plays a zombie's sounds through three AudioSources added in Awake: one for roars and death, one
 * for attacks and one for hits. Every play method returns at once when GameR.bSound is false.
 * Attack and hit sounds are skipped while their source is still playing. Roars also wait a random
 * interval taken from the Zombie component's roarTime range.
 */
using UnityEngine;

public class ZBSound : MonoBehaviour {
	
	private AudioSource zombieAudio;
	private AudioSource zombieAttackAudio;
	private AudioSource zombieHitedAudio;
	
	
	public AudioClip[] zombieSound;
	public AudioClip[] zombieDie;
	public AudioClip[] zombieAttack;
	public AudioClip hited;
	
	Zombie zombie;
	
	bool bDeath = false;
	
	float preRoarTime;
	float RT;
	
	void  Awake (){
		zombieAudio = (AudioSource)gameObject.AddComponent("AudioSource");
		zombieAudio.loop = false;//循环?
		zombieAudio.playOnAwake = false;
		zombieAudio.volume = 1.0f;
		zombieAudio.rolloffMode = AudioRolloffMode.Linear;//声源模式
		
		zombieAttackAudio = (AudioSource)gameObject.AddComponent("AudioSource");
		zombieAttackAudio.loop = false;//循环?
		zombieAttackAudio.playOnAwake = false;
		zombieAttackAudio.volume = 1.0f;
		zombieAttackAudio.rolloffMode = AudioRolloffMode.Linear;//声源模式
		
		zombieHitedAudio = (AudioSource)gameObject.AddComponent("AudioSource");
		zombieHitedAudio.loop = false;//循环?
		zombieHitedAudio.playOnAwake = false;
		zombieHitedAudio.volume = 1.0f;
		zombieHitedAudio.rolloffMode = AudioRolloffMode.Linear;//声源模式
		
		zombie = gameObject.GetComponent<Zombie>();
	}
	
	
	void  Update (){
	}
	
	
	public void ZombieSound(){
		if(!GameR.bSound){
			return;
		}
		
		// RT starts at 0, so the first roar plays as soon as the source is idle; after that the
		// wait is a random value between roarTime.x and roarTime.y.
		if(!zombieAudio.isPlaying && Time.time-preRoarTime>=RT){
			preRoarTime = Time.time;
		    RT = Random.Range(zombie.roarTime.x, zombie.roarTime.y);
		    zombieAudio.clip = zombieSound[Random.Range(0, zombieSound.Length)];
			zombieAudio.Play();
			
			
		}
	}
	
	
	public void ZombieAttackSound(){
		if(!GameR.bSound){
			return;
		}
		if(!zombieAttackAudio.isPlaying){
			zombieAttackAudio.clip = zombieAttack[Random.Range(0, zombieAttack.Length)];
			zombieAttackAudio.Play();		
		}
	}
	
	
	public void ZombieDieSound(){
		if(!GameR.bSound){
			return;
		}
		bDeath=true;
		// The death clip replaces any roar on the shared source without waiting for it to finish.
		zombieAudio.clip = zombieDie[Random.Range(0, zombieDie.Length)];
		zombieAudio.Play();
	}
	
	
	public void ZombieHitedSound(){
		if(!GameR.bSound){
			return;
		}
		if(!zombieHitedAudio.isPlaying){
			zombieHitedAudio.clip = hited;
			zombieHitedAudio.Play();
		}
	}
	
}
