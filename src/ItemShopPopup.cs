/*
 * Shop with two parts: three items bought with diamonds, and a list of in-app purchases handed to
 * a Purchaser component. The shopType field drives the selection highlight, the cost text and the
 * count increment, and the click handlers set it before calling the helpers. Buying checks
 * GameData.itemDia, deducts the cost, adds one item and refreshes the texts. The popup also
 * listens for hud_update so its diamond count follows changes made elsewhere.
 */
using System;
using System.Collections.Generic;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

public class ItemShopPopup : BasePopup
{
	[Serializable]
	public struct itemData
	{
		public Image image;
	}

	private enum eShopType
	{
		/// <summary>
		/// None matches no case, so cost and count both show 0.
		/// </summary>
		None,
		Hp,
		Mp,
		Key
	}

	public Text curItemDia;

	public Text curItemCost;

	public Text curItemCount;

	private eShopType shopType;

	/// <summary>
	/// Index into inapps, and the product index passed to Purchaser.BuyConsumable.
	/// </summary>
	private int purchaseId;

	private Purchaser purchaser;

	public List<itemData> items = new List<itemData>();

	public List<itemData> inapps = new List<itemData>();

	public Color color_normal = new Color32(98, 95, 95, 255);

	public Color color_select = new Color32(255, 174, 0, 255);

	public override void onCreate(Intent it)
	{
		// onItemHp and onInappItem(0) then select the first entry of each list, so inapps must not
		// be empty.
		shopType = eShopType.None;
		purchaser = GetComponent<Purchaser>();
		purchaseId = 0;
		updateMoney();
		onItemHp();
		onInappItem(purchaseId);
		// ItemUpgradePopup sends hud_update after an upgrade; here it calls updateMoney on this
		// object.
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "hud_update", "updateMoney"));
	}

	private void OnEnable()
	{
		// Refreshes the count and cost texts each time the component is enabled, using whatever
		// shopType is current.
		onItemCost(shopType);
	}

	public override void onClose()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		MonoSingleton<PopupManager>.instance.ClosePopup();
	}

	public void onItemHp()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		shopType = eShopType.Hp;
		onItemInit();
		onItemClick(shopType);
		onItemCost(shopType);
	}

	public void onItemMp()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		shopType = eShopType.Mp;
		onItemInit();
		onItemClick(shopType);
		onItemCost(shopType);
	}

	public void onItemKey()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		shopType = eShopType.Key;
		onItemInit();
		onItemClick(shopType);
		onItemCost(shopType);
	}

	private void onItemClick(eShopType type)
	{
		// Reads the shopType field rather than the parameter; callers pass that same field. items
		// needs at least three entries.
		switch (shopType)
		{
		case eShopType.Hp:
			items[0].image.color = color_select;
			break;
		case eShopType.Mp:
			items[1].image.color = color_select;
			break;
		case eShopType.Key:
			items[2].image.color = color_select;
			break;
		}
	}

	private int onItemCost(eShopType type)
	{
		int cost = 0;
		int count = 0;
		switch (shopType)
		{
		case eShopType.Hp:
			// The price rises with the stock held: with a base cost of 10 and 3 items held, the
			// cost is 13.
			cost = MonoSingleton<Constants>.instance.itemHpBuyCost + GameData.itemHp;
			count = GameData.itemHp;
			break;
		case eShopType.Mp:
			cost = MonoSingleton<Constants>.instance.itemMpBuyCost + GameData.itemMp;
			count = GameData.itemMp;
			break;
		case eShopType.Key:
			cost = MonoSingleton<Constants>.instance.itemKeyBuyCost + GameData.itemKey;
			count = GameData.itemKey;
			break;
		}
		string textValue = SmartLocalization.LanguageManager.Instance.GetTextValue("text_popup_itemshop_have_item");
		curItemCount.text = string.Format(textValue, count);
		textValue = SmartLocalization.LanguageManager.Instance.GetTextValue("text_popup_itemshop_buy_cost");
		curItemCost.text = string.Format(textValue, cost);
		return cost;
	}

	private void onItemPlus(eShopType type)
	{
		switch (shopType)
		{
		case eShopType.Hp:
			GameData.itemHp++;
			break;
		case eShopType.Mp:
			GameData.itemMp++;
			break;
		case eShopType.Key:
			GameData.itemKey++;
			break;
		}
	}

	public void onItemBuyClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		int cost = onItemCost(shopType);
		// checkBuyDia shows its own shortage notice, so nothing else happens here on failure.
		if (checkBuyDia(cost))
		{
			GameData.itemDia -= cost;
			onItemPlus(shopType);
			// Recomputed after the increment, so in the example above the cost text moves from 13
			// to 14.
			onItemCost(shopType);
			updateMoney();
		}
	}

	public void onInappItem(int index)
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		onInappInit();
		// index comes from the button. An index outside inapps throws before purchaseId changes.
		inapps[index].image.color = color_select;
		purchaseId = index;
	}

	public void onInappBuyClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		purchaser.BuyConsumable(purchaseId);
	}

	private void onItemInit()
	{
		for (int i = 0; i < items.Count; i++)
		{
			items[i].image.color = color_normal;
		}
	}

	private void onInappInit()
	{
		for (int i = 0; i < inapps.Count; i++)
		{
			inapps[i].image.color = color_normal;
		}
	}

	private bool checkBuyDia(int cost)
	{
		if (GameData.itemDia >= cost)
		{
			return true;
		}
		Intent intent = new Intent();
		intent["TYPE"] = eComfirmType.OK;
		intent["MESSAGE"] = SmartLocalization.LanguageManager.Instance.GetTextValue("text_message_shortage_dia");
		MonoSingleton<PopupManager>.instance.ShowPopup("ComfirmPopup", intent);
		return false;
	}

	private void updateMoney()
	{
		curItemDia.text = GameData.itemDia.ToString();
	}
}
