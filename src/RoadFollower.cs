/*
 * Tracks a position along one RoadPart's path, an array of straight entries and curve entries that
 * each turn 90 degrees times their multiplier, and turns distances along it into world points and
 * headings. The state pairs the start point and heading of the current entry with the distance
 * into it, so only the entry being crossed is evaluated. GetNextPointForStep advances the position
 * and is the only call that sets the curve factor. The rotation and direction queries read that
 * factor, so they describe the point from the last step. SetPositionAt jumps to a distance without
 * returning a point.
 */
using UnityEngine;

public class RoadFollower {

	/// <summary>
	/// Distance from the part's start, in path units; on a straight one unit spans
	/// PathDefiner.scale world units.
	/// </summary>
	private float currentMeter;
	/// <summary>
	/// Distance into the current entry; it stays at most the entry length except on the last entry,
	/// where stepping can carry it past.
	/// </summary>
	private float currentMeterOverStep;
	private RoadPart part;

	private int currentPathDefine = 0;
	private PathDefiner pathDefine;

	/// <summary>
	/// Heading and world point where the current entry begins.
	/// </summary>
	private Vector3 currentForward;
	private Vector3 currentPrevPoint;

	/// <summary>
	/// 0 on a straight, -1 on CurveLeft, 1 on CurveRight; it signs the turn angle in the queries
	/// below.
	/// </summary>
	private float currentCurveFactor;
	/// <summary>
	/// Reads part.path[0], so the path must not be empty; the follower starts at the part's origin,
	/// facing its forward.
	/// </summary>
	public RoadFollower(RoadPart _part){
		part = _part;

		currentMeter = 0;

		currentForward = part.transform.forward;
		currentPrevPoint = part.transform.position;
		currentPathDefine = 0;
		currentCurveFactor = 0;
		
		pathDefine = part.path[0];
	}

	public float CurrentCurveFactor{
		get{
			return currentCurveFactor;
		}
	}

	public float CurrentPosition{
		get{
			return currentMeter;
		}
	}

	/// <summary>
	/// Length of the part left after a further step of deltaMeter; a positive result means the step
	/// stays on the part. Example: total 100, current 90, delta 5 gives 5.
	/// </summary>
	public float GetResidualLenght(float deltaMeter){
		return part.TotalLenght - currentMeter - deltaMeter;
	}

	public Quaternion GetCurrentRotation(){
		// Relative to the part: the heading where the current entry starts, then the turn within it.
		Quaternion entryRotation = Quaternion.Inverse(part.transform.rotation) * Quaternion.LookRotation(currentForward);
		if(pathDefine.type == PathDefiner.RoadType.Straight){
			return entryRotation;
		}else if(pathDefine.type == PathDefiner.RoadType.CurveLeft || pathDefine.type == PathDefiner.RoadType.CurveRight){
			// The turn grows linearly through the entry: CurveLeft (factor -1), multiplier 1,
			// length 20, 5 in gives -90·1·5/20·1 = -22.5 degrees, a left turn about Y.
			float rotation = -90f * pathDefine.multiplier * currentMeterOverStep / pathDefine.lenght * -currentCurveFactor;
			return entryRotation * Quaternion.Euler(0, rotation, 0);
		}else{
			throw new UnityException("NOT IMPLEMENTED!");
		}
	}

	public Vector3 GetCurrentDirection(){
		if(pathDefine.type == PathDefiner.RoadType.Straight){
			return currentForward;
		}else if(pathDefine.type == PathDefiner.RoadType.CurveLeft || pathDefine.type == PathDefiner.RoadType.CurveRight){
			// Same angle as in GetCurrentRotation, applied to the world heading instead of
			// relative to the part.
			float rotation = -90 * pathDefine.multiplier * currentMeterOverStep / pathDefine.lenght * -currentCurveFactor;
			Quaternion rot = Quaternion.Euler(0, rotation, 0);
			return rot * currentForward;
		}else{
			throw new UnityException("NOT IMPLEMENTED!");
		}	
	}

	public Vector3 GetCurrentRightDirection(){
		if(pathDefine.type == PathDefiner.RoadType.Straight){
			// A +90 degree yaw turns the heading toward its right side.
			Quaternion rot = Quaternion.Euler(0, 90f, 0);
			return rot * currentForward;
		}else if(pathDefine.type == PathDefiner.RoadType.CurveLeft || pathDefine.type == PathDefiner.RoadType.CurveRight){
			float rotation = -90 * pathDefine.multiplier * currentMeterOverStep / pathDefine.lenght * -currentCurveFactor;
			Quaternion rot = Quaternion.Euler(0, rotation + 90f, 0);	
			return rot * currentForward;
		}else{
			throw new UnityException("NOT IMPLEMENTED!");
		}	
	}

	/// <summary>
	/// Rebuilds the state from the part's start and skips whole entries until pos falls inside one.
	/// pos must not exceed the part's total length, because this loop has no last-entry guard and
	/// would index past path. The curve factor is reset to 0, so the direction queries report no
	/// turn until the next step.
	/// </summary>
	public void SetPositionAt(float pos){

		currentMeter = pos;
		currentMeterOverStep = pos;

		currentForward = part.transform.forward;
		currentPrevPoint = part.transform.position;
		currentPathDefine = 0;
		currentCurveFactor = 0;
		
		pathDefine = part.path[0];


		// Strict > keeps a pos that lies exactly on a boundary at the end of the earlier entry.
		while(currentMeterOverStep > pathDefine.lenght){
			currentMeterOverStep -= pathDefine.lenght;

			if(pathDefine.type == PathDefiner.RoadType.Straight){
				currentPrevPoint = currentPrevPoint + currentForward * pathDefine.lenght * PathDefiner.scale;
			}else if(pathDefine.type == PathDefiner.RoadType.CurveLeft || pathDefine.type == PathDefiner.RoadType.CurveRight){
				float direciton = 1;
				if(pathDefine.type == PathDefiner.RoadType.CurveRight)
					direciton *= -1;
				
				Quaternion rotQuaternion = Quaternion.Euler(0, -90 * pathDefine.multiplier * direciton, 0); // rotate vector around center of circle for 90degree
				
				// The center lies radius·scale to the left of the entry start for CurveLeft
				// (direction 1) and to the right for CurveRight; rotating the start about it by
				// the full turn gives the next entry's start.
				Vector3 circleCenter = currentPrevPoint - Quaternion.Euler(0, 90f, 0) * currentForward * PathDefiner.radius * PathDefiner.scale * direciton;
				var nextPrevPoint = circleCenter + rotQuaternion * (currentPrevPoint - circleCenter);
				
				currentPrevPoint = nextPrevPoint;
				currentForward = rotQuaternion * currentForward;
			}else{
				throw new UnityException("NOT IMPLEMENTED!");
			}

			currentPathDefine++;
			pathDefine = part.path[currentPathDefine];
		}
	}

	/// <summary>
	/// Advances by deltaMeter and returns the world point there; a step of 0 returns the current
	/// point again.
	/// </summary>
	public Vector3 GetNextPointForStep(float deltaMeter){



		currentMeter += deltaMeter;
		currentMeterOverStep += deltaMeter;

		// Every entry boundary the step passes is crossed. On the last entry the meter count keeps
		// growing and the point is extrapolated.
		while(currentMeterOverStep > pathDefine.lenght && currentPathDefine < part.path.Length - 1){
			currentMeterOverStep -= pathDefine.lenght;

			if(pathDefine.type == PathDefiner.RoadType.Straight){
				currentPrevPoint = currentPrevPoint + currentForward * pathDefine.lenght * PathDefiner.scale;
			}else if(pathDefine.type == PathDefiner.RoadType.CurveLeft || pathDefine.type == PathDefiner.RoadType.CurveRight){
				float direciton = 1;
				if(pathDefine.type == PathDefiner.RoadType.CurveRight)
					direciton *= -1;
				
				Quaternion rotQuaternion = Quaternion.Euler(0, -90 * pathDefine.multiplier * direciton, 0); // rotate vector around center of circle for 90degree
				
				Vector3 circleCenter = currentPrevPoint - Quaternion.Euler(0, 90f, 0) * currentForward * PathDefiner.radius * PathDefiner.scale * direciton;
				var nextPrevPoint = circleCenter + rotQuaternion * (currentPrevPoint - circleCenter);
				
				currentPrevPoint = nextPrevPoint;
				currentForward = rotQuaternion * currentForward;
			}else{
				throw new UnityException("NOT IMPLEMENTED!");
			}

			currentPathDefine++;
			pathDefine = part.path[currentPathDefine];
		}


		if(pathDefine.type == PathDefiner.RoadType.Straight){
			currentCurveFactor = 0;
			// Entry start plus the heading times the scaled distance into the entry.
			return currentPrevPoint + currentForward * PathDefiner.scale * currentMeterOverStep;
		}else if(pathDefine.type == PathDefiner.RoadType.CurveLeft || pathDefine.type == PathDefiner.RoadType.CurveRight){
			currentCurveFactor = -1;

			if(pathDefine.type == PathDefiner.RoadType.CurveRight)
				currentCurveFactor = 1;

			float rotation = -90 * pathDefine.multiplier * currentMeterOverStep / pathDefine.lenght * -currentCurveFactor;
			Quaternion rotQuaternion = Quaternion.Euler(0, rotation, 0); // rotate vector around center of circle for 90degree
			
			// -currentCurveFactor equals the direction used at entry boundaries, so this center is
			// the one the crossing loop uses.
			Vector3 circleCenter = currentPrevPoint - Quaternion.Euler(0, 90f, 0) * currentForward * PathDefiner.radius * PathDefiner.scale * -currentCurveFactor;
			return circleCenter + rotQuaternion * (currentPrevPoint - circleCenter);
		}else{
			throw new UnityException("NOT IMPLEMENTED!");
		}	

	}
}
