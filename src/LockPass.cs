/*
 * Each traffic car inside this trigger gets one side's lock counter raised on enter and lowered on
 * exit, so overlapping zones stack. TrafficCarLogic will not drift toward that side while the
 * counter is nonzero.
 */
using UnityEngine;

public class LockPass : MonoBehaviour
{

	public enum LockType { Right , Left}
	public LockType lockType;
	// Use this for initialization
	void Start ()
	{
	
	}

	void OnTriggerEnter(Collider inc)
	{
		if(inc.tag.Contains("traffic"))
		{
			if(lockType == LockType.Left)inc.GetComponent<TrafficCarLogic>().lockedLeft ++;
			if(lockType == LockType.Right)inc.GetComponent<TrafficCarLogic>().lockedRight ++;
		}

	}
	
	void OnTriggerExit(Collider inc)
	{
		if(inc.tag.Contains("traffic"))
		{
			if(lockType == LockType.Left)inc.GetComponent<TrafficCarLogic>().lockedLeft --;
			if(lockType == LockType.Right)inc.GetComponent<TrafficCarLogic>().lockedRight --;
		}
		
	}

}
