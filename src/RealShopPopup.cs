using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Real-money purchase popup. The opener sets targetItem and who is told of a purchase, then shows
/// it; a purchase made calls notifyPurchaseAt.EndPurchase, or sends EndPurchase to
/// notifyPurchaseAtGO, and closes; a refused one shows a message and stays open.
/// </summary>
public class RealShopPopup : MonoBehaviour {

	public Text title;
	public Text price;
	public Text message;

	[HideInInspector]
	public StoreItem targetItem;
	[HideInInspector]
	public ShopMenu notifyPurchaseAt;
	[HideInInspector]
	public GameObject notifyPurchaseAtGO;

	void OnEnable()
	{
		title.text = targetItem.name;
		price.text = targetItem.price;
		message.text = string.Empty;
	}

	public void Buy()
	{
		if (IAPManager.instance.Purchase(targetItem))
		{
			if (notifyPurchaseAt != null)
			{
				notifyPurchaseAt.EndPurchase();
			}
			else if (notifyPurchaseAtGO != null)
			{
				notifyPurchaseAtGO.SendMessage("EndPurchase");
			}
			Close();
		}
		else
		{
			message.text = Language.Get("PURCHASE_FAILED");
		}
	}

	/// <summary>
	/// Hides the popup and forgets who was to be told, so the next opener starts clean.
	/// </summary>
	public void Close()
	{
		notifyPurchaseAt = null;
		notifyPurchaseAtGO = null;
		gameObject.SetActive(false);
	}
}
