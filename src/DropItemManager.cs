/*
 * Controls a pickup object placed in the world. Each frame it spins the object and adds to its
 * age, and after ten seconds it plays a sound, spawns a ground-hit effect and destroys itself.
 * SetDropItem must be called after spawning to choose what the pickup grants. When a Player-tagged
 * object touches it, by collision or trigger, the ID selects gold, free cash, a weapon or an
 * ordinary item. The reward is written through DataManager, and the message built by the Add
 * methods is passed to the GameControl on the main camera before the object is destroyed.
 */
using UnityEngine;

public class DropItemManager : MonoBehaviour 
{
	int m_nItemID = 0;
	float m_fLifeTime = 0;
	string m_strMessage = string.Empty;

	public DropItemManager()
	{
	}

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		UpdateAction();
		UpdateLifeTime();
	}

	void UpdateLifeTime()
	{
		m_fLifeTime += Time.deltaTime;
		// Age is summed from frame deltas, so despawn happens after ten seconds of scaled game
		// time whatever the frame rate; at 60 fps that is about 600 frames.
		if(m_fLifeTime > 10.0f)
		{
			SoundManager.Instance.PlayAudioItemDestroy();
			GameObject effect = (GameObject)Instantiate(Resources.Load("Effect/CFXM_GroundHit"));
			effect.transform.position = this.transform.position;

			Destroy(this.gameObject);
		}
	}

	void UpdateAction()
	{
		// Turns 100 degrees per second around the Y axis, so one full turn takes 3.6 seconds.
		this.transform.Rotate(0, Time.deltaTime*100.0f, 0);
	}

	public void SetDropItem(int nItemID)
	{
		m_nItemID = nItemID;
	}

	void AddGold()
	{
		// The integer overload of Random.Range excludes its upper bound, so this grants 10 to 29
		// gold. The Korean message puts the amount first and then texts 1402 and 1401; other
		// languages put text 1401 first, then the amount, then text 1402.
		int nGold = Random.Range(10, 30);
		DataManager.Instance.m_nGold += nGold;
		if(DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
			m_strMessage = nGold + DataManager.Instance.GetTextData().GetComment_kr(1402) + DataManager.Instance.GetTextData().GetComment_kr(1401);
		else if(DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
			m_strMessage = DataManager.Instance.GetTextData().GetComment(1401) + nGold + DataManager.Instance.GetTextData().GetComment(1402);
	}

	void AddCash()
	{
		// The upper bound is excluded, so 2 to 4 cash is granted.
		int nCash = Random.Range(2, 5);
		DataManager.Instance.m_nFreeCash += nCash;
		if(DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
			m_strMessage = nCash + DataManager.Instance.GetTextData().GetComment_kr(1403) + DataManager.Instance.GetTextData().GetComment_kr(1401); 
		else if(DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
			m_strMessage = DataManager.Instance.GetTextData().GetComment(1401) + nCash + DataManager.Instance.GetTextData().GetComment(1403);
	}

	void AddItem(int nItemID)
	{
		DataManager.Instance.GetAccount().AddInvenItem(nItemID);
		if(DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
			m_strMessage = DataManager.Instance.GetItemData().GetName(nItemID) + DataManager.Instance.GetTextData().GetComment_kr(1401); 
		else if(DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
			m_strMessage = "Acquire " + DataManager.Instance.GetItemData().GetName(nItemID);
	}

	void AddWeapon(int nItemID)
	{
		// When AddInvenWeapon returns false, bullet items matching the weapon's type are added
		// instead, and the item comment becomes the message. When it returns true, no message is
		// set here, so the message handed on at pickup stays as it was.
		if(DataManager.Instance.GetAccount().AddInvenWeapon(nItemID, 0) == false)
		{
			int nBulletID = 0;
			
			// Each weapon type maps to one bullet ID, from 1101 for pistol to 1107 for sniper; a
			// type outside this chain leaves the ID at 0.
			if(DataManager.Instance.GetWeaponData().GetType(nItemID) == WEAPON_TYPE.e_PISTOL)
				nBulletID = 1101;
			else if(DataManager.Instance.GetWeaponData().GetType(nItemID) == WEAPON_TYPE.e_SHOTGUN)
				nBulletID = 1102;
			else if(DataManager.Instance.GetWeaponData().GetType(nItemID) == WEAPON_TYPE.e_AK47)
				nBulletID = 1103;
			else if(DataManager.Instance.GetWeaponData().GetType(nItemID) == WEAPON_TYPE.e_M4)
				nBulletID = 1104;
			else if(DataManager.Instance.GetWeaponData().GetType(nItemID) == WEAPON_TYPE.e_UZI)
				nBulletID = 1105;
			else if(DataManager.Instance.GetWeaponData().GetType(nItemID) == WEAPON_TYPE.e_RIPLE)
				nBulletID = 1106;
			else if(DataManager.Instance.GetWeaponData().GetType(nItemID) == WEAPON_TYPE.e_SNIPER)
				nBulletID = 1107;

			// The count is twice the item level from ItemData: level 3 gives six AddInvenItem
			// calls, and level 0 or an unknown ID gives none.
			int nLevel = DataManager.Instance.GetItemData().GetLevel(nItemID)*2;
			for(int i=0; i<nLevel; i++)
			{
				DataManager.Instance.GetAccount().AddInvenItem(nBulletID);
			}

			if(DataManager.Instance.GetAccount().m_eLanguageOption == SystemLanguage.Korean)
				m_strMessage = DataManager.Instance.GetItemData().GetComment_kr(nItemID);
			else if(DataManager.Instance.GetAccount().m_eLanguageOption != SystemLanguage.Korean)
				m_strMessage = DataManager.Instance.GetItemData().GetComment(nItemID);
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.transform.tag == "Player")
		{
			// IDs 9998 and 9999 are reserved for gold and cash. Any other ID is typed through
			// ItemData, where an unknown ID yields e_NONE and so goes to AddItem.
			if(m_nItemID == 9998)
				AddGold();
			else if(m_nItemID == 9999)
				AddCash();
			else
			{
				ITEM_TYPE eType = DataManager.Instance.GetItemData().GetType(m_nItemID);
				if(eType == ITEM_TYPE.e_WEAPON)
					AddWeapon(m_nItemID);
				else
					AddItem(m_nItemID);
			}
			SoundManager.Instance.PlayAudioItemPickup();

			Camera.main.GetComponent<GameControl>().SetInstanceMessage(m_strMessage);
			Destroy(this.gameObject);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		// Same handling as OnCollisionEnter, so pickup works whether the collider is a trigger or
		// solid.
		if(col.transform.tag == "Player")
		{
			if(m_nItemID == 9998)
				AddGold();
			else if(m_nItemID == 9999)
				AddCash();
			else
			{
				ITEM_TYPE eType = DataManager.Instance.GetItemData().GetType(m_nItemID);
				if(eType == ITEM_TYPE.e_WEAPON)
					AddWeapon(m_nItemID);
				else
					AddItem(m_nItemID);
			}
			SoundManager.Instance.PlayAudioItemPickup();

			Camera.main.GetComponent<GameControl>().SetInstanceMessage(m_strMessage);
			Destroy(this.gameObject);
		}
	}
}
