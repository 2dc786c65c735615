using UnityEngine;

public class DestroyEffect : MonoBehaviour {
	
	private float startTime;
	
	public float duration;
	
	void Start ()
	{
		startTime = Time.time;
	  
	}
	
	// Update is called once per frame
	void Update () {
		// Removes the object once duration seconds have passed since Start.
		if(Time.time-startTime>duration){
			Destroy(gameObject);
		}
		
	}
}
