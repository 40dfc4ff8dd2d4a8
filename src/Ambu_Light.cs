/*
 * Swaps which of the first two children is active every changeEvery seconds.
 */
using UnityEngine;

public class Ambu_Light : MonoBehaviour
{
	public float changeEvery = 1;
	
	float next;

	int l = 0;
	
	void Start ()
	{
		// A past time forces a swap on the first frame.
		next = -1;
	}

	void Update ()
	{
		if (Time.time > next)
		{
			next = Time.time + changeEvery;
			l = (l + 1) % 2;

			transform.GetChild(0).gameObject.SetActive(l == 0);
			transform.GetChild(1).gameObject.SetActive(l == 1);
		}
	}
}
