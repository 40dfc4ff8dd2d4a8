/*
 * Sets the alpha of every child CanvasRenderer from a curve sampled over a repeating cycle in real
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoneLamp : MonoBehaviour
{
	public float delay = 1;
	public float every = 2;
	public AnimationCurve curve;

	CanvasRenderer[] target;

	void Start ()
	{
		target = GetComponentsInChildren<CanvasRenderer>();
	}
	
	void Update ()
	{
		// With every 2 and delay 1, at 0.5 s this gives Repeat(1.5, 2) / 2 = 0.75.
		float t = Mathf.Repeat(Time.realtimeSinceStartup + delay, every) / every;

		foreach (var image in target)
		{
			image.SetAlpha(curve.Evaluate(t));
		}
	}
}
