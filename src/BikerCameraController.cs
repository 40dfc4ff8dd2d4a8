/*
 * Moves the camera between preset viewpoints and stores the chosen index in PlayerPrefs under
 * camIndex. Start reads that index, defaulting to 1 and wrapping to 0 when out of range.
 * NextCamera cycles through the positions in order. Each switch re-enables the previous
 * viewpoint's hidden object before it hides the new one.
 */
using UnityEngine;

public class BikerCameraController : MonoBehaviour {


	public static BikerCameraController instance;
	public BikerCameraPosition[] positions;
	[HideInInspector]public BikerCameraPosition currentPosition;

	int camIndex; 

	void Start () 
	{
		instance = this;
		camIndex = PlayerPrefs.GetInt ("camIndex", 1);
		if (camIndex > positions.Length - 1)
		{
			camIndex = 0;
		}
		ChangeCamera (camIndex);
	}

	public void NextCamera()
	{
		camIndex++;
		if (camIndex > positions.Length - 1)
		{
			camIndex = 0;
		}
		PlayerPrefs.SetInt ("camIndex", camIndex);
		ChangeCamera (camIndex);
	}

	public void ResetHidden()
	{
		if (currentPosition != null && currentPosition.hide!=null) 
		{
			currentPosition.hide.SetActive (true);
		}
	}

	public void ResetCamera()
	{
		ChangeCamera (camIndex);
	}

	/// <summary>
	/// Fixed mode parents the camera to the target, so the camera moves with it. The other mode
	/// detaches the camera and places it once, in world space, at the target position plus the
	/// offset, so it stays put afterwards.
	/// </summary>
	public void ChangeCamera(int index)
	{
		if (currentPosition != null && currentPosition.hide!=null) 
		{
			currentPosition.hide.SetActive (true);
		}

		currentPosition = positions [index];

		if (currentPosition.mode==BikerCameraPosition.BikerCameraFollowMode.Fixed)
		{
			transform.parent = currentPosition.target;
			transform.localPosition = currentPosition.positionOffset;
			transform.localRotation = Quaternion.Euler (currentPosition.angles);
		}
		else
		{
			transform.parent = null;
			transform.position = currentPosition.target.position + currentPosition.positionOffset;
			transform.rotation = Quaternion.Euler (currentPosition.angles);
		}

		if (currentPosition.hide!=null)
		{
			currentPosition.hide.SetActive(false);
		}

		GetComponent<Camera> ().fieldOfView = currentPosition.POV;
	}

	
}
