using UnityEngine;
using UnityEngine.UI;

public class MeterRaised : MonoBehaviour {
	public Text text;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
		// Refreshes every fifth frame to limit string building.
		if ((Time.frameCount % 5) == 0)
        {
			text.text = BikerController.instance.MeterRaised.ToString("0 " + Language.Get("METERS"));
		}
	}
}
