/*
 * Moves the player's bike along a chain of road parts each frame, turning keyboard, on-screen
 * button and tilt input into speed, sideways offset, fuel and nitro use, animator parameters and a
 * world position. Awake registers the static instance and hashes animator names. Init copies moto,
 * biker and level stats, and Update reads currentLevelProperty, so Init has to run before the
 * first Update. Start places the bike 5 units into the first road part. Update then runs a fixed
 * pipeline: input, rain sway, audio, the stop and crash guards, speed, fuel, advancing along the
 * road, powerup expiry, coin payout and achievement checks. Traffic collisions either smash the
 * car under a shield or crash the bike, and powerup pickups feed the chain counters read by the
 * bonus checks.
 */
using System;
using UnityEngine;

// Make sure we always have the right Components
[RequireComponent(typeof(Animator))]
public class BikerController : MonoBehaviour {

	/// <summary>
	/// Shielded crashes needed for BONUSSHIELDS while EnableShield is set; the counter is compared
	/// for equality in OnCollisionEnter and returns to 0 when the bonus fires.
	/// </summary>
	[HideInInspector]
	public const int					TARGET_VEHICLESCRASHEDWITHSHIELD =	20;
	/// <summary>
	/// BONUSDESTROYER is raised each time the lifetime count of shielded crashes (this run plus the
	/// stored earlier total) is a multiple of this, e.g. at 500, 1000 and 1500.
	/// </summary>
	[HideInInspector]
	public const int					TARGET_DESTROYER =					500;
	/// <summary>
	/// CoinsTakedWithMagnet must be strictly above this when the third magnet in a row is picked
	/// up; exactly 50 does not qualify.
	/// </summary>
	[HideInInspector]
	public const int					TARGET_COINSTAKEDWITHMAGNET =	50;
	[HideInInspector]
	public const int					TARGET_VEHICLESSWEEPED = 5;
	/// <summary>
	/// Base step for the grand sweeper bonuses: sweep totals are tested against 4x, 3x, 2x and 1x
	/// of it, that is 100, 75, 50 and 25.
	/// </summary>
	[HideInInspector]
	public const int					TARGET_VEHICLESGRANDSWEEPEDVISIBLE = 25;
	[HideInInspector]
	public const int					TARGET_VEHICLESGRANDSWEEPED = 100;


	/// <summary>
	/// Seconds between coin pickups spawned one at a time while a shield is active; 10 owed coins
	/// take about 1.5 s to spawn.
	/// </summary>
	private const float					EmitCoinEvery = 0.15f;

	public Renderer					MotoRender;
	public Renderer					BikerRender;
	public ParticleSystem 			waterEffect;

	[HideInInspector]
	public Vector3 					pathOffset = Vector3.zero;

	[HideInInspector]
	public RoadPart 				currentRoadPart;

	[HideInInspector]
	public RoadFollower				currentRoadFollower;
	
	[HideInInspector]
	public Camera 					BikeCamera;

	[HideInInspector]
	public float					currentVelocity;

	/// <summary>
	/// Default tuning; Init overwrites all six of these. StartVelocity is also the cruise speed
	/// that coasting and braking pull the bike back to.
	/// </summary>
	float							StartVelocity = 40;
	float							MaxVelocity = 120;
	float							NitroAccelleration = 2;
	float							DrivingAbility = 2;
	float							DriveAngle = 25;
	float							skidTime = 2.0f;

	/// <summary>
	/// Added to the look-at target in Update, so the bike's facing can be tilted away from the path
	/// direction.
	/// </summary>
	public Vector3 					lookUpDelta = Vector3.zero;

	/// <summary>
	/// Smoothed steering value that eases toward InputMovement each frame. It can reach ±2, because
	/// InputMovement doubles its result, and it is clamped to [-1, 1] only by the rain sway.
	/// </summary>
	private float					moveHorizontal = 0;

	private Animator				animator;
	/// <summary>
	/// Hashed once in Awake, so the per-frame animator calls skip string lookups.
	/// </summary>
	private int						vxParameterIndex;
	private int						nitroParameterIndex;
	private int						hardBrakeParameterIndex;
	private int						brakeParameterIndex;
	private int						kickLeftParameterIndex;
	private int						kickRigthParameterIndex;
	private int						crashedParameterIndex;
	private int						standupParameterIndex;
	/// <summary>
	/// Time.time of the last accepted kick. Left and right share it, so any kick blocks both sides
	/// for 2 seconds.
	/// </summary>
	private float					lastKick = 0;

	/// <summary>
	/// Path point from the previous frame. Together with the new point it sets the facing
	/// direction; it starts at zero, so the first frame aims relative to the origin.
	/// </summary>
	private Vector3 				prevPoint;

	/// <summary>
	/// Full-path hashes of animator states, filled in Awake; isWheeling compares the current state
	/// against wheellingState.
	/// </summary>
	private int						wheellingState = 0;
	private int						kickRightState = 0;
	private int						kickLeftState = 0;

	private float					brakeForce = 0.25f;
	/// <summary>
	/// Seconds of hard-brake skid left, where 0 means no skid. A new skid starts only when this is
	/// exactly 0, and a shielded hit counts as a sweep while it is above 0.
	/// </summary>
	private float					skid = 0;
	private float					brakeSkidForce = 0.4f;

	[HideInInspector]
	public float					FuelCapacity = 500.0f;
	private float					FuelConsume = 1.0f;
	[HideInInspector]
	public float					NitroCapacity = 5.0f;
	
	/// <summary>
	/// Sideways offset from the road path, clamped to [-21, 21] and applied along -transform.right.
	/// </summary>
	private float					currentXMoviment = 0.0f;

	/// <summary>
	/// Distance travelled into the current road part. It returns to 0 on each part change and
	/// triggers building the next part once it passes 15.
	/// </summary>
	[HideInInspector]
	public float					progress = 0;

	/// <summary>
	/// Keeps BuildNext to one call per road part; it is cleared whenever the bike enters a new
	/// part.
	/// </summary>
	private bool					nextBuilded = false;

	/// <summary>
	/// Smoothed lean and curve values; CurveBikeEffect drives the animator's "vx" parameter, scaled
	/// by speed.
	/// </summary>
	private float					CurveBikeEffect = 0;
	private float					CurveRoadEffect = 0;

	/// <summary>
	/// Set in Awake, where a later Awake would overwrite it. isPassed reads the bike's road state
	/// through it.
	/// </summary>
	public static					BikerController	instance;

	public GameObject				sound_Crash;

	public GameObject				sound_Nitro;

    public GameObject sound_Skid;

	public ParticleSystem			nitro_particle;

	public ParticleSystem			skid_particle;

	[HideInInspector]
	public float					MeterRaised = 0;

	[HideInInspector]
	public float					currentFuel = 0;

	/// <summary>
	/// Compared with a quarter of FuelCapacity when fuel is picked up, to count near-empty refuels;
	/// this class only reads it.
	/// </summary>
	[HideInInspector]
	public float					previousFuel = 0;

	[HideInInspector]
	public float					currentNitro = 0;

	public enum GameOverCause{
		Crash =0,
		NoFuel
	}

	private LevelProperty 			currentLevelProperty;

	private bool					nitroInput = false;
	/// <summary>
	/// True while the run is halted for an end screen. Update still reads input and runs audio, but
	/// returns before any movement, fuel use or achievement code.
	/// </summary>
	private bool					waiting = false;
	/// <summary>
	/// Engine pitch runs from pitchFrom at speed 0 to pitchTo at speed 100 and above, since
	/// Mathf.Lerp clamps its factor.
	/// </summary>
	public float					pitchFrom = 0.7f;
	public float					pitchTo = 1.3f;
	

	/// <summary>
	/// Set once BONUSCOMBO is raised and cleared only when both the magnet and the shield have
	/// expired, so the combo fires at most once per overlap.
	/// </summary>
	private bool					ComboCheck = false;
	private bool					acceleratorInput = false;
	private bool					skidInput = false;
	private bool 					crashed = false;
	/// <summary>
	/// Countdown in seconds from a crash to the GameEnd call.
	/// </summary>
	private float 					crashTime = 0;
	
	/// <summary>
	/// Random sideways drift added to steering while braking in rain; it is eased toward fresh
	/// random targets each frame.
	/// </summary>
	private float					inertia = 0;
	private bool					brakeInput = false;
	/// <summary>
	/// Distance accumulator: each 100 units owes one coin, and the remainder carries over.
	/// </summary>
	private float 					bonusMetriMonete = 0;

	private bool					lastIsWheeling = false;
	bool							maxvelocity_raised = false;
	private float 					time_maxvelocity = 0;

    /// <summary>
    /// True from ResumeGameFromCrashed until EndResumeAnimation; while it is set, any driving input
    /// runs the game at 5x speed.
    /// </summary>
    private bool isResumingFromCrash = false;
	
	//Powerup counter
	
	float						 	meterRaisedLastArchivements;
	/// <summary>
	/// Stored records read from StatMenu on the first CheckArchivements call; the Total one is then
	/// pinned at 2 once BONUSMETER_1 fires.
	/// </summary>
	float						 	meterRaisedLastArchivementsTotal;
	float						 	meterRaisedLastArchivementsTotalNoLevel;

	[HideInInspector]
	public int						PowerupCounter = 0;
	[HideInInspector]
	public PowerupState				MagnetPowerup = null;
	[HideInInspector]
	public PowerupState				ShieldPowerup = null;
	[HideInInspector]
	public PowerupState				MagnetPowerupPrec = null;
	[HideInInspector]
	public PowerupState				ShieldPowerupPrec = null;
	[HideInInspector]
	int								VehiclesCrashedWithShield = 0;
	[HideInInspector]
	int								VehiclesSweepedWithShield = 0;
	[HideInInspector]
	public bool						EnableMagnet = false;
	[HideInInspector]
	public bool						ActiveMagnet = false;
	[HideInInspector]
	bool							EnableShield = false;
	[HideInInspector]
	public int						CoinsTakedWithMagnet = 0;
	[HideInInspector]
	public int						NoFuelTimes = 0;
	[HideInInspector]
	public int 						CrashTimes = 0;


	[HideInInspector]
	int								AmbraFuelTimes = 0;
	[HideInInspector]
	Powerup.PowerupType				powerupTypeCounterLast = Powerup.PowerupType.None;
	

	
	//Coin
	
	float							acceleratorTime = 0;
	/// <summary>
	/// Longest continuous throttle hold seen so far in this run. Throttle milestones compare
	/// against it, so each one fires only once.
	/// </summary>
	float							acceleratorTimeLastArchivements = 0;
		
	/// <summary>
	/// Coins owed to the player. Without a shield they go straight into currentCoins; while
	/// shielded they spawn as pickups, one every EmitCoinEvery.
	/// </summary>
	int								EmitCoin = 0;
	float							EmitCoinTimeForNext = 0;
	
	/// <summary>
	/// Runs before Init and Start: registers the singleton, finds the child camera, hashes animator
	/// names and clears road state.
	/// </summary>
	void Awake(){
		// Instant Reference to player inside the game
		instance = this;
		BikeCamera = GetComponentInChildren<Camera>();
		
		// Initialize variables
		animator = GetComponent<Animator>();
		
		// Generate Animator Parameter references
		vxParameterIndex = Animator.StringToHash("vx");
		nitroParameterIndex = Animator.StringToHash("nitro");
		hardBrakeParameterIndex = Animator.StringToHash("hardbrake");
		brakeParameterIndex = Animator.StringToHash("brake");
		kickLeftParameterIndex = Animator.StringToHash("kickleft");
		kickRigthParameterIndex = Animator.StringToHash("kickright");
		crashedParameterIndex = Animator.StringToHash("crashed");
		// Trigger fired by ResumeGameFromCrashed to play the stand-up animation.
		standupParameterIndex = Animator.StringToHash("ResumeGame");
		// These hashes include the layer prefix so they match AnimatorStateInfo.fullPathHash.
		kickRightState = Animator.StringToHash("Base.drive-kickright");
		kickLeftState = Animator.StringToHash("Base.drive-kickleft");
		wheellingState = Animator.StringToHash("Base.whellie"); 

		prevPoint = Vector3.zero;
		
		progress = 0;
		
		nextBuilded = false;

		currentRoadPart = null;
		currentRoadFollower = null;
		
	}

	/// <summary>
	/// Copies vehicle and rider stats into the tuning fields and fills fuel and nitro to capacity.
	/// The textures go into sharedMaterial, which changes the material used by every renderer that
	/// shares it, not a per-object copy.
	/// </summary>
	public void Init(MotoProperty moto, BikerProperty biker, LevelProperty level){

		// Get Level property for effects
		currentLevelProperty = level;

		waterEffect.gameObject.SetActive(level.rain);

		// SpeedUp Properties
		StartVelocity = biker.Aggressivity;
		MaxVelocity = moto.Velocity;
		NitroAccelleration = moto.Acceleration;
		DrivingAbility = biker.Reactivity;
		DriveAngle = biker.Guide;
		// Brake strength adds the moto and biker values; e.g. 0.2 + 0.3 gives a Lerp rate of 0.5
		// toward cruise speed while braking.
		brakeForce = moto.Brake + biker.Brake;
		FuelCapacity = moto.FuelCapacity;
		FuelConsume = moto.FuelConsume;
		NitroCapacity = moto.NitroCapacity;
		MotoRender.sharedMaterial.mainTexture = moto.texture;
		BikerRender.sharedMaterial.mainTexture = biker.texture;
		brakeSkidForce = moto.SkidForce;
		skidTime = moto.SkidTime;
		// Each run starts at cruise speed.
		currentVelocity = StartVelocity;

		currentFuel = FuelCapacity;
		currentNitro = NitroCapacity;
	}


	/// <summary>
	///  Initialize InGame variables
	/// </summary>
	void Start () {
		// Setup player
		QT_SkyBox.instance.MainCam = this.BikeCamera;

		// Passing null asks RoadManager for the first part. The follower then starts 5 units in,
		// and progress is set to match so the build trigger at 15 is measured from the same
		// origin.
		currentRoadPart = RoadManager.instance.GetNextRoadPart(null);
		currentRoadFollower = new RoadFollower(currentRoadPart);
		currentRoadFollower.SetPositionAt(5.0f);
		progress = 5.0f;

	}


	private void _OnGUI() {
		GUI.TextArea(new Rect(0,0, 150, 20), String.Format("{0:0.0}km/h h:{1:0.0} vr:{2:0.0}", this.currentVelocity, moveHorizontal, (transform.position - prevPoint).magnitude));
	}

	/// <summary>
	/// Lock game for stop / end
	/// </summary>
	void LockForEnd(){
		// Clears the throttle and nitro flags and sets waiting; ResumeGameFromNoFuel or
		// EndResumeAnimation clear waiting again.
		waiting = true;
		acceleratorInput = false;
		nitroInput = false;
	}

	void Update(){
		// Handle steering
		moveHorizontal = Mathf.Lerp(moveHorizontal, InputMovement(),Time.deltaTime * DrivingAbility * 0.3f);


		// Control
		nitroInput = Input.GetKey(KeyCode.RightShift) || ButtonPressed.Nitro;
		acceleratorInput = Input.GetKey(KeyCode.UpArrow) || ButtonPressed.Accelerator;
		brakeInput = Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.Space) || ButtonPressed.Brake;
		bool kickLeft = Input.GetKey(KeyCode.G) || Input.GetKey(KeyCode.M);
		bool kickRigth = Input.GetKey(KeyCode.H) ||Input.GetKey(KeyCode.Comma);


		// Rain effect
		if (currentLevelProperty.rain && brakeInput) { 
			// inertiaRate is 0 at cruise speed and 0.5 at top speed; e.g. with start 40, max 120
			// and speed 80 it is 0.25, so the random target stays within ±0.5.
			float inertiaRate = (currentVelocity - StartVelocity) / (MaxVelocity - StartVelocity) * 0.5f;
			// A near-zero drift is reseeded with a fresh random value, since the slow Lerp alone
			// would hover around zero.
			if ( Mathf.Abs(inertia) < 0.1f ) {
				inertia = UnityEngine.Random.Range(-2.0f * inertiaRate, 2.0f * inertiaRate);
			}
			inertia = Mathf.Lerp(inertia, UnityEngine.Random.Range(-2.0f * inertiaRate, 2.0f * inertiaRate), 0.45f * Time.deltaTime);
			moveHorizontal = Mathf.Clamp(moveHorizontal + inertia, -1, 1);

		}
		if (currentLevelProperty.rain){
			// Rain particle emission per second equals the current speed.
			waterEffect.emissionRate = (currentVelocity);
		}
		// The time scale check keeps a paused game (scale 0) from being sped up;
		// EndResumeAnimation sets the scale back to 1.
		if (isResumingFromCrash && Time.timeScale > 0) {
			if (acceleratorInput || brakeInput || nitroInput ) {
				Time.timeScale = 5;
			}
		}

		// Audio effects
		ManageAudio();

		// Manage Just Stopped
		if (waiting){
			// Returning here skips movement, fuel use, powerup timers and achievement checks while
			// an end screen is up.
			return;
		}

		// Manage crash
		if ( crashed ) {
			// Counts down the 3 s set in OnCollisionEnter. When it runs out, GameEnd fires and
			// LockForEnd sets waiting, so this branch is not reached again until a resume.
			crashTime -= Time.deltaTime;
			if( crashTime < 0 ) {
				GameMenuManager.instance.GameEnd(MeterRaised, GameOverCause.Crash);
				LockForEnd();
			}
			return;
		}
		
		// Road curvature eases in at rate 2. The lean mixes steering input, damped by up to half
		// on sharp curves, with half the curve; e.g. input 1 on curve 0.4 gives 1×0.8 + 0.2 = 1.0.
		CurveRoadEffect = Mathf.Lerp(CurveRoadEffect, currentRoadFollower.CurrentCurveFactor,Time.deltaTime*2.0f);
		CurveBikeEffect = Mathf.Lerp(CurveBikeEffect, InputMovement() * ( 1.0f - (0.5f*Mathf.Abs(CurveRoadEffect)) ) + (CurveRoadEffect*0.5f),Time.deltaTime*DrivingAbility);

		// Kick cooldown
		if (kickLeft) {
			// If both kicks are held in the same frame, the left kick sets lastKick first and the
			// right kick is then refused.
			if ( lastKick + 2.0f > Time.time ) {
				kickLeft = false;
			} else {
				lastKick = Time.time;
			}
		}
		if (kickRigth) {
			if ( lastKick + 2.0f > Time.time ) {
				kickRigth = false;
			} else {
				lastKick = Time.time;
			}
		}

		// BONUSWHEELING fires on each transition into the wheelie state, not on every frame of it.
		bool wheeling = this.isWheeling();
		if (wheeling != lastIsWheeling){
			if (wheeling){
				BonusList.RaiseBonus("BONUSWHEELING");
			}
			lastIsWheeling = wheeling;
		}

		// Nitro cut by brake
		if (brakeInput) {
			// Braking overrides both throttle and nitro for the rest of the frame.
			nitroInput = false;
			acceleratorInput = false;
		}

		// Nitro no fuel cut
		if (currentNitro <= 0) {
			nitroInput = false;
		}

		// Skid handling
		if (brakeInput && currentVelocity >= MaxVelocity * 0.95f && skid == 0.0f) {
			
			// A hard brake within 95% of top speed starts a skid of skidTime seconds. skidInput is
			// true for that frame only, so CheckArchivements raises BONUSSKID once per skid.
			animator.SetTrigger(hardBrakeParameterIndex);
			skid = skidTime;
			skidInput = true;
		} else {
			skidInput = false;
		}

		// Velocity
		if ( currentFuel <= 0 ) {
			// With no fuel the bike slows toward 0 at rate 0.2, and the run ends once speed drops
			// below 5.
			acceleratorInput = false;
			nitroInput = false;
			currentVelocity = Mathf.Lerp(currentVelocity, 0, Time.deltaTime * 0.2f);

			if (currentVelocity < 5) {
				NoFuelTimes++;
				GameMenuManager.instance.GameEnd(MeterRaised, GameOverCause.NoFuel);
				LockForEnd();
			}

		} else if (nitroInput) {
			
			// Lerp with deltaTime times a rate gives an exponential approach: at 60 fps with
			// NitroAccelleration 2, each frame closes about 3.3% of the gap to MaxVelocity.
			currentVelocity = Mathf.Lerp(currentVelocity, MaxVelocity, Time.deltaTime * NitroAccelleration);
			
			// BONUSSPEED needs 5 s accumulated within 95% of top speed while on nitro. Dropping
			// off nitro resets the timer and re-arms the bonus.
			if (currentVelocity >= MaxVelocity * 0.95f){
				time_maxvelocity += Time.deltaTime;
				if (time_maxvelocity >= 5.0f && !maxvelocity_raised){
					BonusList.RaiseBonus("BONUSSPEED");
					maxvelocity_raised = true;
				}
			}

    	} else {
			maxvelocity_raised = false;
			time_maxvelocity = 0;
			if (acceleratorInput) {
				// Throttle without nitro aims at 70% of top speed, at half the nitro rate.
				currentVelocity = Mathf.Lerp(currentVelocity, MaxVelocity * 0.7f, Time.deltaTime * NitroAccelleration * 0.5f);
			} else {

				// Coasting and braking both pull speed toward cruise speed rather than 0; braking
				// only changes the rate, from 0.15 to brakeForce.
				float brakeFactor = 0.15f;
				if (brakeInput) {
					brakeFactor = brakeForce;
				}

				// Only a skid pulls speed toward 0. The skid timer counts down only in this
				// branch, so it pauses while throttle or nitro is applied.
				if (skid > 0.0f) {
					skid = Mathf.Max(skid - Time.deltaTime, 0);
					brakeFactor = brakeSkidForce;
					currentVelocity = Mathf.Lerp(currentVelocity, 0, Time.deltaTime * (NitroAccelleration * brakeFactor));
				} else {
					currentVelocity = Mathf.Lerp(currentVelocity, StartVelocity, Time.deltaTime * brakeFactor);
				}
			}
		}

		// Reaches 1 at half of MaxVelocity; e.g. speed 30 with a max of 120 gives 0.5, which
		// halves both lean and sideways movement.
		float skpeedFactor = Mathf.Clamp01( currentVelocity * 2 / MaxVelocity );

		// Animate moto
		animator.SetFloat(vxParameterIndex, CurveBikeEffect * skpeedFactor );
		animator.SetBool(nitroParameterIndex, nitroInput);
		animator.SetBool(brakeParameterIndex, brakeInput);
		animator.SetBool(kickLeftParameterIndex, kickLeft);
		animator.SetBool(kickRigthParameterIndex, kickRigth);
        
        // Moto moviment
        currentXMoviment = Mathf.Clamp( currentXMoviment + moveHorizontal * Time.deltaTime *  DriveAngle * skpeedFactor*0.6f, -21, 21);

		// Fuel Consume
		if ( acceleratorInput || nitroInput ) {
		 	// Under power, fuel burns at FuelConsume times the fraction of top speed per second.
		 	currentFuel = Mathf.Clamp(currentFuel - ((currentVelocity / MaxVelocity)*Time.deltaTime*FuelConsume), 0 , FuelCapacity);
		} else {
			// Coasting burns at a fixed rate; e.g. with start 40, max 120 and consume 1 that is
			// 20/120 ≈ 0.17 per second.
			currentFuel = Mathf.Clamp(currentFuel - ((StartVelocity*0.5f / MaxVelocity)*Time.deltaTime*FuelConsume), 0 , FuelCapacity);
		}

		// Nitro Consume
		if(nitroInput)
			currentNitro = Mathf.Clamp(currentNitro - Time.deltaTime, 0 , NitroCapacity);

		// Distance covered this frame, in the same units as the road follower's positions.
		float StepLength =  Time.deltaTime * currentVelocity;
		
		// A negative residual means the step ran past the end of the current part. The bike then
		// moves to the next part, and the residual's magnitude becomes this frame's step on the
		// new follower.
		float stepResidual = currentRoadFollower.GetResidualLenght(StepLength);
		if (stepResidual < 0) {
			StepLength = -stepResidual;
			nextBuilded = false;
			progress = 0;
			currentRoadPart = RoadManager.instance.GetNextRoadPart(currentRoadPart);
			currentRoadFollower = new RoadFollower(currentRoadPart);
		}

		// Monete
		bonusMetriMonete += StepLength;
		// At most one coin is owed per frame, and any excess over 100 carries to the next frame.
		if (bonusMetriMonete > 100){
			EmitCoin ++;
			bonusMetriMonete = bonusMetriMonete - 100;
		}

		progress += StepLength;
		// Meters count only while the device reports network reachability; with CoinsX2 bought
		// they grow 20 per unit of distance instead of 2.
		if (Application.internetReachability != NetworkReachability.NotReachable){
			if (IAPManager.instance.CoinsX2.Purchased){
				MeterRaised += StepLength*20f;
			}else{
				MeterRaised += StepLength*2f;	
			}
		}
		
		// Once 15 units into a part, the next part is built ahead of arrival, and only once per
		// part.
		if (progress > 15.0f && !nextBuilded ) {
			RoadManager.instance.BuildNext();
			nextBuilded = true;
		}
		
		Vector3 nextPoint = currentRoadFollower.GetNextPointForStep(StepLength);
		// prevPoint still holds last frame's point here, so it has to be updated only after
		// LookAt.
		transform.position = nextPoint - (transform.right*currentXMoviment) + this.pathOffset;
		transform.LookAt(transform.position + (prevPoint-nextPoint) + lookUpDelta );
		prevPoint = nextPoint;
		
		// Check Magnet and Shield Powerup
		if (MagnetPowerup != null)
			if(!MagnetPowerup.Consume()){
				
				// Consume returning false ends the magnet. The chain counter resets only if the
				// magnet was the last type picked, and the combo flag clears only if the shield is
				// gone too.
				MagnetPowerup = null;
				if(powerupTypeCounterLast == Powerup.PowerupType.Magnet){
					PowerupCounter = 0;
				}
				
				Debug.Log("End Magnet");
				
				EnableMagnet = false;
				ActiveMagnet = false;
				CoinsTakedWithMagnet = 0;
				
				if(ShieldPowerup == null){
					ComboCheck = false;
				}
				
			}
		
		if (ShieldPowerup != null)
			if(!ShieldPowerup.Consume()){

                // Mirrors the magnet expiry and also turns off the Halo component that
                // NotifyPowerup turned on.
                if (powerupTypeCounterLast == Powerup.PowerupType.Shield) {
					PowerupCounter = 0;
				}
				
				Debug.Log("End Shield");
				
				this.EnableShield = false;
				
				ShieldPowerup = null;

				VehiclesCrashedWithShield = 0;
				
				(this.GetComponent("Halo") as Behaviour).enabled = false;
				
				if(MagnetPowerup == null){
					ComboCheck = false;
				}
				
			}
		
		// Emit Coins
		if (EmitCoin > 0){
			// Without a shield, all owed coins are paid at once through Setups.Multiplier. With a
			// shield, one coin pickup spawns at the bike each time the timer runs out.
			if(ShieldPowerup == null){
				GameMenuManager.instance.currentCoins += Setups.Multiplier(EmitCoin); 
				EmitCoin = 0; 
			}else{
				EmitCoinTimeForNext = EmitCoinTimeForNext - Time.deltaTime;
				if (EmitCoinTimeForNext < 0){
					EmitCoin--;
					Instantiate(RoadManager.instance.coinPowerup.gameObject, transform.position, transform.rotation);
					EmitCoinTimeForNext = EmitCoinEvery; 
				}
			}
		}

		// Check Archivements
		CheckArchivements();
	}

	/// <summary>
	/// Checks only animator layer 0. During a transition the current state is still the one being
	/// left.
	/// </summary>
	public bool isWheeling() {
		return this.animator.GetCurrentAnimatorStateInfo(0).fullPathHash == wheellingState;
	}
	
	/// <summary>
	/// Manages audio
	/// </summary>
	private void ManageAudio() {
        // The engine loop stops while paused, crashed or waiting, and otherwise plays with pitch
        // rising with speed; e.g. speed 50 gives 1.0 with the default 0.7 to 1.3 range.
        if (this.waiting || crashed || Time.timeScale == 0) {
            if (GetComponent<AudioSource>().isPlaying) {
                GetComponent<AudioSource>().Stop();
            }
		} else {
            if (!GetComponent<AudioSource>().isPlaying) {
                GetComponent<AudioSource>().Play();
            }
            GetComponent<AudioSource>().pitch = Mathf.Lerp(pitchFrom, pitchTo, currentVelocity / 100f); ;
		}
	}

	private void CheckArchivements(){
		// Both trackers are still 0 only on the first call, so the stored totals are loaded once
		// per run.
		if (meterRaisedLastArchivements == 0 && meterRaisedLastArchivementsTotal == 0){
			meterRaisedLastArchivementsTotal = StatMenu.LastRecordTotal;
			meterRaisedLastArchivementsTotalNoLevel = StatMenu.LastRecordTotalNoLevel;
		}
		// Last boundary
		if (MeterRaised > meterRaisedLastArchivements){
			// Nothing yet raised
			if (meterRaisedLastArchivements < 1000f && MeterRaised >= 1000f){
				// Each run-distance milestone fires on the call where MeterRaised first reaches
				// it, because the tracker moves up to MeterRaised afterwards.
				BonusList.RaiseBonus("BONUSMETER_1000");
			}else if (meterRaisedLastArchivements < 2000f && MeterRaised >= 2000f){
                // At the 2000 mark, level indices 1, 2 and 5 raise level-specific bonuses instead
                // of the generic one.
                if (Setups.LastLevelIndex == 1) {
                    BonusList.RaiseBonus("BONUSMETER_2KRAIN");
                } else if (Setups.LastLevelIndex == 2) {
                    BonusList.RaiseBonus("BONUSMETER_2KDARKNESS");
                } else if (Setups.LastLevelIndex == 5) {
                    BonusList.RaiseBonus("BONUSMETER_2KTRAFFIC");
                } else {
                    BonusList.RaiseBonus("BONUSMETER_2000");
                }
			}else if (meterRaisedLastArchivements < 5000f && MeterRaised >= 5000f){
				BonusList.RaiseBonus("BONUSMETER_5000");
			}else if (meterRaisedLastArchivements < 10000f && MeterRaised >= 10000f){
				BonusList.RaiseBonus("BONUSMETER_10000");
			}else if (meterRaisedLastArchivements < 20000f && MeterRaised >= 20000f){
				BonusList.RaiseBonus("BONUSMETER_20000");
			}else if (meterRaisedLastArchivements < 50000f && MeterRaised >= 50000f){
				BonusList.RaiseBonus("BONUSMETER_50000");
			}
			meterRaisedLastArchivements = MeterRaised;
		}
		
		// Total available for the current level here and progress now
		float MetersNow = MeterRaised;
		// BONUSMETER_1 fires when the stored total plus current meters reaches 2. MetersNow keeps
		// only the excess, e.g. stored 0.5 and current 3 give 1.5, and pinning the stored value at
		// 2 stops a repeat.
		if (meterRaisedLastArchivementsTotal < 2 &&  meterRaisedLastArchivementsTotal + MetersNow >= 2) { //Update
			MetersNow = meterRaisedLastArchivementsTotal + MetersNow  - 2;
			meterRaisedLastArchivementsTotal = 2;
			BonusList.RaiseBonus("BONUSMETER_1");
		}
		// Whole totals based on completed whole game
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_1K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 1000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_1K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_2K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 2000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_2K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_3K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 3000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_3K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_5K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 5000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_5K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_10K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 10000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_10K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_20K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 20000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_20K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_30K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 30000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_30K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_40K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 40000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_40K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_50K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 50000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_50K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_75K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 75000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_75K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_100K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 100000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_100K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_150K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 150000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_150K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_200K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 200000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_200K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_250K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 250000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_250K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_375K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 375000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_375K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_500K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 500000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_500K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_600K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 600000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_600K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_700K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 700000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_700K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_800K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 800000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_800K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_900K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 900000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_900K");
		}
		if(!BonusList.GainedBonus("BONUSMETERTOTAL_1000K") && meterRaisedLastArchivementsTotalNoLevel + MetersNow >= 1000000){
			BonusList.RaiseBonus("BONUSMETERTOTAL_1000K");
		}
		
		// Accelerator time achievements
		if (acceleratorInput)
			acceleratorTime = acceleratorTime + Time.deltaTime;
		else
			acceleratorTime = 0;
		// The tracker only rises, so a held throttle fires a milestone only when it outlasts every
		// earlier hold in this run.
		if (acceleratorTime > acceleratorTimeLastArchivements){
			if (acceleratorTimeLastArchivements < 5f && acceleratorTime >= 5f){
				BonusList.RaiseBonus("BONUSFULLTHROTTLE_5");
			}else if (acceleratorTimeLastArchivements < 10f && acceleratorTime >= 10f){
				BonusList.RaiseBonus("BONUSFULLTHROTTLE_10");
			}else if (acceleratorTimeLastArchivements < 15f && acceleratorTime >= 15f){
				BonusList.RaiseBonus("BONUSFULLTHROTTLE_15");
			}else if (acceleratorTimeLastArchivements < 20f && acceleratorTime >= 20f){
				BonusList.RaiseBonus("BONUSFULLTHROTTLE_20");
			}else if (acceleratorTimeLastArchivements < 25f && acceleratorTime >= 25f){
				BonusList.RaiseBonus("BONUSFULLTHROTTLE_25");
			}else if (acceleratorTimeLastArchivements < 30f && acceleratorTime >= 30f){
				BonusList.RaiseBonus("BONUSFULLTHROTTLE_30");
			}else if (acceleratorTimeLastArchivements < 60f && acceleratorTime >= 60f){
				BonusList.RaiseBonus("BONUSFULLTHROTTLE_60");
			}
			acceleratorTimeLastArchivements = acceleratorTime;
		}
		
		// Check Skid
		if (skidInput){
			// skidInput is true only on the frame a skid starts, so this fires once per skid.
			BonusList.RaiseBonus("BONUSSKID");
		}
	}
	
	/// <summary>
	/// ResumeGameFromNoFuel is a Unity message function, is invoked by the no fuel GameOver window
	/// for resume gameplay
	/// </summary>
	public void ResumeGameFromNoFuel() {
		// Refills fuel and restarts from speed 5. BONUSCOSTOFFUEL fires only on the resume after
		// exactly the fifth fuel-out.
		waiting = false;
		currentFuel = FuelCapacity;
		currentVelocity = 5;

		if (NoFuelTimes == 5) {
			BonusList.RaiseBonus("BONUSCOSTOFFUEL");
		}

	}

    /// <summary>
    /// Plays the stand-up animation. crashed and waiting stay set, so Update keeps returning early
    /// until EndResumeAnimation.
    /// </summary>
    public void ResumeGameFromCrashed() {
        animator.SetBool(crashedParameterIndex, false);
        animator.SetTrigger(standupParameterIndex);
        this.isResumingFromCrash = true;

        if( CrashTimes == 5){
            BonusList.RaiseBonus("BONUSCOSTOFHEALTH");
        }
	}

    /// <summary>
    /// Undoes the 5x speed-up, clears both halt flags so Update drives again, and resets the
    /// camera.
    /// </summary>
    public void EndResumeAnimation() {
        isResumingFromCrash = false;
        Time.timeScale = 1;
        waiting = crashed = false;
        BikerCameraController.instance.ResetCamera();
        // Reset velocity
        currentVelocity = 5;
    }
	
	/// <summary>
	/// Manage collisions with traffic vehciles
	/// </summary>
	/// <param name="collision">Collision.</param>
	void OnCollisionEnter(Collision collision) {
		
		// Hits during a crash or an end screen are ignored.
		if (crashed || waiting)
			return;
		
		// Only colliders tagged with "traffic" count; a smashed car is retagged below so it can't
		// count twice.
		if (collision.collider.tag.Contains("traffic")) {
			
			if (ShieldPowerup != null) {
				
				// Meter log
				if(collision.collider.name.Contains("Ambulance")){
					// The first matching name fragment wins, so the order matters for names that
					// contain more than one fragment.
					GameMenuManager.instance.TotalAmbulance++;
				}else if(collision.collider.name.Contains("red")){
					GameMenuManager.instance.TotalTruckRed++;
				}else if(collision.collider.name.Contains("blue")){
					GameMenuManager.instance.TotalTruckBlue++;
				}else if(collision.collider.name.Contains("orange")){
					GameMenuManager.instance.TotalTruckOrange++;
				}else if(collision.collider.name.Contains("yellow")){
					GameMenuManager.instance.TotalTruckYellow++;
				}else if(collision.collider.name.Contains("Micra")){
					GameMenuManager.instance.TotalMicra++;
				}else if(collision.collider.name.Contains("berlina")){
					GameMenuManager.instance.TotalBMWBerlina++;
				}else if(collision.collider.name.Contains("Nissan")){
					GameMenuManager.instance.TotalNissan++;
				}else if(collision.collider.name.Contains("Cabrio")){
					GameMenuManager.instance.TotalBMWCabrio++;
				}else if(collision.collider.name.Contains("Fiesta")){
					GameMenuManager.instance.TotalFiesta++;
				}
				
				// Change solid colision constraint
				collision.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				
				// Add explosive force (simulate hiting)
				collision.gameObject.GetComponent<Rigidbody>().AddExplosionForce(3000, transform.position, 1000);
				
				// Disable AI
				collision.gameObject.GetComponent<TrafficCarLogic>().enabled = false;
				// Retagging takes the car out of the "traffic" match for any later contact.
				collision.collider.tag = "hitted";
				
				// Hit sound
				sound_Crash.GetComponent<AudioSource>().pitch = 1.0f + UnityEngine.Random.Range(-0.2f, 0.2f);
				// The pitch varies by ±0.2 per hit, so repeated crashes don't sound identical.
				sound_Crash.GetComponent<AudioSource>().Play();
				
				// Emit Coin
				EmitCoin += (nitroInput)? 10:1;
				// Resetting the timer delays the first spawned coin by EmitCoinEvery; a hit on
				// nitro owes 10 coins instead of 1.
				EmitCoinTimeForNext = EmitCoinEvery;
				
				// Increment hitting sistem 
				//(for helmet and achievement)
				VehiclesCrashedWithShield++;
				Debug.Log("EnableShield:" + EnableShield + " VehiclesCrashedWithShield:" + VehiclesCrashedWithShield + " Times:" + PowerupCounter);
				// Counts only while EnableShield is set, which the third shield in a row does; the
				// bonus is raised at exactly 20 and the count starts again.
				if(EnableShield && (VehiclesCrashedWithShield == TARGET_VEHICLESCRASHEDWITHSHIELD)){
					BonusList.RaiseBonus("BONUSSHIELDS");
					VehiclesCrashedWithShield = 0;
				}

				GameMenuManager.instance.vehiclescrashedTotal++;
				int totalCrashes = GameMenuManager.instance.vehiclescrashedTotal +  GameMenuManager.instance.TotaleCrashPrec;
				// The lifetime total includes earlier runs, so the bonus fires on every run that
				// crosses a multiple of 500.
				if (totalCrashes % TARGET_DESTROYER == 0){
					BonusList.RaiseBonus("BONUSDESTROYER");
				}

				// Swwep when skid!!!
				if (skid > 0.0f){
					// A shielded hit during a skid also counts as a sweep.
					GameMenuManager.instance.vehiclesSweepedTotal++;
					// Raise event bonus when sweeped
					VehiclesSweepedWithShield++;
					// The per-run sweep counter raises the sweeper bonuses 1 to 5 in turn and
					// wraps to 0 after the fifth.
					if (VehiclesSweepedWithShield == 1){
						BonusList.RaiseBonus("BONUSSWEEPER1");
					}
					if (VehiclesSweepedWithShield == 2){
						BonusList.RaiseBonus("BONUSSWEEPER2");
					}
					if (VehiclesSweepedWithShield == 3){
						BonusList.RaiseBonus("BONUSSWEEPER3");
					}
					if (VehiclesSweepedWithShield == 4){
						BonusList.RaiseBonus("BONUSSWEEPER4");
					}
					if (VehiclesSweepedWithShield == 5){
						BonusList.RaiseBonus("BONUSSWEEPER5");
						VehiclesSweepedWithShield = 0;
		
					}

					totalCrashes = GameMenuManager.instance.vehiclesSweepedTotal + GameMenuManager.instance.TotaleSweepPrec;
					// Tested from the largest multiple down, since every multiple of 50, 75 and 100
					// is also a multiple of 25.
					if (totalCrashes % (TARGET_VEHICLESGRANDSWEEPEDVISIBLE*4) == 0){
						BonusList.RaiseBonus("BONUSGRANDSWEEPER100");
					}else if (totalCrashes % (TARGET_VEHICLESGRANDSWEEPEDVISIBLE*3) == 0){
						BonusList.RaiseBonus("BONUSGRANDSWEEPER75");
					}else if (totalCrashes % (TARGET_VEHICLESGRANDSWEEPEDVISIBLE*2) == 0){
						BonusList.RaiseBonus("BONUSGRANDSWEEPER50");
					}else if (totalCrashes % TARGET_VEHICLESGRANDSWEEPEDVISIBLE == 0){
						BonusList.RaiseBonus("BONUSGRANDSWEEPER25");
					}

				}
				
			} else if (!IAPManager.instance.CoinsX2.Purchased){
				// Start cool down
				CrashTimes++;
				// A crash zeroes speed and starts the 3 s countdown that Update turns into
				// GameEnd.
				currentVelocity = 0;
				animator.SetBool(crashedParameterIndex, true);
				sound_Crash.GetComponent<AudioSource>().Play();
				crashed = true;
				crashTime = 3;
				BikerCameraController.instance.ResetHidden();
			}
		}
	}
	
	/// <summary>
	/// Checks the archivements based on Powerup (combo and counters)
	/// </summary>
	/// <param name="powerupTypeCounter">Powerup type counter.</param>
	private void CheckArchivementsNotifyPowerup(Powerup.PowerupType powerupTypeCounter){

        // A pickup of a new type starts a new chain. If magnet and shield are both live, a switch
        // between fuel and nitro raises BONUSCOMBO once. All chain flags and counters are then
        // reset.
        if ( powerupTypeCounter != powerupTypeCounterLast) {
			
			if(!ComboCheck && ShieldPowerup != null && MagnetPowerup != null){
				
				if(( powerupTypeCounter == Powerup.PowerupType.Fuel && powerupTypeCounterLast ==  Powerup.PowerupType.Nitro ) ||
					( powerupTypeCounter == Powerup.PowerupType.Nitro && powerupTypeCounterLast == Powerup.PowerupType.Fuel)){
					
					BonusList.RaiseBonus("BONUSCOMBO");
					ComboCheck = true;
				} 
				
			}
			
			EnableMagnet = false;
			CoinsTakedWithMagnet = 0;
			ActiveMagnet = false;
			EnableShield = false;
			VehiclesCrashedWithShield = 0;
			PowerupCounter = 1; 
            powerupTypeCounterLast = powerupTypeCounter;

        } else if (powerupTypeCounter == Powerup.PowerupType.Shield) {
			// A repeated shield counts up only when it was picked while the previous shield was
			// still running, capped at 3; otherwise the chain restarts at 1.
			if (ShieldPowerupPrec != null){
				if (PowerupCounter != 3){
					PowerupCounter++;	
				}
			}else{
				PowerupCounter = 1;
			}
		} else if (powerupTypeCounter == Powerup.PowerupType.Magnet) {
			if (MagnetPowerupPrec != null){
				if (PowerupCounter != 3){
					PowerupCounter++;	
				}
			}else{
				PowerupCounter = 1;
			}
		} else {
			// Repeats of any other type count up without a cap.
			PowerupCounter ++;
		}
		
		if (powerupTypeCounter == Powerup.PowerupType.Magnet){
			ActiveMagnet = true;
		}
		
		// These tests use equality, so each bonus fires once per chain, at exactly the 5th nitro
		// or the 10th fuel.
		if (PowerupCounter == 5 && powerupTypeCounter == Powerup.PowerupType.Nitro){
			BonusList.RaiseBonus("BONUSNITROS");
		}
		
		if (PowerupCounter == 10 && powerupTypeCounter == Powerup.PowerupType.Fuel){
			BonusList.RaiseBonus("BONUSFUELS");
		}
		
		// The third chained magnet enables magnet scoring. Because the coin counter clears on a
		// chain change, the bonus needs more than 50 coins within this chain.
		if (PowerupCounter == 3 && powerupTypeCounter == Powerup.PowerupType.Magnet){
			EnableMagnet = true;
			if (CoinsTakedWithMagnet > TARGET_COINSTAKEDWITHMAGNET){
				BonusList.RaiseBonus("BONUSMAGNETS");
				CoinsTakedWithMagnet = 0;	
			}
		}
		
		
		// The third chained shield enables shield scoring and checks the crash count the same way.
		if (PowerupCounter == 3 && powerupTypeCounter == Powerup.PowerupType.Shield){
			EnableShield = true;
			if(VehiclesCrashedWithShield > TARGET_VEHICLESCRASHEDWITHSHIELD){
				BonusList.RaiseBonus("BONUSSHIELDS");
				VehiclesCrashedWithShield = 0;
				
			}
		}
		Debug.Log("Notifing : " + powerupTypeCounter + " times:" + PowerupCounter);
	}
	
	/// <summary>
	///  Notify for powerip picup. Selects right animation
	/// </summary>
	/// <param name="powerupType">Powerup type.</param>
	public void NotifyPowerup(Powerup.PowerupType powerupType){
		// The Prec fields are captured before the new timers replace them, so
		// CheckArchivementsNotifyPowerup can tell a chained pickup from a fresh one.
		if(powerupType == Powerup.PowerupType.Magnet){
			MagnetPowerupPrec = MagnetPowerup;
			MagnetPowerup = new PowerupState(Setups.CurrentMagnetDuration);
		}
		if(powerupType == Powerup.PowerupType.Shield){
			ShieldPowerupPrec = ShieldPowerup;
			ShieldPowerup =  new PowerupState(Setups.CurrentShieldDuration);
			(this.GetComponent("Halo") as Behaviour).enabled = true;
		}
		
		// Check if prev fuel there is (for DarknessArchievements)
		if (powerupType == Powerup.PowerupType.Fuel && 
			previousFuel < FuelCapacity*0.25f){
			// The equality tests fire each reserve bonus once per run, at the 1st, 2nd, 5th and
			// 10th near-empty refuel.
			AmbraFuelTimes++;
			Debug.Log("Quasi a secco:" + AmbraFuelTimes);
			if (AmbraFuelTimes == 1){
				BonusList.RaiseBonus("BONUSRESERVE");
			}
			if (AmbraFuelTimes == 2){
				BonusList.RaiseBonus("BONUSRESERVE2");
			}
			if (AmbraFuelTimes == 5){
				BonusList.RaiseBonus("BONUSRESERVE5");
			}
			if (AmbraFuelTimes == 10){
				BonusList.RaiseBonus("BONUSRESERVE10");
			}
		}
		
		CheckArchivementsNotifyPowerup(powerupType);
		
		// An int Range of 0 to 1000 yields 0 to 999; 499 of those 1000 values are above 500, so
		// act-1 plays slightly less than half the time.
		if (UnityEngine.Random.Range(0, 1000) > 500 ){
			animator.SetTrigger("act-1");
		}else{
			animator.SetTrigger("act-2");
		}
	}

	/// <summary>
	/// Utility methdo for comparig if a point is already passed
	/// </summary>
	/// <returns><c>true</c>, if passed <c>false</c> otherwise.</returns>
	/// <param name="part">Part.</param>
	/// <param name="position">Position.</param>
	public static bool isPassed(RoadPart part, float position) {
		// && binds tighter than ||: a point is passed if its part has a lower Index than the
		// bike's part, or it lies on the bike's part behind the follower's position.
		return part.Index < BikerController.instance.currentRoadPart.Index || part ==  BikerController.instance.currentRoadPart && position < BikerController.instance.currentRoadFollower.CurrentPosition;
	}
	
	/// <summary>
	/// Reads device gyro input
	/// </summary>
	/// <returns>The movement.</returns>
	private float InputMovement() {
		float h;
		
		// Tilt x is scaled by 1.5, clamped and squared with its sign kept, for finer control near
		// the center; e.g. 0.4 becomes 0.6, then 0.36, then 0.72 after doubling.
		h = Input.acceleration.x;
		h = Mathf.Clamp(h*1.5f, -1, 1);
		
		h*= Mathf.Abs(h);
		
		// Beyond ±0.5 the value is nudged slightly further toward ±1 by deltaTime/6.
		if(h < -0.5f && h < 0) {
			h = Mathf.Lerp(h,-1,Time.deltaTime/6f);
		}else if(h > 0.5f) {
			h = Mathf.Lerp(h,1,Time.deltaTime/6f);
		}
		
		
		// The result spans ±2 before the rain clamp.
		h *= 2;
		
		// Rain effect
		if (currentLevelProperty.rain && brakeInput) { 
			// Here the full inertiaRate is used, not half of it as in Update's drift, so rain
			// braking at top speed can add up to ±2 and the result is clamped to [-1, 1].
			float inertiaRate = (currentVelocity - StartVelocity) / (MaxVelocity - StartVelocity);
			h = Mathf.Clamp(h + UnityEngine.Random.Range(-2.0f * inertiaRate, 2.0f * inertiaRate), -1, 1);
		}
		
		return h;
		
	}

	/// <summary>
	/// Wheellies the start event.
	/// </summary>
	private void WhellieStartEvent(){
		sound_Nitro.GetComponent<AudioSource>().Play();
		nitro_particle.Play();
	}

	/// <summary>
	/// Skids the start event.
	/// </summary>
	private void SkidStartEvent(){
        sound_Skid.GetComponent<AudioSource>().Play();
		skid_particle.Play();
    }

	public void hitLeft() {
		Debug.Log("Hit POINT LEFT");
	}

	public void hitRight() {
		Debug.Log("Hit POINT RIGHT");
	}

}
