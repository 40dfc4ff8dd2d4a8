using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour {

	Text text;
	float lastTime;
	int frame;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
		lastTime = Time.realtimeSinceStartup;
		frame = 0;
	}
	
	// Update is called once per frame
	void Update () {
		frame++;
		// Averages over at least 0.5 s of real time, not affected by timeScale; for example, 31
		// frames in 0.52 s shows about 59.6.
		if(Time.realtimeSinceStartup - lastTime > 0.5)
		{
			text.text = (frame / (Time.realtimeSinceStartup - lastTime)).ToString ();
			lastTime = Time.realtimeSinceStartup;
			frame = 0;
		}
	}
}
