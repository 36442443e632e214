/*
 * Builds the three shared loaders used by GameDataFilesUpdater, each paired with a validator that
 * returns an empty string when the text parses and an error message otherwise. The parsed object
 * is thrown away; only whether deserialization succeeds matters.
 */
using GameAssets;
using LitJson;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using taltalia.cms.server;

public static class ResourceLoaders
{
	public static CachableResourceLoader infoLoder;

	public static CachableResourceLoader serverLoder;

	public static CachableResourceLoader stringsLoder;

	static ResourceLoaders()
	{
		infoLoder = new CachableResourceLoader("static.json", "config/static", validateInfoData);
		serverLoder = new CachableResourceLoader("server.json", "config/server", validateServerData);
		stringsLoder = new CachableResourceLoader("locale.xml", "config/locale", validateStringData);
	}

	/// <summary>
	/// Null or empty text fails before any parsing; any exception from LitJson becomes "wrong json:
	/// " plus its message.
	/// </summary>
	private static string validateInfoData(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return "empty json";
		}
		try
		{
			JsonMapper.ToObject<StaticInfoTemplate>(text);
		}
		catch (Exception ex)
		{
			return "wrong json: " + ex.Message;
		}
		return string.Empty;
	}

	private static string validateServerData(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return "empty json";
		}
		try
		{
			CMSServerData cMSServerData = JsonMapper.ToObject<CMSServerData>(text);
		}
		catch (Exception ex)
		{
			return "wrong json: " + ex.Message;
		}
		return string.Empty;
	}

	private static string validateStringData(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return "empty xml";
		}
		try
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(Texts));
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTDs are refused and no external resources are resolved, so the XML is read from the
			// given text alone.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using (StringReader reader = new StringReader(text))
			using (XmlReader xmlReader = XmlReader.Create(reader, settings))
			{
				Texts texts = (Texts)xmlSerializer.Deserialize(xmlReader);
			}
		}
		catch (Exception ex)
		{
			return "wrong xml: " + ex.Message;
		}
		return string.Empty;
	}
}
