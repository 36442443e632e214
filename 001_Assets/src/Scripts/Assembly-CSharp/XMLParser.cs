using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class XMLParser
{
	public XMLNode Parse(string xml)
	{
		return new XMLNode(new XElement("document", XDocument.Parse(xml).Root));
	}
}

// A node read by paths such as "timestamp>0>@time": child elements by name, one of them by index, an attribute by '@'.
public class XMLNode
{
	private readonly XElement _element;

	public XMLNode(XElement element)
	{
		_element = element;
	}

	public string GetValue(string path)
	{
		XElement current = _element;
		List<XElement> found = null;
		foreach (string part in path.Split('>'))
		{
			int index;
			if (part.StartsWith("@"))
			{
				XAttribute attribute = current.Attribute(part.Substring(1));
				return attribute == null ? null : attribute.Value;
			}
			if (found != null && int.TryParse(part, out index))
			{
				if (index >= found.Count) return null;
				current = found[index];
				found = null;
			}
			else
			{
				found = current.Elements(part).ToList();
			}
		}
		return found == null ? current.Value : found.Count > 0 ? found[0].Value : null;
	}
}
