/// <summary>
/// One real-money item: the product id the billing service sells it under, and the name and price
/// the purchase popup shows.
/// </summary>
public class StoreItem
{
	public string productId;
	public string name;
	public string price;

	public StoreItem(string productId, string name, string price)
	{
		this.productId = productId;
		this.name = name;
		this.price = price;
	}

	/// <summary>
	/// Asked of the billing service each time, so it is true only once the service reports the item
	/// owned.
	/// </summary>
	public bool Purchased
	{
		get
		{
			return Billing.IsPurchased(productId);
		}
	}
}
