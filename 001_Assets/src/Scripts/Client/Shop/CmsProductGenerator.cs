/*
 * Registers shop products derived from game config in Info with a ProductManager: dock slots, sea
 * boosts, store items, building rebuilds, and fixed-price raid refresh, sea tickets and chest.
 * GenerateProducts runs every group in a fixed order. Because AddProduct rejects a repeated id, an
 * id that clashes with another group or with the statically loaded products throws and stops the
 * remaining groups. The last argument is a comment string stored on the product.
 */
using UnityEngine;

public static class CmsProductGenerator
{
	public static void GenerateProducts(ProductManager manager)
	{
		GenerateProductsForDoc(manager);
		GenerateProductsForSeaBoosts(manager);
		GenerateProductsForStoreItems(manager);
		GenerateProductsForBuildings (manager);
		GenerateProductsForRefreshRaids(manager);
		GenerateProductsForBuySeaTickets(manager);
		GenerateProductsForBuyChest(manager);
	}

	private static void GenerateProductsForDoc(ProductManager manager)
	{
		manager.AddProduct("dockSlot1Price", Info.dockSlot1Price, "CmsProductGenerator.generateProductsForDoc");
		manager.AddProduct("dockSlot2Price", Info.dockSlot2Price, "CmsProductGenerator.generateProductsForDoc");
	}

	private static void GenerateProductsForSeaBoosts(ProductManager manager)
	{
		// Each boost id takes the price of the SeaBoost entry with the same name, looked up by its
		// numeric value.
		manager.AddProduct("buyBoost_Freezing", Info.GetSeaBoostInfoById((int) SeaBoost.Freezing).price, "CmsProductGenerator.generateProductsForSeaBoosts");
		manager.AddProduct("buyBoost_DragonHead", Info.GetSeaBoostInfoById((int) SeaBoost.DragonHead).price, "CmsProductGenerator.generateProductsForSeaBoosts");
		manager.AddProduct("buyBoost_Invulnerability", Info.GetSeaBoostInfoById((int) SeaBoost.Invulnerability).price, "CmsProductGenerator.generateProductsForSeaBoosts");
	}

	private static void GenerateProductsForBuildings(ProductManager manager)
	{
		foreach (BuildingInfo building in Info.buildings)
		{
			// One product per building, for example id "buyBuilding_7" for building id 7, priced
			// at its rebuild price.
			manager.AddProduct("buyBuilding_" + building.id, building.rebuildPrice, string.Empty);
		}
	}

	private static void GenerateProductsForStoreItems(ProductManager manager)
	{
		
		for (int i = 0; i < Info.store.Length; ++i)
		{
			StoreInfo info = Info.store[i];
			// Store items carry a payload whose resources are the item's bounty, while the other
			// groups get an empty payload.
			ProductPayload payload = default(ProductPayload);
			payload.resources = info.bounty;
			manager.AddProduct(info.productId, info.price, payload, "CmsProductGenerator.generateProductsForStoreItems");
		}
	}

	private static void GenerateProductsForRefreshRaids(ProductManager manager)
	{
		// Config prices are cast to int; refreshRaids costs Gold, while sea tickets and the chest
		// cost Teeth, the chest at a fixed 900.
		manager.AddProduct("refreshRaids", new ResourceCount(ResourceKind.Gold, (int)Info.raidRefreshPrice), string.Empty);
	}

	private static void GenerateProductsForBuySeaTickets(ProductManager manager)
	{
		manager.AddProduct("buySeaTickets", new ResourceCount(ResourceKind.Teeth, (int)Info.getSeaTicketsPrice), string.Empty);
	}

	private static void GenerateProductsForBuyChest(ProductManager manager)
	{
		manager.AddProduct("buyChest", new ResourceCount(ResourceKind.Teeth, 900), string.Empty);
	}
}
