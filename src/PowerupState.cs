/*
 * Counts down a powerup's remaining time. It also gives a blink state for the powerup's icon:
 * solid above five seconds, then blinking faster below three and below two seconds.
 */
using UnityEngine;

public class PowerupState{

	public float residualTime;

	public PowerupState(float forTime)
	{
		residualTime = forTime;
	}

	public bool Consume()
	{
		residualTime -= Time.deltaTime;
		if (residualTime > 0) return true;
		return false;
	}

	public bool iconState()
	{
		if (residualTime < 5) {

			float repeatTime = 0.5f;
			if(residualTime < 3) {repeatTime = 0.25f;}
			if(residualTime < 2) {repeatTime = 0.125f;}
			float timer = Mathf.Repeat (residualTime, repeatTime);

			if (timer > repeatTime / 2) {

				return true;
			} else {
				return false;
			}
		} else {
			return true;
		}

	}
}
