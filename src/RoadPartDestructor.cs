/*
 * Removes a spawned object once no camera renders it any more and BikerController.isPassed returns
 * true for its part and position.
 */
using UnityEngine;

public class RoadPartDestructor : MonoBehaviour {
	[HideInInspector]
	public RoadPart currentRoadPart = null;
	[HideInInspector]
	public float CurrentPosition = 9999;
	protected bool isInScene = false;
	

	void OnBecameInvisible(){
		isInScene = false;
		if(currentRoadPart !=null && BikerController.isPassed(currentRoadPart, CurrentPosition)){
			Destroy(this.gameObject);
		}
	}

	
	void OnBecameVisible() {
		isInScene = true;
	}
}
