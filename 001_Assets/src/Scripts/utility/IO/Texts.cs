namespace GameAssets
{
	using System.Xml.Serialization;

	/// <summary>
	/// Доступ к текстовым файлам.
	/// </summary>
	public class Texts
	{
		/// <summary>
		/// Список текстовых файлов.
		/// </summary>
		[XmlElement]
		public Text[] Text;
	}
}
