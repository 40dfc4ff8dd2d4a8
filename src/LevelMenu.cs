/*
 * Shows one level at a time in a level-selection panel, stepped with Next and Prev, and locks a
 * level when too few bonus items were gained in the level before it, unless the level pack was
 * bought. PanelUpdate puts currentLevel into Setups.LastLevelIndex while it renders and puts the
 * saved value back on both exit paths. Only StartLevel commits the index, and then loads the
 * "Level" scene. For a locked level it opens the purchase popup instead, and EndPurchase renders
 * the panel again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class LevelMenu  : MonoBehaviour
{


	int currentLevel=0;
	public Text stato;
	public Text StartButton;
	public RawImage image;
	public Text title;
	public GameObject lockImage;
	public PurchasableProperties properties;
	public GameObject prev;
	public GameObject next;
	public RealShopPopup RealShop;
	void Awake()
	{
		currentLevel = Setups.LastLevelIndex;
		PanelUpdate();
	}

	public static int challenge_need_to_unlock(int level)
	{
		// Items a level needs to unlock the next one: level 0 needs 15 and level 2 needs 15 + 2*3
		// = 21.
		return 15 + level * 3;
	}

	public void PanelUpdate()
	{
		Debug.Log (string.Format ("current level:{0} su {1}", currentLevel, properties.levelProperty.Length));
		int save_level = Setups.LastLevelIndex;
		// Set only while rendering; restored on both return paths so that browsing never changes
		// the saved level.
		Setups.LastLevelIndex = currentLevel;
		title.text = Language.Get (string.Format ("LEVEL{0}", currentLevel));
		image.texture = properties.levelProperty [currentLevel].image;
		prev.SetActive (currentLevel > 0 );
		next.SetActive (currentLevel < properties.levelProperty.Length - 1);
		int total = BonusList.ItemsForLevel (currentLevel).Count ();
		int level_completed = BonusList.ItemsForLevel (currentLevel).Where (a => a.Value.GainedForLevel (currentLevel)).Count ();
		// Level 0 is never locked.
		if (currentLevel > 0) {
			int pre_level_completed = BonusList.ItemsForLevel (currentLevel - 1).Where (a => a.Value.GainedForLevel (currentLevel - 1)).Count ();
			Debug.Log ("PREV GAINED:" + pre_level_completed );

			// Viewing level 3 needs at least 21 gained items in level 2, or the purchased level
			// pack.
			if (pre_level_completed < challenge_need_to_unlock (currentLevel - 1) && !IAPManager.instance.LevelPack.Purchased) {
			 
				stato.text =  string.Format(Language.Get ("LEVEL_LOCK"),challenge_need_to_unlock (currentLevel - 1));
				lockImage.SetActive (true);
				StartButton.text = Language.Get ("UNLOCK");
				Setups.LastLevelIndex = save_level;
				return;
			}
		}
		lockImage.SetActive (false);
		StartButton.text = Language.Get ("START");
		// With 20 of 30 items gained in level 1 (threshold 18), the first three tests fail and
		// LEVEL_STAT_POST shows 20.
		if (level_completed == 0) {
			if (currentLevel == 0) {
				stato.text = Language.Get ("LEVEL_START");
			} else {
				stato.text = Language.Get ("LEVEL_STAT_NEW");
			}
		} else if (level_completed < challenge_need_to_unlock (currentLevel)) {
			stato.text = string.Format (Language.Get ("LEVEL_STAT_PRE"), level_completed, challenge_need_to_unlock (currentLevel));
		} else if (level_completed == total) {
			stato.text = Language.Get ("LEVEL_COMPLETE");
		} else {
			stato.text = string.Format (Language.Get ("LEVEL_STAT_POST"),level_completed);
		}

		Setups.LastLevelIndex = save_level;
	}

	public void Next(){
		// There is no bounds check here; PanelUpdate hides the next and prev buttons at the ends
		// of the list.
		currentLevel++;
		PanelUpdate();
	}

	public void Prev(){
		currentLevel--;
		PanelUpdate();
	}

	public void StartLevel(){
		// The lock state is read back from the lock image that PanelUpdate last toggled.
		if (lockImage.activeSelf) {
			RealShop.targetItem = IAPManager.instance.LevelPack;  
			RealShop.notifyPurchaseAtGO = this.gameObject;
			RealShop.gameObject.SetActive (true);

		} else {
			Setups.LastLevelIndex = currentLevel;
			SceneManager .LoadScene ("Level");
		}
	}

	public void EndPurchase(){
		PanelUpdate ();
	}


}
