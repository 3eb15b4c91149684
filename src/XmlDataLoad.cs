/*
 * Loads a bundled text resource by path and wraps it in an XML reader that resolves no external
 * entities.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class XmlDataLoad {
	public XmlTextReader LoadXml(string strXml)
	{
		TextAsset txtXmlData = (TextAsset)Resources.Load( strXml, typeof(TextAsset) );
		XmlTextReader reader = new XmlTextReader( new StringReader( txtXmlData.text ) );
		reader.XmlResolver = null;

		return reader;
	}
}
