/*
 * Defines a product as a price plus payload, and performs purchases against SimpleInventory:
 * canBuy compares the held amount of the price's resource with the price, and buy subtracts it and
 * reports the result.
 */
using System;
using UnityEngine;

public class SimpleProduct
{
	public string id;
	public ResourceCount price;
	public ProductPayload payload;
	public string comment;
}

public static class SimpleShop
{
	public static Action<SimpleProduct> OnTransactionSuccess;
	public static Action<SimpleProduct, string> OnTransactionError;

	public static bool canBuy(string productId)
	{
		SimpleProduct product = ProductManager.instance.GetProduct(productId);
		return canBuy(product);
	}

	public static bool canBuy(SimpleProduct product)
	{
		// Affordability uses ResourceCount's >= operator on the held count and the price of the
		// same kind.
		return SimpleInventory.getCountOfResource(product.price.kind) >= product.price;
	}

	public static void buy(SimpleProduct product, Action success, Action<string> fail)
	{
		if (canBuy(product))
		{
			// Resources are subtracted before the callbacks run, so an exception in a callback is
			// logged while the payment stays made.
			SimpleInventory.substractResource(product.price);
			CallSuccess(success, product);
		} else 
		{
			callFail(fail, product, "not enough resources");
		}
	}

	private static void CallSuccess(Action success, SimpleProduct product)
	{
		// The local callback runs first and the global event second, inside one try block, so if
		// the local callback throws, OnTransactionSuccess is not raised.
		try
		{
			if (success != null)
			{
				success();
			}
			if (OnTransactionSuccess != null)
			{
				OnTransactionSuccess(product);
			}
		} catch (Exception e) 
		{ 
			Debug.LogException(e); 
		}
	}

	private static void callFail(Action<string> fail, SimpleProduct product, string errorMessage)
	{
		try 
		{ 
			if (fail != null) 
			{
				fail(errorMessage);
			}
			if (OnTransactionError != null)
			{
				OnTransactionError(product, errorMessage);
			}
		} catch (Exception e) 
		{ 
			Debug.LogException(e); 
		}
	}
}
