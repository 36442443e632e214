/*
 * Holds the cached images listed in image.xml in the cached assets folder and tells whether a
 * given image is current. Loading keeps only images whose init succeeds. A missing file yields an
 * empty list, so Image is not null after load.
 */
namespace GameAssets
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Xml.Serialization;
	using UnityEngine;

	/// <summary>
	/// Доступ к изображениям.
	/// </summary>
	public class Images
	{
		/// <summary>
		/// Список изображений.
		/// </summary>
		[XmlElement]
		public Image[] Image;

		public bool isActual(Image img)
		{
			// Matches by relativePath, so both sides must be initialized; versions must be equal
			// strings, and an absent entry counts as not current.
			Image foundImage = Array.Find(Image, x => x.relativePath == img.relativePath);
			if (foundImage != null)
			{
				return foundImage.version == img.version;
			}
			return false;
		}

		/// <summary>
		/// Загружает xml с диска.
		/// </summary>
		/// <returns>Файл xml с информацией о наличии изображений.</returns>
		public static Images load()
		{
			string path = Utils.GetCachedAssetsPath(Path.GetFileName("image.xml"));

			if (FileIO.isFileExists(path))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(Images));
				using (Stream imageStream = FileIO.openRead(path))
				using (StreamReader streamReader = new StreamReader(imageStream))
				{
					Images images = (Images)serializer.Deserialize(streamReader);
					images.init();
					return images;
				}
			}

			return new Images { Image = new Image[0] };
		}

		public void dump(string title)
		{
			StringBuilder sb = new StringBuilder(256);
			sb.Append("images: ").Append(title).AppendLine();
			for (int i = 0; i < Image.Length; i++)
			{
				sb.Append(Image[i]).AppendLine();
			}

			Debug.Log(sb.ToString());
		}

		private void init()
		{
			// Rebuilds the array without images whose type or resolution check failed.
			List<Image> imageList = new List<Image>(Image.Length);
			foreach (var image in Image)
			{
				if (image.init())
				{
					imageList.Add(image);
				}
			}
			Image = imageList.ToArray();
		}
	}
}
