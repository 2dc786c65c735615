using UnityEngine;
/// <summary>
/// Holds references only; Start and Update do nothing.
/// </summary>
public class RoleSliderChange : MonoBehaviour {
	public UICenterOnChild centeerChiildScr;
	public Transform grid;
	public GameObject icon;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
