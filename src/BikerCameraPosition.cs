/*
 * Serializable data for one viewpoint, applied by BikerCameraController.ChangeCamera.
 */
using UnityEngine;

[System.Serializable]
public class BikerCameraPosition 
{
	public enum BikerCameraFollowMode{ Fixed,Follower }
	public BikerCameraFollowMode mode;
	public Transform target;
	public Vector3 positionOffset;
	public Vector3 angles;
	public GameObject hide;
	public float speed = 0.2f;
	public float POV = 45.0f;
}
