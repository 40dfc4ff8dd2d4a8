/*
 * Turns multi-touch input into static accelerator, brake and nitro flags for other code to read.
 * Each flag is set when a finger first touches its screen region, and it is cleared only when that
 * same finger, matched by finger id, ends or is cancelled.
 */
using UnityEngine;

public class ButtonPressed : MonoBehaviour {

	public static bool Brake;
	public static bool Accelerator = false;
	public static bool Nitro;
    int acc_id = -1, brake_id = -1, nitro_id = -1;

	// Use this for initialization
	void OnEnable ()
	{
		Accelerator = false;
		Brake = false;
		Nitro = false;
		acc_id = -1;
		brake_id = -1;
		nitro_id = -1;
	}

	void Update ()
    {
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++)
       {
			Touch touch = touches[i];
			if (touch.phase == TouchPhase.Began)
			{
				float x = touch.position.x / Screen.width;
				float y = touch.position.y / Screen.height;
				// Touches in the top eighth of the screen are ignored. The right half is split at
				// a quarter of the height, so a touch at (0.7, 0.1) sets nitro.
				if (y < 0.875f) { 
					if (x > 0.5f) {
						if (y > 0.25f) {
							Accelerator = true;
							acc_id = touch.fingerId;
						} else {
							Nitro = true;
							nitro_id = touch.fingerId;
						}
					} else {
						Brake = true;
						brake_id = touch.fingerId;
					}
				}
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				if (touch.fingerId == acc_id) {
					Accelerator = false;
					acc_id = -1;
				}
				if (touch.fingerId == brake_id) {
					Brake = false;
					brake_id = -1;
				}
				if (touch.fingerId == nitro_id) {
					Nitro = false;
					nitro_id = -1;
				}
			}
		}
	}
}
