// Stands in for QT_SkyBox, the third-party sky box script: it keeps the sky box centred on MainCam.
using UnityEngine;

public class QT_SkyBox : MonoBehaviour
{
	public static QT_SkyBox instance;

	public Camera MainCam;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (MainCam != null)
			transform.position = MainCam.transform.position;
	}
}
