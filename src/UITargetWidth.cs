/*
 * Eases a RectTransform's width toward targetWidth. The position setter maps a 0–1 value onto the
 * range from minSize to maxSize.
 */
using UnityEngine;

public class UITargetWidth : MonoBehaviour
{
	public float minSize = 20;
	public float maxSize = 80;

	public float targetWidth = 20;

	public float position
	{
		set
		{
			// With minSize 20 and maxSize 80, a value of 0.5 gives 20 + 60 * 0.5 = 50. Values
			// outside 0–1 are not clamped.
			targetWidth = minSize + (maxSize - minSize) * value; 
		}
	}

	float currentWidth;

	RectTransform rt;

	void Start ()
	{
		rt = GetComponent<RectTransform>();
		currentWidth = targetWidth;
		rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, targetWidth);
	}

	void Update()
	{
		if (currentWidth != targetWidth)
		{
			currentWidth = Mathf.Lerp(currentWidth, targetWidth, Time.deltaTime * 2);

			// The lerp only approaches the target, so it snaps once within 0.001 to stop updating.
			if (Mathf.Abs(currentWidth - targetWidth) < 0.001f)
			{
				currentWidth = targetWidth;
			}

			rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, currentWidth);
		}
	}
}
