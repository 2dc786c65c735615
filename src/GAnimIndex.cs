/*
 * Rolls, once per gangster, whole-number blend values that GLocomotion writes to the Animator, so
 * gangsters differ in how they move.
 */
using UnityEngine;

public class GAnimIndex  {
	
	public float idle;
	public float carefulMove;
	public float randomMove;
	public float readyFlight;
	public float reload;
	
	public GAnimIndex()
	{
		idle = Random.Range(0,6);
		carefulMove = Random.Range(0,2);//0 小碎步
		randomMove = Random.Range(0,2);//0 小碎步
		readyFlight = Random.Range(0,3);
		reload = Random.Range(0,2);
	}
}
