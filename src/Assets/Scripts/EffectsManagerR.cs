/*
 * Plays combat visual effects at given positions. The muzzle effect is one shared particle system
 * that is moved to the fire point and replayed. Wall hits, blood and zombie death explosions each
 * spawn a new instance facing the main camera. Wall-hit and blood spawns are each limited to one
 * per 0.2 seconds, tracked by their own timestamp fields.
 */
using UnityEngine;

public class EffectsManagerR : MonoBehaviour {
	
	private float preHitWallEffect;
	
	private float prebloodOutEffect;
	
	public void PlayFireEffect(Transform point){
		GamePlayR.gameRes.fireEffect.transform.position = point.position;
		GamePlayR.gameRes.fireEffect.transform.rotation = point.rotation;
		GamePlayR.gameRes.fireEffect.Play();
	}
	
	
	public void PlayHitWallEffect(Vector3 point){
		
		if(Time.time-preHitWallEffect>0.2f){
			Instantiate(GamePlayR.gameRes.hitWallEffect, point, Camera.mainCamera.transform.rotation);
			preHitWallEffect = Time.time;
		}
		
	}
	
	public void PlayZombieDieExplosion(Vector3 point){
		Instantiate(GamePlayR.gameRes.zombieDieExplosion, point, Camera.mainCamera.transform.rotation);
	}
	
	public void PlayBloodOutEffect(Vector3 point){
		if(Time.time-prebloodOutEffect>0.2f){
			
			if(GameR.modeManager.curMode == GameMode.ZombieMode) {
				Instantiate(GamePlayR.gameRes.bloodOutEffectGreen, point, Camera.mainCamera.transform.rotation);
			}else{
				Instantiate(GamePlayR.gameRes.bloodOutEffectRed, point, Camera.mainCamera.transform.rotation);
			}
			prebloodOutEffect = Time.time;
		}
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
