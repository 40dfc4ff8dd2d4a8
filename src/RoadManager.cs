/*
 * Builds an endless road out of prefab parts. Awake applies the selected level's traffic,
 * lighting, sky and fog settings, turns the child RoadParts of roadsCollection into hidden
 * templates with cumulative weights, places a random first part at the origin, builds one more and
 * activates the chosen motorbike. Each BuildNext call attaches a weighted random part to the end
 * of the newest one and fills it with coins, one fuel pickup, one power-up and traffic vehicles,
 * all placed by RoadFollower. It then drops the oldest part once more than three exist. Traffic
 * spacing carries across part borders through trafficEmissionResidual.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour {

	public static RoadManager instance;

	public PurchasableProperties purchasableProperties;
	/// <summary>
	/// Reads instance, so it works only after Awake has run.
	/// </summary>
	public static LevelProperty CurrentLevelProperty {
		get {
			return instance.purchasableProperties.levelProperty[Setups.LastLevelIndex];
		}
	}

	/// <summary>
	/// Lane width in world units; RandomPositionX multiplies lane offsets by it.
	/// </summary>
	public static float CorsiaWidth = 9;
	public static int numberOfCorsie = 5;
	public static float trafficSpeedMultiplier = .75f;

	public Transform roadsCollection;
	public Transform veicleCollection;
	public Transform coinsCollection;
	public Transform powerupCollection;
	public Transform MotorbikesCollection;

	RoadPart[] roadParts;
	/// <summary>
	/// Running totals of levelProperty.probabilityOverride; overrides 2, 1, 3 give 2, 3, 6.
	/// </summary>
	int[] probabilitySplitter;
	int totalProbabilitySplit = 0;
	
	/// <summary>
	/// Live parts, oldest first; GetNextRoadPart walks this order.
	/// </summary>
	List<RoadPart> roadsInstance = new List<RoadPart>();
	/// <summary>
	/// Newest part; BuildNext attaches the next one to its end.
	/// </summary>
	RoadPart currentRoadPart = null;
	int currentRoadPartIndex = -1;
	/// <summary>
	/// Index for the next Initialize call; it starts at 1 because Awake's first part takes 0.
	/// </summary>
	int currentRoadPartNumber = 1;
	public Powerup coinPowerup;

	public GameObject Rain;
	public Renderer skyMaterial;
	public Light sceneLight;
	public GameObject FuelPowerUp;

	/// <summary>
	/// Distance from the newest part's start to where the next vehicle goes; BuildNext sets it from
	/// the overshoot past the previous part's end.
	/// </summary>
	float trafficEmissionResidual;

	void Awake(){
		Debug.Log("Star Level:"+Setups.LastLevelIndex);
		instance = this;
		var levelProperty = purchasableProperties.levelProperty[Setups.LastLevelIndex];

		trafficSpeedMultiplier = levelProperty.trafficSpeedVelocity;
		numberOfCorsie = levelProperty.numberOfCorsie;
		trafficEvery = levelProperty.TrafficEvey;
		// Each NMPrefs check that passes widens the vehicle gap. BuildNext clamps the gap to at
		// most 25 after the first vehicle, so a wider gap applies to one spacing only.
		if(NMPrefs.FirstTime("PLAY_LEVEL")) trafficEvery *= 3f;
		if(NMPrefs.First("PLAY_LEVEL_2",2)) trafficEvery *= 2f;
		if(NMPrefs.First("PLAY_LEVEL_3",4)) trafficEvery *= 1.5f;

		this.Rain.SetActive(levelProperty.rain);

		sceneLight.intensity = levelProperty.LightIntensity;
		RenderSettings.ambientLight = levelProperty.AmbientColor;

		skyMaterial.sharedMaterial = levelProperty.SkyMaterial;
		skyMaterial.sharedMaterial.SetColor("_Color",levelProperty.SkyColor);

		if(levelProperty.fog){
			RenderSettings.fog = true;
			RenderSettings.fogColor = levelProperty.fogColor;
		}else{
			RenderSettings.fog = false;
		}

		// probabilityOverride is read by child order and needs an entry for each part.
		roadParts = roadsCollection.GetComponentsInChildren<RoadPart>();
		probabilitySplitter = new int[roadParts.Length];
		totalProbabilitySplit = 0;
		for(int i=0;i<roadParts.Length;i++){
			var roadPart = roadParts[i];
			// The children stay as inactive templates; only the instances are shown.
			roadPart.gameObject.SetActive(false);
			roadPart.manager = this;
			totalProbabilitySplit += levelProperty.probabilityOverride[i];
			probabilitySplitter[i] = totalProbabilitySplit;
		}
		//Ready to Start.

		currentRoadPartIndex = Random.Range(0,roadParts.Length);

		currentRoadPart = Instantiate(roadParts[currentRoadPartIndex].gameObject).GetComponent<RoadPart>();
		currentRoadPart.transform.position = Vector3.zero;
		currentRoadPart.gameObject.SetActive(true);
		currentRoadPart.Initialize(0);
		roadsInstance.Add(currentRoadPart);

		roadsCollection.gameObject.SetActive(false);
		coinsCollection.gameObject.SetActive(false);
		veicleCollection.gameObject.SetActive(false);
		powerupCollection.gameObject.SetActive(false);

		// Two parts exist before play starts.
		BuildNext();
		var lastMotoIndex = Setups.LastMotoIndex;
		var lastBikerIndex = Setups.LastBikerIndex;
		var motoProperty = purchasableProperties.motos[lastMotoIndex];
		var bikerProperty = purchasableProperties.biker[lastBikerIndex];
		foreach (Transform m in MotorbikesCollection){

			// Only the bike whose object name matches the chosen model stays active.
			if(motoProperty.ModelName.Equals(m.name)){
				m.gameObject.SetActive(true);
				m.GetComponent<BikerController>().Init(motoProperty,bikerProperty,levelProperty);
			}else
				m.gameObject.SetActive(false);
		}
	}

	// se corsia true posiziona nelle corsie, se false posiziona in mezzo alle corsie
	public static float RandomPositionX(bool corsia){
		// Random.Range on ints excludes its max, so 5 lanes give -2..2 times 9: -18 to 18 in steps
		// of 9. The float branch gives any x between -22.5 and 22.5.
		if(corsia)
			return Random.Range(-numberOfCorsie/2,numberOfCorsie/2+1)*CorsiaWidth;
		else
			return Random.Range(-numberOfCorsie/2f,numberOfCorsie/2f)*CorsiaWidth;
	}

	/// <summary>
	/// Null returns the oldest live part and the last part returns null; a part not in the list
	/// gets IndexOf -1 and so also returns the oldest part.
	/// </summary>
	public RoadPart GetNextRoadPart(RoadPart current){
		if(current == null){
			return roadsInstance[0];
		}else{
			var index = roadsInstance.IndexOf(current) +1;
			if(index >= roadsInstance.Count){
				return null;
			}else{
				return roadsInstance[index];
			}
		}
	}

	public void BuildNext(){
		
		// Weighted pick: the first index whose running total exceeds draw. With totals 2, 3, 6,
		// draws 0–1 pick 0, draw 2 picks 1 and draws 3–5 pick 2. The totals must sum above zero or
		// the search runs past the array.
		int draw = Random.Range(0,totalProbabilitySplit);

		int partIndex = 0;
		while(	draw >= probabilitySplitter[partIndex]	) partIndex++;

		currentRoadPartIndex = partIndex;
		RoadPart partInstace = Instantiate(roadParts[currentRoadPartIndex].gameObject).GetComponent<RoadPart>();
		// The new part starts at the previous part's end point and faces along its end heading, so
		// the roads join.
		partInstace.transform.position = currentRoadPart.LastPoint;
		partInstace.transform.LookAt(currentRoadPart.LastPoint + currentRoadPart.LastForward);
		currentRoadPart = partInstace;

		currentRoadPart.gameObject.SetActive(true);
		// Initialize must run before the followers below are made, since they read TotalLenght.
		currentRoadPart.Initialize(currentRoadPartNumber);
		roadsInstance.Add(currentRoadPart);
		currentRoadPartNumber++;

		RoadFollower coinFollower = new RoadFollower(currentRoadPart);
		int choice = UnityEngine.Random.Range(0, coinsCollection.childCount);
		// A coin row starts somewhere in the first half of the part. Up to 9 coins follow,
		// coinsEveryMeter apart, stopping before the part's end, all at one lateral offset posx
		// and 2.5 above the road.
		var step = UnityEngine.Random.Range(0f, currentRoadPart.TotalLenght / 2);
		coinFollower.SetPositionAt(step);
		int n = UnityEngine.Random.Range(0, 10);
		float posx = RandomPositionX(false);
		while (coinFollower.GetResidualLenght(coinsEveryMeter) > 0 && n > 0) {
					
			n--;
			var cPos = coinFollower.GetNextPointForStep(coinsEveryMeter) + Vector3.up*2.5f + posx * coinFollower.GetCurrentRightDirection();
			GameObject g = (GameObject) Object.Instantiate(coinsCollection.GetChild(choice).gameObject, cPos, coinsCollection.GetChild(choice).rotation);
			
			g.transform.parent = currentRoadPart.transform;
			// GetCurrentRotation is relative to the part, so it is applied as a local rotation
			// after parenting.
			g.transform.localRotation = coinFollower.GetCurrentRotation() * coinsCollection.GetChild(choice).rotation;
			
			RoadPartDestructor destr = g.GetComponent<RoadPartDestructor>();
			// Gives the destructor the part and distance it checks when the coin leaves the view.
			destr.currentRoadPart = currentRoadPart;
			destr.CurrentPosition = coinFollower.CurrentPosition;
		}

		RoadFollower fuelFollower = new RoadFollower(currentRoadPart);
		// Fuel and power-up each sit between 10% and 90% of the part length, at a random lateral
		// offset.
		var fuelStep = UnityEngine.Random.Range(currentRoadPart.TotalLenght*.1f, currentRoadPart.TotalLenght*.9f);
		var fuelPos = fuelFollower.GetNextPointForStep(fuelStep) + Vector3.up*2.5f + RandomPositionX(false)*fuelFollower.GetCurrentRightDirection();
		GameObject fuelP = (GameObject) Object.Instantiate(FuelPowerUp, fuelPos, Quaternion.identity);
		
		fuelP.transform.parent = currentRoadPart.transform;
		fuelP.transform.localRotation = fuelFollower.GetCurrentRotation() * FuelPowerUp.transform.rotation;

		RoadPartDestructor fuelDestr = fuelP.GetComponent<RoadPartDestructor>();
		fuelDestr.currentRoadPart = currentRoadPart;
		fuelDestr.CurrentPosition = fuelFollower.CurrentPosition;

		RoadFollower powerUpFollower = new RoadFollower(currentRoadPart);
		int powerUpChoice = UnityEngine.Random.Range(0, powerupCollection.childCount);
		var powerUpStep = UnityEngine.Random.Range(currentRoadPart.TotalLenght*.1f, currentRoadPart.TotalLenght*.9f);
		var powerUpPos = powerUpFollower.GetNextPointForStep(powerUpStep) + Vector3.up*2.5f + RandomPositionX(false)*powerUpFollower.GetCurrentRightDirection();
		GameObject powerup = (GameObject) Object.Instantiate(powerupCollection.GetChild(powerUpChoice).gameObject, powerUpPos, Quaternion.identity);
		
		powerup.transform.parent = currentRoadPart.transform;
		powerup.transform.localRotation = powerUpFollower.GetCurrentRotation() * powerupCollection.GetChild(powerUpChoice).rotation;

		RoadPartDestructor powerUpDestr = powerup.GetComponent<RoadPartDestructor>();
		powerUpDestr.currentRoadPart = currentRoadPart;
		powerUpDestr.CurrentPosition = powerUpFollower.CurrentPosition;


		//Mezzi stradali
		RoadFollower trafficFollower = new RoadFollower(currentRoadPart);

		// The first vehicle goes trafficEmissionResidual into the part and later ones trafficEvery
		// apart. The gap shrinks by 0.01 per vehicle and is held within 15 to 25.
		while(trafficFollower.GetResidualLenght(trafficEmissionResidual) > 0){
			var veicolopos = trafficFollower.GetNextPointForStep(trafficEmissionResidual);
			
			GameObject veicolo = (GameObject) Instantiate(veicleCollection.GetChild(Random.Range(0,veicleCollection.childCount)).gameObject, veicolopos, Quaternion.identity);

			TrafficCarLogic tcl = veicolo.GetComponent<TrafficCarLogic>();
			tcl.currentRoadPart = currentRoadPart;
			tcl.progress = trafficFollower.CurrentPosition;
			
			veicolo.SetActive(true);
			trafficEmissionResidual = trafficEvery;
			trafficEvery = Mathf.Clamp(trafficEvery-.01f,15,25);
		}

		// Carries the overshoot to the next part: total 100, last vehicle at 90 and gap 25 give
		// -(100-90-25) = 15, so the next part's first vehicle sits 15 in.
		trafficEmissionResidual = -trafficFollower.GetResidualLenght(trafficEmissionResidual);

		// After adding, a count above three removes the oldest part, which leaves three. The coins
		// and pickups parented to that part go with it.
		if(roadsInstance.Count > 3){
			Destroy(roadsInstance[0].gameObject);
			roadsInstance.RemoveAt(0);
		}

	}

	/// <summary>
	/// Vehicle gap along the path in path units; Awake overwrites it from the level.
	/// </summary>
	float trafficEvery = 25;
	float coinsEveryMeter = 2.5f;
}
