/*
 * Pulses a Text's colour, alpha included, between 70% and 100% of its starting colour. It uses
 * unscaled time, so it keeps pulsing when timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLamp : MonoBehaviour
{

	Text text;
	Color c;

	void Start ()
	{
		text = GetComponent<Text>();
		c = text.color;
	}
	
	void Update ()
	{
		text.color = c * (0.85f + 0.15f * Mathf.Cos(Time.unscaledTime * 7f));
	}
}
