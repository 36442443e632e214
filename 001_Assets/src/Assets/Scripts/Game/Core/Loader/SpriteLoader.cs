/*
 * Loads sprites from Resources by sprite type plus an id or name, and caches each one by its full
 * path until clear unloads them. The folder array is indexed by the SpriteType value, so its order
 * must follow that enum. init reads a resource-kind name mapping from the folder at index 2, and
 * that mapping must be loaded before any resource-kind lookup.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class SpriteLoader
{
	private static SpriteLoader __instance;

	/// <summary>
	/// Each entry is a Resources folder prefix that ends in a slash, so a sprite name is appended
	/// directly; some types share a folder.
	/// </summary>
	private string[] _imageFolderForSpriteType = new string[39]
	{
		"Game/SpecialSkins/",
		"GUI/Windows/Store/Icons/",
		"GUI/Windows/Store/Icons/",
		"GUI/Windows/ResourcesPanel/iconsColor/",
		"GUI/Windows/ResourcesPanel/iconsBW/",
		"GUI/Windows/ResourcesPanel/iconsOutline/",
		"GUI/Windows/RaidDifficulty/",
		"GUI/Windows/Heroes/KindIcons/",
		"GUI/Windows/Heroes/KindIconsBW/",
		"GUI/Windows/Heroes/Items/",
		"GUI/Windows/Heroes/ItemsProfile/",
		"GUI/Windows/Heroes/Parts/",
		"GUI/Windows/Heroes/PartsProfile/",
		"GUI/Windows/Heroes/Icons/",
		"GUI/Windows/Heroes/Icons/",
		"GUI/Windows/Heroes/ItemIcons/",
		"GUI/Windows/Heroes/ItemIcons/",
		"GUI/Windows/Units/IconsSmall/",
		"GUI/Windows/Units/IconsBig/",
		"Game/HealthBar/",
		"GUI/Windows/City/",
		"Game/Battlefield/",
		"Game/Battlefield/Gates/",
		"Game/Field/",
		"Game/Ship/ArrowSprites/",
		"GUI/Windows/Fortress/",
		"GUI/Windows/Achieve/Icons/",
		"GUI/InfoPanels/Boosters/",
		"GUI/Windows/Units/Abilities/",
		"Game/ShipYard/Abilities/",
		"GUI/InfoPanels/UnitRangeIcons/",
		"GUI/Windows/Units/Race/",
		"GUI/InfoPanels/Flags/",
		"GUI/Windows/Social/Sprites/Gifts/Icons/",
		"GUI/Windows/Social/Sprites/Posters/",
		"GUI/Windows/Forge/IconTypes/",
		"GUI/Windows/Forge/RefinementLevel/",
		"GUI/Windows/Units/Bosses/",
		"GUI/Windows/Avatars/"
	};

	private Dictionary<string, string> _resourceKindMapping;

	private Dictionary<string, Sprite> _cache = new Dictionary<string, Sprite>();

	public static SpriteLoader instance => __instance;

	public static void init()
	{
		__instance = new SpriteLoader();
		__instance.initImp();
	}

	private void initImp()
	{
		string str = _imageFolderForSpriteType[2];
		string filePath = str + "resorceKindMapping";
		string json = ResourceLoader.loadText(filePath);
		_resourceKindMapping = JsonMapper.ToObject<Dictionary<string, string>>(json);
	}

	public void clear()
	{
		// Each cached sprite asset is unloaded through Resources before the cache is emptied.
		foreach (KeyValuePair<string, Sprite> item in _cache)
		{
			Sprite value = item.Value;
			if (value != null)
			{
				Resources.UnloadAsset(value);
			}
		}
		_cache.Clear();
	}

	public Sprite getSprite(SpriteType type, int spriteId)
	{
		string folder = _imageFolderForSpriteType[(int)type];
		string spriteName = spriteId.ToString();
		// Resource-kind ids take one of two routes. A valid resource id is replaced by its mapped
		// file name, and a unit id is sent to the small unit icons as the id times 100, e.g. 7
		// becomes sprite 700. Any other id is used as its own name.
		if (type == SpriteType.resourceKind)
		{
			if (ResourceChecker.isValidResource(spriteId))
			{
				spriteName = _resourceKindMapping[spriteName];
			}
			else if (ResourceChecker.isUnit(spriteId))
			{
				return getSprite(SpriteType.unitIconSmall, spriteId * 100);
			}
		}
		return getSprite(folder + spriteName);
	}

	public Sprite getSprite(SpriteType type, string spriteName)
	{
		return getSprite(_imageFolderForSpriteType[(int)type] + spriteName);
	}

	private Sprite getSprite(string path)
	{
		// A cached sprite that compares equal to null is loaded again. A failed load is logged and
		// not cached, so every call for that path tries again.
		if (_cache.TryGetValue(path, out var value) && value != null)
		{
			return value;
		}
		value = Resources.Load<Sprite>(path);
		if (value != null)
		{
			_cache[path] = value;
		}
		else
		{
			Debug.LogError("sprite not loaded at path: " + path);
		}
		return value;
	}

	public Sprite getFortressSpriteForGameType(BattlefieldType gameType)
	{
		string text = gameType.ToString();
		// Only Raid keeps its own name; every other game type uses the Pve fortress icon.
		if (gameType != BattlefieldType.Raid)
		{
			text = BattlefieldType.Pve.ToString();
		}
		return getSprite(SpriteType.fortressIcon, text);
	}
}
