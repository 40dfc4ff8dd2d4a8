/*
 * When the player touches it, a pickup parents itself to the bike camera and slides toward a
 * viewport point for 0.25 seconds. It then applies its effect by type and destroys itself. A
 * magnetized pickup is pulled toward the bike until it is captured.
 */
using UnityEngine;

/// <summary>
/// PowerUp behaviour based on PowerupProperty
/// Validate BikerController.NotifyPowerup for corrections
/// </summary>

public class Powerup : RoadPartDestructor {

	// It should be match with PowerupProperty index
	public enum PowerupType
	{
		Coin,
		Magnet,
		Fuel,
		Nitro,
		Shield,
		Forward,
		SpecialCoin,
		None
	}

	public PowerupType powerupType;
	bool captured;

	[HideInInspector]
	public bool magnetized;
	float capturedTime;
	float magnetizedTime;

	public Vector3 targetPos = new Vector3(0.5f, 0.5f, 20.0f);
	public Vector3 eurlerRotation = Vector3.zero;

	Vector3 captureTarget;
	Camera bikeCamera;

	void Start () {
		bikeCamera = BikerController.instance.BikeCamera;
	}

	void Update () {

		if (magnetized) 
		{
			magnetizedTime += Time.deltaTime;
			// magnetizedTime grows every frame and serves as the Lerp fraction, so the pull speeds
			// up. Once the fraction reaches 1, after one second, the pickup sits on the bike
			// position.
			transform.position = Vector3.Lerp (transform.position, BikerController.instance.gameObject.transform.position, magnetizedTime);
		}

		if (captured) 
		{
			// At 60 frames per second the fraction is 0.2, so each frame closes a fifth of the
			// remaining gap.
			transform.localPosition = Vector3.Lerp (transform.localPosition, captureTarget, Time.deltaTime*12.0f);
			if (capturedTime<0.0f)
			{
				if (powerupType == PowerupType.Coin) 
				{
					GameMenuManager.instance.currentCoins += Setups.Multiplier (1);
				
					if (BikerController.instance.ActiveMagnet)
					{
						BikerController.instance.CoinsTakedWithMagnet++;
						// The bonus needs the count to equal the target exactly. Resetting the
						// count to zero lets the bonus fire again after another full set of coins.
						if (BikerController.instance.EnableMagnet && BikerController.instance.CoinsTakedWithMagnet == BikerController.TARGET_COINSTAKEDWITHMAGNET)
						{
							BonusList.RaiseBonus ("BONUSMAGNETS");
							BikerController.instance.CoinsTakedWithMagnet = 0;
						}
					}
				} 
				else if (powerupType == PowerupType.Magnet) 
				{
					GameMenuManager.instance.TotalMagnet++;
				} 
				else if (powerupType == PowerupType.Fuel) 
				{
					GameMenuManager.instance.TotalFuel++;
					BikerController.instance.previousFuel = BikerController.instance.currentFuel;
					// The clamp keeps the refill from exceeding FuelCapacity. previousFuel holds
					// the value from before the refill.
					BikerController.instance.currentFuel = Mathf.Clamp (BikerController.instance.currentFuel + Setups.CurrentPowerUpFuelQuantity, 0.0f, BikerController.instance.FuelCapacity);
				} 
				else if (powerupType == PowerupType.Nitro) 
				{
					GameMenuManager.instance.TotalNitro++;
					BikerController.instance.currentNitro = Mathf.Clamp (BikerController.instance.currentNitro + Setups.CurrentPowerUpNitroQuantity, 0.0f, BikerController.instance.NitroCapacity);
				} 
				else if (powerupType == PowerupType.Shield) 
				{
					GameMenuManager.instance.TotalShield++;
				}

				if (powerupType != PowerupType.Coin) {
					BikerController.instance.NotifyPowerup (powerupType);
				}

				Destroy (gameObject);
			}
			capturedTime-=Time.deltaTime;
		}
	}

	void OnTriggerEnter(Collider inc)
	{
		if (inc.tag.Contains ("Player"))
		{
			transform.parent = bikeCamera.transform;
			// targetPos is a viewport point: x and y run from 0 to 1 and z is the distance from
			// the camera. The point is converted to camera-local space because the pickup is now a
			// child of the camera.
			captureTarget = bikeCamera.transform.InverseTransformPoint (bikeCamera.ViewportToWorldPoint (targetPos));
			captured = true;
			magnetized = false;
			transform.LookAt (bikeCamera.transform.position);
			transform.Rotate (eurlerRotation);
			capturedTime = 0.25f;
			if (GetComponent<AudioSource>())
			{
				GetComponent<AudioSource>().Play();
			}
			GetComponent<Collider>().enabled = false;
		}
	}
}
