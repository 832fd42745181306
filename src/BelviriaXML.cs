using System.Xml;
using UnityEngine;

/// <summary>
/// An XML document read from a text asset.
/// </summary>
public class BelviriaXML {
	XmlDocument document = new XmlDocument();

	public BelviriaXML(TextAsset data) {
		document.LoadXml(data.text);
	}

	public int GetElementLength(string tagName) {
		return document.GetElementsByTagName(tagName).Count;
	}

	public XmlNodeList GetElementsByTagName(string tagName) {
		return document.GetElementsByTagName(tagName);
	}
}
