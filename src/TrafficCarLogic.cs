/*
 * Drives a traffic car along consecutive road parts at a per-car random speed. BrakeState, called
 * by slow zones, sets a brake target and maybe a pass direction. Update eases speed and lateral
 * offset toward these, subject to the lock counters. It carries any overshoot onto the next road
 * part, and the car is destroyed when no part follows.
 */
using UnityEngine;

public class TrafficCarLogic :  RoadPartDestructor 
{
	RoadFollower currentRoadFollower;

	bool braked = false;
	float passDirection = 0;

	[HideInInspector] public int lockedLeft = 0;
	[HideInInspector] public int lockedRight = 0;

	public float progress = 0;
	public float positionX;

	Vector3 prevPoint = Vector3.zero;
	public Vector3 Offset = Vector3.zero;
	
	float brakeVelocity = 1.0f;
	public float passVelocity = 3.0f;

	Transform thisTrans;

	public float speed;
	[HideInInspector] public float currentSpeed;
	float currentTurn;
	float BrakeFor;

	float sessionSpeed;

	void Start ()
	{
		thisTrans = transform;
		gameObject.AddComponent<Rigidbody>();
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
		prevPoint = Vector3.zero;
		currentRoadFollower = new RoadFollower(currentRoadPart);
		currentRoadFollower.SetPositionAt(progress);
		transform.parent = currentRoadPart.transform;
		positionX = RoadManager.RandomPositionX(true);

		// Speed varies by up to 10% each way and is scaled globally, so speed 20 with multiplier 1
		// gives 18 to 22.
		sessionSpeed = speed * Random.Range(0.9f,1.1f) * RoadManager.trafficSpeedMultiplier;
		currentSpeed = sessionSpeed;
	}

	public void BrakeState (bool b, float targetVelocity, float opponentX)
	{
		braked = b;
		brakeVelocity = targetVelocity*0.9f;
		// This keeps the car slowed for two more seconds even after braking is released.
		BrakeFor =2;

		// In about half the calls the pass direction is cleared, so the car only slows. Otherwise,
		// when braking starts, it steers toward the nearer spot 8 units either side of the
		// opponent, reversed if it is already past a lane width on that side.
		if(Random.Range(0,1000)>500)
		{
			passDirection = 0;
		}
		else
			if(b)
			{
				
				float toLeft = Mathf.Abs(positionX-(opponentX-8));
				float toRight = Mathf.Abs(positionX-(opponentX+8));
				
				
				if(toLeft>toRight)
				{
					if(positionX<RoadManager.CorsiaWidth)
					{
						passDirection = 1;
					}
					else
						passDirection = -1;
				}
				else
				{
					if(positionX>-RoadManager.CorsiaWidth)
					{
						passDirection = -1;
					}
					else
						passDirection = 1;
				}
			}
			
	}

	void _OnCollisionEnter(Collision collision)
	{

		if(collision.collider.tag.Contains("traffic"))
		{
			this.enabled = false;
		}
	}

	// Update is called once per frame
	void Update () 
	{

		float passOffset = 0;
		if(braked)
		{
			if(passDirection<0 && lockedRight==0)
			{
				positionX-=Time.deltaTime*passVelocity*currentSpeed;
				passOffset = -1;
			}
			if(passDirection>0 && this.lockedLeft==0)
			{
				positionX+=Time.deltaTime*passVelocity*currentSpeed;
				passOffset = 1;
			}

		}

		float targetSpeed = sessionSpeed; 

		if(braked || BrakeFor>0)
		{
			if(passOffset!=0)
			{
				// While passing, the car aims halfway between brake and cruise speed, so brake 9
				// and cruise 20 give 14.5.
				targetSpeed = (brakeVelocity+sessionSpeed)/2;
			}
			else
			{
				targetSpeed = brakeVelocity;
			}
		}
		currentSpeed = Mathf.Lerp(currentSpeed,targetSpeed,Time.deltaTime*3);
		float overallSteps = Time.deltaTime*currentSpeed;

		if(BrakeFor>0)BrakeFor = Mathf.Clamp(BrakeFor-Time.deltaTime,0,5);

		currentTurn =  Mathf.Lerp(currentTurn,passOffset,Time.deltaTime);

		// A negative residual means this step overruns the road part, and the overshoot is carried
		// into the next part.
		if(currentRoadFollower.GetResidualLenght(overallSteps)<0)
		{
			overallSteps = -currentRoadFollower.GetResidualLenght(overallSteps);
			currentRoadPart = RoadManager.instance.GetNextRoadPart(currentRoadPart);
			if(currentRoadPart == null)
			{
				Destroy(gameObject);
				return;
			}
			currentRoadFollower = new RoadFollower(currentRoadPart);
			transform.parent = currentRoadPart.transform;
		}


		Vector3 currentPoint = currentRoadFollower.GetNextPointForStep(overallSteps)+Offset;
		
		// positionX moves the car against the road's right direction.
		transform.position = currentPoint - currentRoadFollower.GetCurrentRightDirection()*positionX;
	
		transform.localRotation = currentRoadFollower.GetCurrentRotation();
		prevPoint = currentPoint;
		this.CurrentPosition = currentRoadFollower.CurrentPosition;
	}

}
