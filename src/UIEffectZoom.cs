/*
 * Scales a RectTransform from "from" to "to" over "time" seconds. When the scale is reached, it
 * disables itself and sends a message to a callback object.
 */
using UnityEngine;

public class UIEffectZoom : MonoBehaviour
{
	public float from = 1.2f;
	public float to = 1f;
	public float time = 1f;

	float currentTime;

	GameObject callBack;
	string callBackFunction;

	RectTransform rT;

	public void StartEffect(GameObject _callback, string _callbackFunction)
	{
		callBack = _callback;
		callBackFunction = _callbackFunction;

		enabled = true;
	}

	/// <summary>
	/// Runs on every enable, including the one StartEffect triggers, so each run restarts at scale
	/// "from" and plays any attached AudioSource.
	/// </summary>
	void OnEnable()
	{
		currentTime = 0;

		rT.localScale = new Vector3(from, from, from);

		if (GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().Play();
		}
	}

	void Awake()
	{
		rT = GetComponent<RectTransform>();

		// Keeps the effect idle until StartEffect enables it.
		enabled = false;
	}
	
	void Update ()
	{
		currentTime += Time.deltaTime;
		var xRaw = Mathf.Clamp01(currentTime / time);
		var x = Mathf.Lerp(from, to, xRaw);
		rT.localScale = new Vector3(x, x, x);

		// Clamp01 makes xRaw exactly 1 once currentTime reaches "time", so this equality check
		// ends the run.
		if (xRaw == 1)
		{
			enabled = false;

			if (callBack != null)
			{
				callBack.SendMessage(callBackFunction);
			}
		}
	}
}
