// Stands in for the in-app billing service: nothing is paid here, so every item is unowned unless a
// test grants it.
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
	static readonly HashSet<string> granted = new HashSet<string>();

	// Answers whether the item is owned after the purchase.
	public static bool Purchase(string productId)
	{
		bool owned = IsPurchased(productId);
		Debug.Log("Billing.Purchase " + productId + ": " + (owned ? "owned" : "not paid"));
		return owned;
	}

	public static bool IsPurchased(string productId)
	{
		return granted.Contains(productId);
	}

	// Tests only.
	public static void Grant(string productId)
	{
		Debug.Log("Billing.Grant " + productId);
		granted.Add(productId);
	}

	// Tests only: forgets the grants.
	public static void Clear()
	{
		granted.Clear();
	}
}
