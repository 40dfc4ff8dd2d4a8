/*
 * Deactivates its GameObject on Awake when Setups.QualityLevel is below EnabledFromQuality.
 */
using UnityEngine;

public class QualityLevelFilter : MonoBehaviour {
        public int EnabledFromQuality=1;
        
	void Awake () {
		if( Setups.QualityLevel < EnabledFromQuality){
			this.gameObject.SetActive(false);
		}
	}
}
