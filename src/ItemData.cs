//System
using System.Xml;   //DOM
using System.Collections;

/// <summary>
/// Reads the item_data XML once, in the constructor, into a list of Items entries. Every getter
/// scans that list from the start and uses the first entry whose ID or name matches, returning a
/// fallback when nothing matches.
/// </summary>
public class ItemData : XmlDataLoad
{
	ArrayList			m_lst = new ArrayList();

	public ItemData()
	{
		Start();
	}

	// Use this for initialization
	void Start ()
	{
		XmlTextReader reader= LoadXml("item_data");
		while(reader.Read())
		{
			if(reader.IsStartElement("item"))
			{
				Items items;
				items 			= new Items();

				// These defaults are set before parsing, but the six attributes below are always
				// assigned. A missing attribute reaches Convert.ToInt32 as null and becomes 0, so
				// width 255 becomes 0 when the width attribute is absent.
				items.nID		= 0;
				items.strName	= string.Empty;
				items.strPicture = string.Empty;
				items.eType		= ITEM_TYPE.e_NONE;
				items.strComment = string.Empty;
				items.nLevel	= 0;
				items.nStack	= 99;
				items.nWidth	= 255;
				items.nHeight 	= 255;
				items.nGold		= 0;
				items.nCash		= 0;
				items.nGauge	= 0;

				items.nID = System.Convert.ToInt32(reader.GetAttribute("id"));
				items.strName = reader.GetAttribute("name");
				items.strPicture = reader.GetAttribute("pic");
				items.eType = (ITEM_TYPE)System.Convert.ToInt32(reader.GetAttribute("type"));
				items.nWidth = System.Convert.ToInt32(reader.GetAttribute("width"));
				items.nHeight = System.Convert.ToInt32(reader.GetAttribute("height"));

				// Child elements are read in a fixed order: comment, comment_kr, level, stack,
				// gold, cash, gauge. If a name does not match, the default is kept, but
				// ReadEndElement still requires the reader to be on an end tag, and it throws when
				// it is not.
				if(reader.Read())
				{
					if(reader.IsStartElement("comment"))
					{
						items.strComment = reader.ReadString();
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("comment_kr"))
					{
						// strComment_kr gets no value in the defaults block, so it keeps what new
						// Items() gave it when this element is absent.
						items.strComment_kr = reader.ReadString();
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("level"))
					{
						items.nLevel = System.Convert.ToInt32(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("stack"))
					{
						items.nStack = System.Convert.ToInt32(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("gold"))
					{
						items.nGold = System.Convert.ToInt32(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("cash"))
					{
						items.nCash = System.Convert.ToInt32(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("gauge"))
					{
						items.nGauge = System.Convert.ToInt32(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				m_lst.Add(items);
			}
		}
	}

	public int GetItemCount()
	{
		return m_lst.Count;
	}
	public Items GetItems(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items;
			}
		}
		// Returns default(Items) when no entry has the ID.
		return default(Items);
	}
	/// <summary>
	/// Works by list position, which follows the order of entries in the file; an index outside 0
	/// to count minus 1 makes ArrayList throw ArgumentOutOfRangeException.
	/// </summary>
	public int GetID(int nIndex)
	{
		return ((Items)m_lst[nIndex]).nID;
	}
	/// <summary>
	/// The name comparison is exact and case-sensitive. A miss returns 0, which cannot be told
	/// apart from an item whose ID is 0.
	/// </summary>
	public int GetID(string strName)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.strName == strName)
			{
				return items.nID;
			}
		}
		return 0;
	}
	/// <summary>
	/// The string getters return null on a miss; concatenating that null into a message, as
	/// DropItemManager does, adds nothing.
	/// </summary>
	public string GetName(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.strName;
			}
		}
		return null;
	}
	public string GetPicture(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.strPicture;
			}
		}
		return null;
	}
	/// <summary>
	/// A miss returns e_NONE, the same value an entry keeps before its type attribute is parsed.
	/// </summary>
	public ITEM_TYPE GetType(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.eType;
			}
		}
		return ITEM_TYPE.e_NONE;
	}
	public string GetComment(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.strComment;
			}
		}
		return null;
	}
	public string GetComment_kr(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.strComment_kr;
			}
		}
		return null;
	}
	public int GetWidth(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.nWidth;
			}
		}
		return 0;
	}
	public int GetHeight(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.nHeight;
			}
		}
		return 0;
	}
	public int GetLevel(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.nLevel;
			}
		}
		return 0;
	}
	/// <summary>
	/// A miss returns 0 here, not the parse default of 99.
	/// </summary>
	public int GetStack(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.nStack;
			}
		}
		return 0;
	}
	public int GetGold(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.nGold;
			}
		}
		return 0;
	}
	public int GetCash(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.nCash;
			}
		}
		return 0;
	}
	public int GetGauge(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Items items = (Items)m_lst[i];
			if(items.nID == nID)
			{
				return items.nGauge;
			}
		}
		return 0;
	}
}
