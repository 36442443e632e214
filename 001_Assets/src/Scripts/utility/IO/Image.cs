/*
 * Describes one cached image read from XML, and in init derives its type from the Id prefix, then
 * its local and server paths. The type indexes a folder table built once with the device
 * resolution. Room and scene entries must carry that resolution in their Id or they are rejected.
 * Call init before using type, relativePath or downloadRelativePath.
 */
namespace GameAssets
{
	using System;
	using System.Xml.Serialization;
	using System.IO;
	using UnityEngine;

	/// <summary>
	/// Элемент для десериализации из xml-файла данных о кешированном изображении.
	/// </summary>
	[Serializable]
	public class Image
	{
		/// <summary>
		/// Идентификатор объектов.
		/// </summary>
		[XmlAttribute]
		public string Id;
		
		/// <summary>
		/// Имя файла.
		/// </summary>
		[XmlAttribute]
		public string name;

		/// <summary>
		/// Версия файла.
		/// </summary>
		[XmlAttribute]
		public string version;

		/// <summary>
		/// Относинтельный путь, по которому локально расположен этот ресурс.
		/// </summary>
		public string relativePath;

		/// <summary>
		/// Относинтельный путь, по которому этот ресурс лежит на сервере.
		/// </summary>
		public string downloadRelativePath;
		
		/// <summary>
		/// Тип элемента.
		/// </summary>
		public ImageType type;
		
		/// <summary>
		/// Resolution tag such as 1024x768, matched inside room and scene Ids.
		/// </summary>
		private static string _resolution;
		/// <summary>
		/// Folder for each ImageType, indexed by the enum's integer value; the last slot serves
		/// ImageType.count after a failed detectType.
		/// </summary>
		private static string[] _imageFolders;

		static Image()
		{
			_resolution = string.Format("{0}x{1}", Device.resourcesResolution().x, Device.resourcesResolution().y);

			_imageFolders = new string[]
			{
				"images/achieve",
				"images/items",
				"images/monsters",
				"images/events",
				"images/sets",
				"images/bank",
				"images/scene/preview",
				"images/room/preview",
				"images/room",
				"images/scene",
				"images/scene/preview",
				"wrongPath"
			};

			// Needs one folder per type plus the fallback slot, or init picks the wrong folder or
			// indexes out of range.
			if (_imageFolders.Length != (int)ImageType.count + 1)
			{
				Debug.LogError("wrong image folder count");
			}
		}

		public bool init()
		{
			detectType();
			var folder = _imageFolders[(int)type];

			// это путь, по которому будет лежать ресурс
			relativePath = Path.Combine(folder, name);

			switch (type)
			{
				case ImageType.achievementImage:
				case ImageType.inventoryImage:
				case ImageType.enemyImage:
				case ImageType.eventImage:
				case ImageType.shopGroupImage:
				case ImageType.bankImage:
				case ImageType.scenePreview:
				case ImageType.roomPreview:
				{
					if (Device.isHiRes())
					{
						downloadRelativePath = Path.Combine(folder, name);
					}
					else
					{
						// Devices that are not hi-res fetch a scaled copy, so name a.png in
						// images/items downloads from images/items/scale/scale_a.png.
						downloadRelativePath = Path.Combine(folder, "scale/scale_" + name);
					}
					return true;
				}
				case ImageType.room:
				case ImageType.scene:
				{
					if (!Id.Contains(_resolution))
					{
						return false;
					}
					string prefix = type.ToString();
					// For Id room._1024x768hall it skips 4 + 2 + 8 characters, so Id becomes
					// roomhall.
					Id = prefix + Id.Substring(prefix.Length + 2 + _resolution.Length); // to remove "._WIDTHxHEIGHT"
					downloadRelativePath = Path.Combine(Path.Combine(folder, _resolution), name);
					return true;
				}
				default:
				{
					Debug.LogError("wrong image type: " + type);
					break;
				}
			}

			Debug.LogError("image not initialized: " + Id);
			return false;
		}

		private void detectType()
		{
			// The earliest declared type whose name starts Id wins; with no match type becomes
			// count, which falls to the default case in init.
			for (var i = ImageType.achievementImage; i < ImageType.count; ++i)
			{
				if (Id.StartsWith(i.ToString()))
				{
					type = i;
					return;
				}
			}
			type = ImageType.count;
			Debug.LogError("image type not found: Id=" + Id);
		}

		public override string ToString()
		{
			return string.Format("[Image id={0}, name={1}, version={2}, relativePath={3}, downloadRelativePath={4}]", Id, name, version, relativePath, downloadRelativePath);
		}
	}
}
