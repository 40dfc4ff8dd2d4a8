using UnityEngine;

/// <summary>
/// Every frame, keeps the rain object FORWARD units ahead of and UPPER units above the main camera,
/// so it follows the view.
/// </summary>
public class Rain : MonoBehaviour {

	public float UPPER = 5;
	public float FORWARD = 20;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		transform.position = Camera.main.transform.position +  Camera.main.transform.forward * FORWARD + Camera.main.transform.up * UPPER;

	}
}
