/*
 * Keeps its GameObject alive across scene loads once it awakens.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{

	private void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}


}
