/*
 * Parses the player_data resource once at construction into a list of character stat records, one
 * per player element. It takes id, name and picture from the attributes, and comment, Korean
 * comment, HP, endurance and speed from child elements. The accessors then scan that list by
 * position, by exact name or by id, and the first match wins.
 */
using UnityEngine;
using System;
using System.Collections; 
using System.Xml;
using System.Xml.Serialization;
 
public class PlayerData : XmlDataLoad
{
	private ArrayList m_lst = new ArrayList();

	public PlayerData()
	{
		Start ();
	}

	// Use this for initialization
	void Start () {
		XmlTextReader xr_player = LoadXml ("player_data");

		while (xr_player.Read()) 
		{
			if (xr_player.IsStartElement("player"))
			{
				PlayerStats stats;
				stats = new PlayerStats();
				// A missing id attribute converts to 0, so such a record is the one an id-0 lookup
				// finds.
				stats.nID = Convert.ToInt32 (xr_player.GetAttribute("id"));
				stats.strName = xr_player.GetAttribute("name");
				stats.strPicture = xr_player.GetAttribute("pic");

				// The five children must appear in this order, since each step reads exactly one
				// element and moves past it.
				if (xr_player.Read())
				{
					if (xr_player.IsStartElement("comment"))
					{
						stats.strComment = xr_player.ReadString ();
					}
					xr_player.ReadEndElement();
				}

				if (xr_player.Read())
				{
					if (xr_player.IsStartElement("comment_kr"))
					{
						stats.strComment_kr = xr_player.ReadString ();
					}
					xr_player.ReadEndElement();
				}
				
				if (xr_player.Read())
				{
					if (xr_player.IsStartElement("hp"))
					{
						// The HP text must be a whole number, because it is parsed with
						// Convert.ToInt32.
						stats.nHP = Convert.ToInt32(xr_player.ReadString());
					}
					xr_player.ReadEndElement();
				}
				
				if (xr_player.Read())
				{
					if (xr_player.IsStartElement("endurance"))
					{
						stats.fEndurance = (float)Convert.ToDouble(xr_player.ReadString());
					}
					xr_player.ReadEndElement();
				}
				
				if (xr_player.Read())
				{
					if (xr_player.IsStartElement("speed"))
					{
						stats.fSpeed = (float)Convert.ToDouble(xr_player.ReadString());
					}
					xr_player.ReadEndElement();
				}

				m_lst.Add(stats);
			}
		}
	}

	/// <summary>
	/// The index is the record's position in file order and must be below the number of records
	/// loaded, or ArrayList throws.
	/// </summary>
	public int GetID(int nIndex)
	{
		return(((PlayerStats)m_lst[nIndex]).nID);
	}

	/// <summary>
	/// Exact, case-sensitive match on the name attribute; 0 is returned when no record matches.
	/// </summary>
	public int GetID(string strName)
	{
		for (int i = 0 ; i < m_lst.Count ; ++i)
		{
			PlayerStats stats = (PlayerStats)m_lst[i];
			if( stats.strName == strName )
				return stats.nID;
		}

		return(0);
	}

	public string GetName(int nID)
	{
		for (int i = 0 ; i < m_lst.Count ; ++i)
		{
			PlayerStats stats = (PlayerStats)m_lst[i];
			if( stats.nID == nID )
				return stats.strName;
		}

		return(null);
	}

	public string GetPicture(int nID)
	{
		for (int i = 0 ; i < m_lst.Count ; ++i)
		{
			PlayerStats stats = (PlayerStats)m_lst[i];
			if( stats.nID == nID )
				return stats.strPicture;
		}

		return(null);
	}

	public string GetComment(int nID)
	{
		for (int i = 0 ; i < m_lst.Count ; ++i)
		{
			PlayerStats stats = (PlayerStats)m_lst[i];
			if( stats.nID == nID )
				return stats.strComment;
		}
		
		return(null);
	}


	public string GetComment_kr(int nID)
	{
		for (int i = 0 ; i < m_lst.Count ; ++i)
		{
			PlayerStats stats = (PlayerStats)m_lst[i];
			if( stats.nID == nID )
				return stats.strComment_kr;
		}
		
		return(null);
	}



	/// <summary>
	/// Returns zero for an unknown id, which looks the same as a stored zero.
	/// </summary>
	public int GetHP(int nID)
	{
		for (int i = 0 ; i < m_lst.Count ; ++i)
		{
			PlayerStats stats = (PlayerStats)m_lst[i];
			if( stats.nID == nID )
				return stats.nHP;
		}
		
		return(0);
	}

	public float GetEndurance(int nID)
	{
		for (int i = 0 ; i < m_lst.Count ; ++i)
		{
			PlayerStats stats = (PlayerStats)m_lst[i];
			if( stats.nID == nID )
				return stats.fEndurance;
		}
		
		return(0f);
	}
	
	public float GetSpeed(int nID)
	{
		for (int i = 0 ; i < m_lst.Count ; ++i)
		{
			PlayerStats stats = (PlayerStats)m_lst[i];
			if( stats.nID == nID )
				return stats.fSpeed;
		}
		
		return(0f);
	}
	
}
