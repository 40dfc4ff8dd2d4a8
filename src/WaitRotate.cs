using UnityEngine;

public class WaitRotate : MonoBehaviour {

	public RectTransform target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Unscaled time keeps it spinning while the game is paused; the cosine pulses the speed.
		target.Rotate (-Vector3.forward*Time.unscaledDeltaTime*Mathf.Abs(Mathf.Cos(Time.realtimeSinceStartup*4))*400);
	}
}
