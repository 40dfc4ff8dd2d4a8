/*
 * Orbits this object around lookAt, with the radius and height swinging over time. When lockAngle
 * is set, it oscillates around lockAngleStart instead of circling. The main camera eases its aim
 * toward lookAt plus offsetLookup.
 */
using UnityEngine;

public class RandomCameraTitle : MonoBehaviour {

	public static RandomCameraTitle instance;
	public Transform lookAt;
	Vector3 lookAtCurrentPosition;

	public bool lockAngle = false;
	public float distance = 3.0f;
	public Vector3 offsetLookup = Vector3.up;
	public float lockAngleStart = 90.0f;
	float angle = 180.0f;
	
	void Awake()
	{
		instance = this;
		lookAtCurrentPosition = lookAt.position;
	}
	
	void Start () {
	
	}

	void Update () {
		float angle = this.angle;
		float speed = 0.3f;

		if(lockAngle)
		{
			angle = Mathf.Cos(this.angle*0.01f)*45.0f+lockAngleStart;
			speed = 0.1f;
		}

		// The radius swings between 6 and 12 and the height between 1 and 9 above lookAt, both
		// driven by Time.time.
		Vector3 target = lookAt.transform.position+Quaternion.Euler(0.0f,angle,0.0f)*Vector3.right* (9.0f+Mathf.Sin(Time.time*speed)*3.0f)+Vector3.up*(Mathf.Cos(Time.time*speed*2.0f)*4.0f+5.0f);
		
		lookAtCurrentPosition = Vector3.Lerp(lookAtCurrentPosition, lookAt.position+offsetLookup, Time.deltaTime*4.0f);
		transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime*4.0f);
		Camera.main.transform.LookAt(lookAtCurrentPosition);

		this.angle+=Time.deltaTime*15.0f;

	}
}
