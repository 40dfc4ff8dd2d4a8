using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Results view list of the challenges gained in the ride that just ended, those whose
/// newfor_gameid is the running GameMenuManager.GameID, one BonusElementUI row each.
/// </summary>
public class AchvimentListGained : MonoBehaviour {

	public VerticalLayoutGroup vGroup;

	public void PanelUpdate()
	{
		foreach (Transform t in vGroup.transform)
		{
			Destroy(t.gameObject);
		}
		foreach (var kv in BonusList.Items)
		{
			Bonus bonus = kv.Value;
			if (bonus.newfor_gameid == GameMenuManager.instance.GameID)
			{
				GameObject go = (GameObject)Instantiate(Resources.Load("BonusElementUI"));
				go.transform.SetParent(vGroup.transform);
				go.transform.localScale = new Vector3(1, 1, 1);
				go.GetComponent<ChallengeElement>().init(bonus, true);
			}
		}
	}
}
