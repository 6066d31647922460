/*
 * Handles gift and payment callbacks. Gift amounts arrive as strings, are parsed and credited
 * through GameSetting, and then the panel and top bar objects are found by name and told by
 * message to refresh. Any object that is not in the scene is skipped.
 */
using UnityEngine;

public class SomeCallBacks : MonoBehaviour
{
	public void AddGiftGem(string gem)
	{
		// int.Parse throws on text that is not a whole number, and in that case neither refresh
		// message is sent.
		GameSetting.GetInstance().addGold(int.Parse(gem));
		GameObject panelLogic = GameObject.Find("PanelLogic");
		if (panelLogic != null)
		{
			panelLogic.SendMessage("updateTopBar");
		}

		GameObject topBarLogic = GameObject.Find("Top");
		if (topBarLogic != null)
		{
			topBarLogic.SendMessage("updateUserInfo");
		}
	}

	private void AddGiftGold(string gold)
	{
		GameSetting.GetInstance().addCash(int.Parse(gold));
		GameObject panelLogic = GameObject.Find("PanelLogic");
		if (panelLogic != null)
		{
			panelLogic.SendMessage("updateTopBar");
		}

		GameObject topBarLogic = GameObject.Find("Top");
		if (topBarLogic != null)
		{
			topBarLogic.SendMessage("updateUserInfo");
		}
	}


	private void AddVirtualCash()
	{
		// do nothing!
	}




	private void Awake()
	{
		AddVirtualCash();
	}


	private void CheckPayItems()
	{
		try
		{
		}
		catch (System.Exception ex)
		{
			Debug.Log(ex);
		}
	}

	/// <summary>
	/// Each time the application regains focus, this runs the empty pay check and AddVirtualCash.
	/// </summary>
	private void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			CheckPayItems();
			AddVirtualCash();
		}
	}

	private void PaidSuccess()
	{
		CheckPayItems();
	}

	private void PaySuccess(string sku)
	{
		// GameSetting records the sku first; afterwards the shop and panel objects are each
		// messaged, but only if they are found by name.
		Debug.Log("PaySuccess:" + sku);
		
		GameSetting.GetInstance().OnPaySuccess(sku);

		GameObject shopManger = GameObject.Find("ShopManagerLogic");
		if (shopManger != null)
		{
			shopManger.SendMessage("OnPaySuccess");
		}

		GameObject panelLogic = GameObject.Find("PanelLogic");
		if (panelLogic != null)
		{
			panelLogic.SendMessage("OnPaySuccess");
		}
	}
}
