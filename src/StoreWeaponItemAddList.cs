/*
 * Fills a UIGrid with one weapon shop entry per item in the weapon data when the object starts.
 * InitItemList walks the data by index, looks each entry up by its ID, and hands name and picture
 * to AddItem, which instantiates a prefab under this transform. The grid is repositioned only
 * after all entries exist.
 */
using UnityEngine;

public class StoreWeaponItemAddList : MonoBehaviour {
	private int m_nItemCount;
	
	// Use this for initialization
	void Start () {
		InitItemList();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	// Item List Load
	void InitItemList()
	{
		int nItemCount = DataManager.Instance.GetWeaponData().GetItemCount();
		for(int i=0; i<nItemCount; i++)
		{
			int nID = DataManager.Instance.GetWeaponData().GetID(i);
			string strName = DataManager.Instance.GetWeaponData().GetName(nID);
			string strPic = DataManager.Instance.GetWeaponData().GetPicture(nID);
			// Price and currency are fixed here, so every entry shows 0 with the gold icon.
			int nPrice = 0;
			bool bCash = false;
			
			// Instantiate
			AddItem(strName, strPic, nPrice, bCash);
		}
		
		GetComponent<UIGrid>().Reposition();
	}
	
	void AddItem(string strName, string strPic, int nPrice, bool bCash=false)
	{
		// Spawned at x = -60 + 340 per earlier item (first at -60, second at 280) before
		// Reposition lays them out.
		GameObject new_go = Instantiate(Resources.Load("UI/Lobby/BuyWeaponItem"),new Vector3(-60+(m_nItemCount*340),0,0),Quaternion.identity) as GameObject;
		new_go.transform.parent = transform;
		new_go.transform.localScale = new Vector3(1,1,1);
			
		UILabel[] uilLabels;
		uilLabels = new_go.GetComponentsInChildren<UILabel>();
			
		// Relies on child order in the prefab: label 0 is the name, label 2 the price, sprite 0
		// the gun picture, sprite 1 the currency icon.
		uilLabels[0].text = strName;
		uilLabels[2].text = nPrice.ToString();
			
		UISprite[] uisIcons;
		uisIcons = new_go.GetComponentsInChildren<UISprite>();
		uisIcons[0].spriteName = "Gun_" + strPic;
		if(bCash == true) { uisIcons[1].spriteName = "ui_cash"; }
		else { uisIcons[1].spriteName = "ui_gold"; }
			
		UIButton uibButton = new_go.GetComponentInChildren<UIButton>();
		// Button messages are sent to the object named UI Root, and the button is renamed "ib_"
		// plus the item name.
		uibButton.GetComponent<UIButtonMessage>().target = GameObject.Find("UI Root");
		uibButton.name = "ib_" + strName;
				
		m_nItemCount++;
	}
}
