// Stands in for the Android plug-in's native dialogs (AndroidMessage, AndroidRateUsPopUp): they print
// themselves; the rate-us popup is answered by the host's `answer` command through Answer.
using System;
using UnityEngine;

public enum AndroidDialogResult
{
	RATED,
	REMIND,
	DECLINED
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message, string ok)
	{
		Debug.Log("AndroidMessage: " + title + " | " + message + " [" + ok + "]");
		return new AndroidMessage();
	}
}

public class AndroidRateUsPopUp
{
	static AndroidRateUsPopUp open;

	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url, string yes, string later, string no)
	{
		Debug.Log("AndroidRateUsPopUp: " + title + " | " + message + " | " + url + " [" + yes + "] [" + later + "] [" + no + "]");
		open = new AndroidRateUsPopUp();
		return open;
	}

	// Closes the open popup with the given answer.
	public static void Answer(AndroidDialogResult result)
	{
		AndroidRateUsPopUp popup = open;
		if (popup == null)
		{
			Debug.Log("AndroidRateUsPopUp.Answer " + result + ": no dialog is open");
			return;
		}
		open = null;
		Debug.Log("AndroidRateUsPopUp.Answer " + result);
		if (popup.ActionComplete != null)
			popup.ActionComplete(result);
	}
}
