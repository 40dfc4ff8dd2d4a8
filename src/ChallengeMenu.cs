/*
 * Builds the scrolling challenge list from BonusList.Items, rebuilding it in Awake and whenever
 * MainMenuManager sets RefreshPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeMenu : MonoBehaviour {

	public VerticalLayoutGroup vGroup;
    public Scrollbar scrollBar;
    private bool reposition = true;

    // Use this for initialization
    void Awake()
    {
        PanelUpdate();
    }

    public void PanelUpdate()
    {
        foreach (Transform t in vGroup.transform)
        {
            Destroy(t.gameObject);
        }
        int CurrentGrp = -1;
        bool nextbonusShowed = false;
        // Every gained bonus in a group is listed, plus only the first ungained one; e.g. a group
        // that is gained, open, open shows two rows. A group is detected by a change of the group
        // value, so its items must be adjacent.
        foreach (var kv in BonusList.Items)
        {
            Bonus bonus = kv.Value;
            if (bonus.group != CurrentGrp)
            {
                CurrentGrp = bonus.group;
                nextbonusShowed = false;
            }
            bool gained = bonus.gained;
            if (gained || !nextbonusShowed)
            {
                if (!gained)
                    nextbonusShowed = true;
                GameObject go = (GameObject)Instantiate(Resources.Load("BonusElementUI"));
                go.transform.SetParent(vGroup.transform);
                // Reset after SetParent so that the row keeps unit scale under the layout.
                go.transform.localScale = new Vector3(1, 1, 1);
                go.GetComponent<ChallengeElement>().init(bonus, gained);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (MainMenuManager.instance.RefreshPanel)
        {
            PanelUpdate();
            MainMenuManager.instance.RefreshPanel = false;
        }
        if (reposition)
        {
            // Done once, on the first frame after the list is built.
            scrollBar.value = 1;
            reposition = false;
        }
    }
}
