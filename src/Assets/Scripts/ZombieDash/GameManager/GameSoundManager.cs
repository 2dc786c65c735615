/*
 * Plays the looping menu music whenever the game is outside gameplay and sound is on, and stops it
 * otherwise. It checks these conditions every frame, reading the shared state in GameR.
 */
using UnityEngine;

public class GameSoundManager : MonoBehaviour{

	AudioSource gameAudio;
	void Start () {
		gameAudio=this.gameObject.AddComponent("AudioSource") as AudioSource;
		gameAudio.loop=true;
		gameAudio.playOnAwake=false;
		gameAudio.volume=0.5f;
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
                // Restarts playback when the clip was changed or the source has stopped, so
                // turning sound back on resumes the menu track.
                if(gameAudio.clip!=GameR.gameSoundRes.menuSound||!gameAudio.isPlaying){
					gameAudio.clip=GameR.gameSoundRes.menuSound;
					gameAudio.Play();
				}
			}
		}else {
			if(gameAudio.isPlaying) {
				gameAudio.Stop();
			}
		}
	}
}
