// Stands in for XmlTool, a small XML helper: XmlParser.Parse gives the root element as an XmlNode,
// whose GetChildList holds its child elements in document order and GetAttribute the text of an
// attribute (empty when it is absent). Built on System.Xml.
using System.Collections.Generic;
using System.Xml;

namespace XmlTool
{
	public class XmlParser
	{
		public XmlNode Parse(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			return new XmlNode(document.DocumentElement);
		}
	}

	public class XmlNode
	{
		private XmlElement element;

		internal XmlNode(XmlElement element)
		{
			this.element = element;
		}

		public List<XmlNode> GetChildList()
		{
			List<XmlNode> children = new List<XmlNode>();
			foreach (System.Xml.XmlNode child in element.ChildNodes)
			{
				if (child is XmlElement)
					children.Add(new XmlNode((XmlElement)child));
			}
			return children;
		}

		public string GetAttribute(string name)
		{
			return element.GetAttribute(name);
		}
	}
}
