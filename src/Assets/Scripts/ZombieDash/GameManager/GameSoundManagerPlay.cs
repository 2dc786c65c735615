/*
 * Plays looping ambient sound only during gameplay with sound enabled, and stops it in every other
 * state. The clip is picked at random from GamePlayR's surroundings array.
 */
using System;
using UnityEngine;

public class GameSoundManagerPlay : MonoBehaviour{

	AudioSource gameAudio;
	int sRandow=-1;
	void Start () {
		gameAudio=this.gameObject.AddComponent("AudioSource") as AudioSource;
		gameAudio.loop=true;
		gameAudio.playOnAwake=false;
		gameAudio.volume=1f;
		gameAudio.minDistance=0;
		gameAudio.maxDistance=0;
		
		gameAudio.rolloffMode=AudioRolloffMode.Linear;
		
	}

	// Update is called once per frame
	void Update () {
		if(GameR.gameState!=GameState.GAMEPLAY) {
			if(!GameR.bSound) {
					if(gameAudio.isPlaying) {
						gameAudio.Stop();
					}		
			}else {
				if(gameAudio.isPlaying) {
					gameAudio.Stop();
				}
				
			}
		}else {
			if(!GameR.bSound) {
					if(gameAudio.isPlaying) {
						gameAudio.Stop();
					}		
			}else {
				// A new random clip is chosen only when the source is not playing. Because loop is
				// true, the same clip repeats until a state change stops it.
				if(!gameAudio.isPlaying)	{
				    gameAudio.clip = GamePlayR.gameSoundResPlay.surroundings[UnityEngine.Random.Range(0, GamePlayR.gameSoundResPlay.surroundings.Length)];
					gameAudio.Play();
				}	
			}			
		}
	}
}
