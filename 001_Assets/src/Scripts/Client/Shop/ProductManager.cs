/*
 * Holds every purchasable product by id. Init builds the singleton, loads the static product list
 * from JSON and then adds the generated products. instance is null until Init runs, and calling
 * Init again replaces it with a fresh registry.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ProductManager
{
	static ProductManager __instance = null;

	Dictionary<string, SimpleProduct> _products = null;
	/// <summary>
	/// Returned by GetProduct for unknown ids, so callers still get a non-null product, priced at 1
	/// Gold.
	/// </summary>
	SimpleProduct _stubProduct = new SimpleProduct
	{
		id = "stubProduct",
		price = new ResourceCount(ResourceKind.Gold, 1)
	};

	ProductManager()
	{
		
	}

	public static ProductManager instance
	{
		get
		{
			return __instance;
		}
	}

	public static void Init()
	{
		__instance = new ProductManager();
		__instance.InitImp();
	}

	void InitImp()
	{
		string json = ResourceLoader.loadText("config/staticProducts");
		SimpleProduct[] ary = JsonMapper.ToObject<SimpleProduct[]>(json);
		_products = new Dictionary<string, SimpleProduct>(ary.Length);

		for (int i = 0; i < ary.Length; ++i)
		{
			SimpleProduct sp = ary[i];
			// Dictionary.Add throws on a repeated id, so ids in the JSON must be unique and must
			// not clash with generated ones.
			_products.Add(sp.id, sp);
		}
		CmsProductGenerator.GenerateProducts(this);
	}

	public SimpleProduct GetProduct(string id)
	{
		SimpleProduct toReturn;
		if (_products.TryGetValue(id, out toReturn))
		{
			return toReturn;
		}

		// Unknown ids are logged and answered with the shared stub, so ContainsProduct is the way
		// to tell them apart.
		Debug.LogError("product not found for id = " + id);
		return _stubProduct;
	}

	public void AddProduct(SimpleProduct product)
	{
		_products.Add(product.id, product);
	}

	public SimpleProduct AddProduct(string productId, ResourceCount price, string comment)
	{
		SimpleProduct product = new SimpleProduct
		{
			id = productId,
			price = price,
			payload = default(ProductPayload),
			comment = comment
		};

		_products.Add(product.id, product);
		return product;
	}

	public SimpleProduct AddProduct(string productId, ResourceCount price, ProductPayload payload, string comment)
	{
		SimpleProduct product = new SimpleProduct
		{
			id = productId,
			price = price,
			payload = payload,
			comment = comment
		};

		_products.Add(product.id, product);
		return product;
	}

	public bool ContainsProduct(string productId)
	{
		return _products.ContainsKey(productId);
	}
}
