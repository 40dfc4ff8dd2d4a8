/*
 * Drives the in-game dashboard from BikerController each frame. The fuel, speed and nitro needles
 * rotate between configured angles, and the shield and magnet icons follow their powerups. On
 * every other frame the fuel and nitro icons are tinted, and a one-time low-fuel warning may pause
 * the game until ResumeFuelWarning.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGamePageView : MonoBehaviour {
	public RectTransform fuel;
	private float fuelDelta;
	public RectTransform tachimeter;
	private float speedDelta;
	private float currentFuel;
    private float currentNitro;
	public RectTransform nitro;
    private float nitroDelta;
    public GameObject Shield, Magnet;

    public Image FuelImage, NitroImage;
    public Color FuelColor, NitroColor;

	public float fuelFromAngle = 84f;
	public float fuelToAngle = -15.5f;
	public float speedFromAngle = 84f;
	public float speedToAngle = -85f;
    public float speedMultiplicator = 2f;
    public float nitroFromAngle = 276.72f;
	public float nitroToAngle = 375.6f;
    private bool checkFuelWarning;
    public GameObject WarningFuel;

    // Use this for initialization
    void Start()
    {
        WarningFuel.SetActive(false);
        // Needle angle is from + delta × fraction; for fuel the delta is -15.5 - 84 = -99.5, so a
        // half tank points at 34.25 degrees.
        fuelDelta = fuelToAngle - fuelFromAngle;
        speedDelta = speedToAngle - speedFromAngle;
        nitroDelta = nitroToAngle - nitroFromAngle;
        Shield.SetActive(false);
        Magnet.SetActive(false);
        checkFuelWarning = NMPrefs.GetBool("CHECK_FUEL_WARNING", true);
    }

	// Update is called once per frame
	void Update () {
        // Lerp with Time.deltaTime as the factor closes part of the gap each frame, which smooths
        // the needle; it starts at 0 and sweeps up.
        currentFuel = Mathf.Lerp(currentFuel, BikerController.instance.currentFuel / BikerController.instance.FuelCapacity, Time.deltaTime);
        currentNitro = Mathf.Lerp(currentNitro, BikerController.instance.currentNitro / BikerController.instance.NitroCapacity, Time.deltaTime);
		fuel.rotation = Quaternion.Euler(0, 0, (fuelDelta * currentFuel) + fuelFromAngle);
		// Speed is neither smoothed nor clamped, so the needle can pass speedToAngle.
		tachimeter.rotation = Quaternion.Euler(0, 0, (speedDelta * BikerController.instance.currentVelocity * speedMultiplicator) + speedFromAngle);
		nitro.rotation = Quaternion.Euler(0, 0, (nitroDelta * currentNitro) + nitroFromAngle);
		bool ShieldActive = BikerController.instance.ShieldPowerup != null && BikerController.instance.ShieldPowerup.iconState();
		if(ShieldActive != Shield.activeSelf) Shield.SetActive(ShieldActive);
		bool MagnetActive = BikerController.instance.MagnetPowerup != null && BikerController.instance.MagnetPowerup.iconState();
		if(MagnetActive != Magnet.activeSelf) Magnet.SetActive(MagnetActive);


        // Odd frames stop here, so tinting and the warning check run on every second frame.
        if ((Time.frameCount % 2) == 1)
            return;

        NitroImage.color = BikerController.instance.currentNitro > 0  ? NitroColor : Color.white;
        // Below a quarter tank the icon blinks, using FuelColor for the first half of each second.
        FuelImage.color = BikerController.instance.currentFuel < BikerController.instance.FuelCapacity * 0.25f && Mathf.Repeat(Time.time, 1) < 0.5f ? FuelColor : Color.white;

        // The saved false flag turns this check off from the next Start on; timeScale 0 holds the
        // game until ResumeFuelWarning restores 1.
        if (checkFuelWarning && FuelImage.color == FuelColor && NMPrefs.FirstTime("FUEL_RISERVA"))
        {
            NMPrefs.SetBool("CHECK_FUEL_WARNING", false);
            WarningFuel.SetActive(true);
            Time.timeScale = 0;
        }
	}

    public void ResumeFuelWarning()
    {
        WarningFuel.SetActive(false);
        Time.timeScale = 1;
    }
}
