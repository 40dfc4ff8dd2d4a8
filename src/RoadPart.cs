/*
 * Holds one road segment's path as straight and curve entries and derives from it the total
 * length, the world end point and the end heading that the next segment attaches to. Initialize
 * must run before TotalLenght, LastPoint or LastForward are read. positionAt walks the path again
 * for any distance. In the editor, OnDrawGizmos draws entry ends, curve centers and sample points,
 * so a path can be checked by eye.
 */
using UnityEngine;

public class RoadPart : MonoBehaviour {
	[HideInInspector]
	public RoadManager manager;
	[HideInInspector]
	public Vector3 LastPoint;
	[HideInInspector]
	public Vector3 LastForward;
	[HideInInspector]
	public int Index;

	public int Probability = 1;

	public PathDefiner[] path = new PathDefiner[]{};
	/// <summary>
	/// Sum of entry lengths in path units; 0 until Initialize runs.
	/// </summary>
	float totalLenght = 0;

	public float TotalLenght{
		get{
			return totalLenght;
		}
	}

	/// <summary>
	/// Walks the entries from the part's transform. A straight moves length·scale along the
	/// heading. A curve rotates the point about a center radius·scale to its side by 90·multiplier
	/// degrees and turns the heading by the same amount. Unknown types throw.
	/// </summary>
	public void Initialize(int _index){
		this.Index = _index;
		totalLenght = CalculateTotalLenght();
		var point = transform.position;
		var forward = transform.forward;
		
		foreach(var p in path){
			if(p.type == PathDefiner.RoadType.Straight){
				Vector3 nextPoint1 = point + forward * p.lenght * PathDefiner.scale;
				point = nextPoint1;
			}else if(p.type == PathDefiner.RoadType.CurveLeft || p.type == PathDefiner.RoadType.CurveRight){
				float direciton = 1;
				if(p.type == PathDefiner.RoadType.CurveRight)
					direciton *= -1;
				
				
				float rotation = -90 * p.multiplier * direciton;
				Quaternion rotQuaternion = Quaternion.Euler(0, rotation, 0); // rotate vector around center of circle for 90degree
				
				// The center is left of the point for CurveLeft (direction 1) and right of it for
				// CurveRight.
				Vector3 circleCenter = point - Quaternion.Euler(0, 90f, 0) * forward * PathDefiner.radius * PathDefiner.scale * direciton;
				Vector3 nextPoint2 = circleCenter + rotQuaternion * (point - circleCenter);
				point = nextPoint2;
				forward = rotQuaternion * forward;
			}else{
				throw new UnityException("NOT IMPLEMENTED!");
			}
		}
		LastPoint = point;
		LastForward = forward;
	}

	/// <summary>
	/// Not cached; positionAt calls it on each use.
	/// </summary>
	public float CalculateTotalLenght(){
		float l = 0f;
		foreach(var p in path){
			l+= p.lenght;
		}
		return l;
	}

	/// <summary>
	/// Clamps meter to the path and subtracts each full entry until meter fits inside one, then
	/// interpolates that straight linearly or rotates by the matching fraction of the curve.
	/// Example: CurveRight, multiplier 1, length 20, meter 10 turns +45 degrees.
	/// </summary>
	public Vector3 positionAt(float meter){
		meter = Mathf.Clamp(meter,0,CalculateTotalLenght());
		var forward = transform.forward;
		var point = transform.position;
		foreach(var p in path){
			// <= keeps a meter on a boundary at the end of the earlier entry.
			if(meter <= p.lenght){
				if(p.type == PathDefiner.RoadType.Straight){
					return (point + forward * PathDefiner.scale * meter);
				}else if(p.type == PathDefiner.RoadType.CurveLeft || p.type == PathDefiner.RoadType.CurveRight){
					float direciton = 1;
					if(p.type == PathDefiner.RoadType.CurveRight)
						direciton *= -1;

					float rotation = -90 * p.multiplier * meter / p.lenght * direciton;
					
					Quaternion rotQuaternion = Quaternion.Euler(0, rotation, 0); // rotate vector around center of circle for 90degree
					
					Vector3 circleCenter = point - Quaternion.Euler(0, 90f, 0) * forward * PathDefiner.radius * PathDefiner.scale * direciton;
					return circleCenter + rotQuaternion * (point - circleCenter);
				}
			}else{
				meter -= p.lenght;
				if(p.type == PathDefiner.RoadType.Straight){
					Vector3 nextPoint1 = point + forward * p.lenght * PathDefiner.scale;
					point = nextPoint1;
				}else if(p.type == PathDefiner.RoadType.CurveLeft || p.type == PathDefiner.RoadType.CurveRight){
					float direciton = 1;
					if(p.type == PathDefiner.RoadType.CurveRight)
						direciton *= -1;

					Quaternion rotQuaternion = Quaternion.Euler(0, -90 * p.multiplier * direciton, 0); // rotate vector around center of circle for 90degree
					
					Vector3 circleCenter = point - Quaternion.Euler(0, 90f, 0) * forward * PathDefiner.radius * PathDefiner.scale * direciton;
					Vector3 nextPoint2 = circleCenter + rotQuaternion * (point - circleCenter);
					point = nextPoint2;
					forward = rotQuaternion * forward;
				}
			}
		}

		// Reached for an empty path, where meter clamps to 0 and the part's own position is
		// returned.
		return point;
	}

	void _OnDrawGizmos(){
		if(Application.isPlaying)return;
		Initialize(0);
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(this.transform.position,2);
		RoadFollower rf = new RoadFollower(this);
		Debug.Log("residual:"+rf.GetResidualLenght(5));
		while(rf.GetResidualLenght(5) > 2){
			Vector3 p = rf.GetNextPointForStep(5);
			Debug.Log("Pos:"+p);
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(p,2.6f);
			Gizmos.color = Color.white;
			Gizmos.DrawLine(p+Vector3.up,p+rf.GetCurrentDirection()*8+Vector3.up);
			Gizmos.color = Color.blue;
			Gizmos.DrawLine(p+Vector3.up,p+rf.GetCurrentRightDirection()*8+Vector3.up);
		}

		Vector3 p2 = rf.GetNextPointForStep(rf.GetResidualLenght(0));
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(p2,2.6f);
	}

	/// <summary>
	/// Edit mode only. Draws a green sphere at the origin, red spheres at entry ends and blue ones
	/// at curve centers, then white samples every 4 path units from positionAt, so the two walks
	/// can be compared.
	/// </summary>
	void OnDrawGizmos(){
		if(Application.isPlaying)return;
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(this.transform.position,2);
		var point = transform.position;
		var forward = transform.forward;

		float d = 0;
		foreach(var p in path){
			d += p.lenght;
			if(p.type == PathDefiner.RoadType.Straight){
				Vector3 nextPoint1 = point + forward * p.lenght * PathDefiner.scale;
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(nextPoint1,2.6f);
				point = nextPoint1;
			}else if(p.type == PathDefiner.RoadType.CurveLeft || p.type == PathDefiner.RoadType.CurveRight){
				float direciton = 1;
				if(p.type == PathDefiner.RoadType.CurveRight)
					direciton *= -1;


				float rotation = -90 * p.multiplier * direciton;
				Quaternion rotQuaternion = Quaternion.Euler(0, rotation, 0); // rotate vector around center of circle for 90degree

				Vector3 circleCenter = point - Quaternion.Euler(0, 90f, 0) * forward * PathDefiner.radius * PathDefiner.scale * direciton;
				Gizmos.color = Color.blue;
				Gizmos.DrawSphere(circleCenter,1.6f);

				Vector3 nextPoint2 = circleCenter + rotQuaternion * (point - circleCenter);
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(nextPoint2,2.6f);
				point = nextPoint2;
				forward = rotQuaternion * forward;
			}else{
				throw new UnityException("NOT IMPLEMENTED!");
			}
		}
	
		for(int i = 0 ; i < d ; i+= 4){
			Gizmos.color = Color.white;
			Gizmos.DrawSphere(positionAt(i),1.4f);
		}
	}
}
