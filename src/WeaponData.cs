//System
using System.Xml;   //DOM
using System.Collections;

/// <summary>
/// Reads the weapon_data XML once, in the constructor, into a list of Weapons entries. Every getter
/// scans the list from the start for the first matching ID or name and returns a fallback on a
/// miss. SetDurability is the only method that changes an entry after loading.
/// </summary>
public class WeaponData : XmlDataLoad
{
	private int			m_nGold;
	ArrayList			m_lst = new ArrayList();
	int m_nID = 11000011;

	public WeaponData()
	{
		Start();
	}

	// Use this for initialization
	void Start ()
	{
		XmlTextReader reader = LoadXml("weapon_data");
		while(reader.Read())
		{
			if(reader.IsStartElement("weapon"))
			{
				Weapons weapons;
				weapons = new Weapons();

				// These defaults survive only for the child elements parsed below; the attributes
				// that follow are always assigned, and a missing attribute becomes 0 through
				// Convert.ToInt32 of null.
				weapons.strName		= string.Empty;
				weapons.nID			= 0;
				weapons.eType		= WEAPON_TYPE.e_NONE;
				weapons.bLimit		= false;
				weapons.strPicture 	= string.Empty;
				weapons.nLimit 		= 0;
				weapons.nDurability	= 0;
				weapons.nExp 		= 0;
				weapons.nPrice 		= 0;
				weapons.nMagazine	= 0;
				weapons.nBullet 	= 0;
				weapons.fRefire		= 1.0f;
				weapons.fReload 	= 1.0f;
				weapons.nDamage 	= 30;
				weapons.nDamageRange= 10;
				weapons.fCritical	= 5.0f;
				weapons.nAccurate 	= 70;

				weapons.nID = System.Convert.ToInt32(reader.GetAttribute("id"));
				weapons.strName = reader.GetAttribute("name");
				weapons.strPicture = reader.GetAttribute("pic");

				// Codes 1 to 7 map to pistol, shotgun, AK47, M4, UZI, rifle and sniper, so
				// type="4" gives e_M4. Any other value, including 0 from a missing attribute,
				// keeps e_NONE.
				int nType = System.Convert.ToInt32(reader.GetAttribute("type"));
				if(nType==1) weapons.eType = WEAPON_TYPE.e_PISTOL;
				else if(nType==2) weapons.eType = WEAPON_TYPE.e_SHOTGUN;
				else if(nType==3) weapons.eType = WEAPON_TYPE.e_AK47;
				else if(nType==4) weapons.eType = WEAPON_TYPE.e_M4;
				else if(nType==5) weapons.eType = WEAPON_TYPE.e_UZI;
				else if(nType==6) weapons.eType = WEAPON_TYPE.e_RIPLE;
				else if(nType==7) weapons.eType = WEAPON_TYPE.e_SNIPER;

				// Only 1 sets the flag. 0, a missing attribute or any other number leaves it
				// false.
				int nLimit = System.Convert.ToInt32(reader.GetAttribute("limit"));
				if(nLimit==0) weapons.bLimit = false;
				else if(nLimit==1) weapons.bLimit = true;

				weapons.nMagazine = System.Convert.ToInt32(reader.GetAttribute("magazine"));
				weapons.nBullet = System.Convert.ToInt32(reader.GetAttribute("bullet"));
				weapons.nDurability = System.Convert.ToInt32(reader.GetAttribute("durability"));
				weapons.nExp = System.Convert.ToInt32(reader.GetAttribute("exp"));
				weapons.nPrice = System.Convert.ToInt32(reader.GetAttribute("price"));

				// Child elements are read in a fixed order: reload, refire, damage, range,
				// critical, accurate. A name that does not match keeps its default, yet
				// ReadEndElement still requires the reader to be on an end tag, and it throws
				// otherwise. Reload, refire and critical are parsed as double and narrowed to
				// float.
				if(reader.Read())
				{
					if(reader.IsStartElement("reload"))
					{
						weapons.fReload = (float)System.Convert.ToDouble(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("refire"))
					{
						weapons.fRefire = (float)System.Convert.ToDouble(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("damage"))
					{
						weapons.nDamage = System.Convert.ToInt32(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("range"))
					{
						weapons.nDamageRange = System.Convert.ToInt32(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("critical"))
					{
						weapons.fCritical = (float)System.Convert.ToDouble(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				if(reader.Read())
				{
					if(reader.IsStartElement("accurate"))
					{
						weapons.nAccurate = System.Convert.ToInt32(reader.ReadString());
					}
					reader.ReadEndElement();
				}
				m_lst.Add(weapons);
			}
		}
	}

	public int GetItemCount()
	{
		return m_lst.Count;
	}
	/// <summary>
	/// Works by list position, which follows file order; an index out of range makes ArrayList
	/// throw.
	/// </summary>
	public int GetID(int nIndex)
	{
		return ((Weapons)m_lst[nIndex]).nID;
	}
	/// <summary>
	/// The name match is exact and case-sensitive. A miss returns 0, the same as a weapon whose ID
	/// is 0.
	/// </summary>
	public int GetID(string strName)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.strName == strName)
			{
				return weapons.nID;
			}
		}
		return 0;
	}
	public string GetPicture(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.strPicture;
			}
		}
		return null;
	}
	public Weapons GetWeapons(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons;
			}
		}
		// Returns default(Weapons) when no entry has the ID.
		return default(Weapons);
	}
	public string GetName(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.strName;
			}
		}
		return null;
	}
	/// <summary>
	/// A miss returns e_NONE; DropItemManager.AddWeapon maps this result to a bullet ID.
	/// </summary>
	public WEAPON_TYPE GetType(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.eType;
			}
		}
		return WEAPON_TYPE.e_NONE;
	}
	public bool GetLimit(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.bLimit;
			}
		}
		return false;
	}
	public int GetPrice(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.nPrice;
			}
		}
		return 0;
	}
	public int GetDurability(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.nDurability;
			}
		}
		return 0;
	}
	/// <summary>
	/// The changed entry is stored back into its list slot. Every entry with the ID is updated, not
	/// only the first, and nothing changes when none matches. The change stays in memory only; a
	/// new WeaponData reads the file again.
	/// </summary>
	public void  SetDurability(int nID, int nDurability)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				weapons.nDurability = nDurability;
				m_lst[i] = weapons;
			}
		}
	}
	public int GetExp(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.nExp;
			}
		}
		return 0;
	}
	public int GetLimitCount(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.nLimit;
			}
		}
		return 0;
	}
	public int GetMagazine(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.nMagazine;
			}
		}
		return 0;
	}
	public int GetBullet(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.nBullet;
			}
		}
		return 0;
	}
	/// <summary>
	/// The float getters return 0 on a miss, below the parse default of 1.0 for reload and refire.
	/// </summary>
	public float GetReload(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.fReload;
			}
		}
		return 0;
	}
	public float GetRefire(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.fRefire;
			}
		}
		return 0;
	}
	/// <summary>
	/// A miss returns 0, not the parse default of 30.
	/// </summary>
	public int GetDamage(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.nDamage;
			}
		}
		return 0;
	}
	public int GetDamageRange(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.nDamageRange;
			}
		}
		return 0;
	}
	/// <summary>
	/// A miss returns 0, not the parse default of 5.0.
	/// </summary>
	public float GetCritical(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.fCritical;
			}
		}
		return 0;
	}
	/// <summary>
	/// A miss returns 0, not the parse default of 70.
	/// </summary>
	public int GetAccurate(int nID)
	{
		for(int i=0; i<m_lst.Count; i++)
		{
			Weapons weapons = (Weapons)m_lst[i];
			if(weapons.nID == nID)
			{
				return weapons.nAccurate;
			}
		}
		return 0;
	}
}
