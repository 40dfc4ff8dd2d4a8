/*
 * A trigger tied to a parent traffic car. A faster traffic car entering it is told to brake toward
 * the parent's speed, and any traffic car leaving it is released.
 */
using UnityEngine;

public class SlowZone : MonoBehaviour
{
	public TrafficCarLogic parent;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnTriggerEnter(Collider inc)
	{
		if(inc.tag.Contains("traffic"))
		{
			TrafficCarLogic tr = inc.GetComponent<TrafficCarLogic>();
			if(tr.currentSpeed>parent.currentSpeed)tr.BrakeState(true,parent.currentSpeed,parent.positionX);
		}
		
	}
	
	void OnTriggerExit(Collider inc)
	{
		if(inc.tag.Contains("traffic"))
		{
			inc.GetComponent<TrafficCarLogic>().BrakeState(false,parent.currentSpeed,parent.positionX);
		}
		
	}

}
