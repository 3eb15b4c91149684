/*
 * Reads every text element from the text_data resource into a list at construction, and then looks
 * entries up by id.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
 
public class TextData : XmlDataLoad
{
	private ArrayList m_lst = new ArrayList();

	public TextData()
	{
		Start ();
	}

	// Use this for initialization
	void Start () {
		XmlTextReader xr_text = LoadXml ("text_data");

		while (xr_text.Read()) 
		{
			if (xr_text.IsStartElement("text"))
			{
				TextLayers text;
				text = new TextLayers();
				// Convert.ToInt32 turns a missing id attribute into 0.
				text.nID = Convert.ToInt32 (xr_text.GetAttribute("id"));

				// Child elements are read one after another in a fixed order, comment before
				// comment_kr.
				if (xr_text.Read())
				{
					if (xr_text.IsStartElement("comment"))
					{
						text.strComment = xr_text.ReadString ();
					}
					xr_text.ReadEndElement();
				}

				if (xr_text.Read())
				{
					if (xr_text.IsStartElement("comment_kr"))
					{
						text.strComment_kr = xr_text.ReadString ();
					}
					xr_text.ReadEndElement();
				}

				m_lst.Add(text);
			}
		}
	}
	
	/// <summary>
	/// Linear search in which the first entry with a matching id wins; null means no entry has that
	/// id.
	/// </summary>
	public string GetComment(int nID)
	{
		for (int i = 0 ; i < m_lst.Count ; ++i)
		{
			TextLayers text = (TextLayers)m_lst[i];
			if( text.nID == nID ) {
				return text.strComment;
			}
		}

		return(null);
	}


	public string GetComment_kr(int nID)
	{
		for (int i = 0 ; i < m_lst.Count ; ++i)
		{
			TextLayers text = (TextLayers)m_lst[i];
			if( text.nID == nID ) {
				return text.strComment_kr;
			}
		}
		
		return(null);
	}
}
