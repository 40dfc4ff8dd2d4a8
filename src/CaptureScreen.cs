/*
 * Destroys its own GameObject as soon as it awakens.
 */
using UnityEngine;

public class CaptureScreen : MonoBehaviour
{
	void Awake () 
	{
		Destroy (gameObject);
	}

}
