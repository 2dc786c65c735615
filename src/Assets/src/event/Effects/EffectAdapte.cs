using UnityEngine;

public class EffectAdapte : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ParticleSystem ps = GetComponent<ParticleSystem>();
		// Uses the smaller AdjustGui factor times 800. AdjustGui's Awake must have run first, or
		// the factors are still 0.
		ps.startSize *= 800*(AdjustGui.xScale<AdjustGui.yScale?AdjustGui.xScale:AdjustGui.yScale);
		ps.startSpeed *= 800*(AdjustGui.xScale<AdjustGui.yScale?AdjustGui.xScale:AdjustGui.yScale);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate(){
		
	}
}
