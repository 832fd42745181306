using System.Xml;

/// <summary>
/// One node of a BelviriaXML document.
/// </summary>
public class BelviriaXMLNode {
	XmlNode node;

	public BelviriaXMLNode(XmlNode node) {
		this.node = node;
	}

	public string Name {
		get { return node.Name; }
	}

	public int GetChildNodesLength() {
		return node.ChildNodes.Count;
	}

	public XmlNodeList ChildNodes() {
		return node.ChildNodes;
	}

	/// <summary>
	/// Null when the node has no attribute of that name, or no attributes at all (text, comments).
	/// </summary>
	public string GetAttributes(string attributeName) {
		XmlAttribute attribute = node.Attributes?[attributeName];
		return attribute?.Value;
	}

	/// <summary>
	/// Counts the child elements named elementName.
	/// </summary>
	public int GetNodesLength(string elementName) {
		return node.SelectNodes(elementName).Count;
	}

	public XmlNodeList SelectNodes(string elementName) {
		return node.SelectNodes(elementName);
	}
}
