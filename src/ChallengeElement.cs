/*
 * Fills one challenge row for a bonus: title and long text, placeholder texts for an unrevealed
 * bonus not yet gained, a progress suffix while it is not gained, a new label, and a background
 * colour that depends on whether it is gained.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeElement : MonoBehaviour {

    public Text description, LongDescription;
    public Toggle toggle;
    public Color NotGainedColor;
    public Color GainedColor;

    public GameObject newLabel;

    public void init(Bonus bonus, bool gained)
    {
        if (!bonus.isVisible && !gained)
        {
            if (description != null)
                description.text = Language.Get("BONUS_HIDDEN_TITLE");
            LongDescription.text = Language.Get("BONUS_HIDDEN_DESCRIPTION");
            Debug.Log("HIDE BONUS:" + bonus.achievementID + " - " + bonus.longDescription);
        }
        else
        {
            if (description != null)
                description.text = bonus.description.Replace('\n',' ');
            LongDescription.text = bonus.longDescription;
        }
        // Progress is appended after either text, including the hidden placeholder.
        if (!gained && !string.IsNullOrEmpty(bonus.GetProgress()))
        {
            LongDescription.text += string.Format(" ({0})", bonus.GetProgress());
        }

        // The label marks bonuses whose newfor_gameid matches the current GameMenuManager's
        // GameID; with no GameMenuManager instance it stays off.
        if (newLabel != null)
            newLabel.SetActive(GameMenuManager.instance != null && bonus.newfor_gameid == GameMenuManager.instance.GameID);
        if (toggle != null)
            toggle.isOn = gained;
        GetComponent<Image>().color = gained ? GainedColor : NotGainedColor;
    }
}
