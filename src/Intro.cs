/*
 * Initializes Setups, then loads the Menu scene three seconds after Start.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        Setups.Init();
    }

	void Start(){
        
		Invoke("Run",3);
	}

    void Run()
    {

		Application.LoadLevel("Menu");
    }
}
