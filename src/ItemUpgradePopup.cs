/*
 * Item upgrade screen. onCreate gives each slot the sprite of its current upgrade level from the
 * TableManager. Clicking a slot highlights it, loads its current and next level data into
 * _prevData and _nextData, and shows the next cost. Holding a slot or either preview for 0.5
 * seconds shows a tooltip through Update, and onSlotUp hides it. onUpgradeClick spends
 * GameData.money, raises the stored level, refreshes the previews and broadcasts hud_update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemUpgradePopup : BasePopup
{
	[Serializable]
	public class slotData
	{
		public eItemType type;

		public GameObject obj;

		public Image slot;

		public Image icon;
	}

	public Image _selectdSlot;

	public Image _upgradeSlot;

	public Text _playerMoney;

	public Text _upgradeCost;

	public ItemTooltip _tooltip;

	/// <summary>
	/// Read only to reset the old highlight; after a click it equals _currSlot.
	/// </summary>
	private slotData _prevSlot;

	private slotData _currSlot;

	private ItemData _prevData;

	private ItemData _nextData;

	public List<slotData> itemList = new List<slotData>();

	public Color color_normal = new Color32(98, 95, 95, 255);

	public Color color_select = new Color32(255, 174, 0, 255);

	private bool _tooltipClick;

	/// <summary>
	/// Item data id of the level the tooltip describes; 0 stops Update from showing anything.
	/// </summary>
	private int _tooltipLevel;

	/// <summary>
	/// Remaining hold time in seconds; each press resets it to 0.5.
	/// </summary>
	private float _tooltipTime = 0.5f;

	private GameObject _tooltipObj;

	public override void onCreate(Intent it)
	{
		foreach (slotData item in itemList)
		{
			int upgradeLevel = GameData.getUpgradeLevel(item.type);
			ItemData itemData = MonoSingleton<TableManager>.instance.getItemData(item.type, upgradeLevel);
			item.slot.color = color_normal;
			item.icon.sprite = itemData.sprite;
		}
		onPlayerMoney(GameData.money);
	}

	public override void onClose()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		MonoSingleton<PopupManager>.instance.ClosePopup();
	}

	public void onSlotClick(string type)
	{
		if (_prevSlot != null)
		{
			_prevSlot.slot.color = color_normal;
		}
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		// The button's string must name an eItemType member exactly, or Enum.Parse throws.
		eItemType itemType = (eItemType)Enum.Parse(typeof(eItemType), type);
		_currSlot = getSlotData(itemType);
		_prevSlot = _currSlot;
		if (_currSlot != null)
		{
			_currSlot.slot.color = color_select;
		}
		int upgradeLevel = GameData.getUpgradeLevel(itemType);
		int count = MonoSingleton<TableManager>.instance.itemTable.getCount(itemType);
		// A next level exists while the table's count for this type exceeds the stored level. For
		// example, count 5 and level 3 loads levels 3 and 4.
		if (count > upgradeLevel)
		{
			upgradeSlot(itemType, upgradeLevel);
		}
		else
		{
			_upgradeSlot.gameObject.SetActive(false);
			_prevData = MonoSingleton<TableManager>.instance.getItemData(itemType, upgradeLevel);
			_nextData = null;
		}
		// At max level _prevData is this slot's last level and there is no next level to buy.
		_tooltipLevel = _prevData.id;
		// Requires a matching entry in itemList for the clicked type.
		_tooltipObj = _currSlot.obj;
		_tooltipClick = true;
		_tooltipTime = 0.5f;
	}

	public void onSlotUp()
	{
		_tooltipClick = false;
		_tooltip.hideTip();
	}

	public void onPrevTooltip()
	{
		if (_selectdSlot != null)
		{
			_tooltipClick = true;
			_tooltipTime = 0.5f;
			_tooltipObj = _selectdSlot.gameObject;
			_tooltipLevel = _prevData.id;
		}
	}

	public void onNextTooltip()
	{
		if (_selectdSlot != null)
		{
			_tooltipClick = true;
			_tooltipTime = 0.5f;
			_tooltipObj = _upgradeSlot.gameObject;
			_tooltipLevel = _nextData.id;
		}
	}

	private void Update()
	{
		// Counts down only while a press is held. Once the time reaches zero, showTip is called
		// every frame until onSlotUp.
		if (_tooltipClick && _tooltipLevel != 0)
		{
			_tooltipTime -= Time.deltaTime;
			if (_tooltipTime <= 0f)
			{
				_tooltip.showTip(_currSlot.type, _tooltipLevel, _tooltipObj);
			}
		}
	}

	private void upgradeSlot(eItemType itemType, int itemLevel)
	{
		_prevData = MonoSingleton<TableManager>.instance.getItemData(itemType, itemLevel);
		_nextData = MonoSingleton<TableManager>.instance.getItemData(itemType, itemLevel + 1);
		if (_prevData != null)
		{
			_selectdSlot.gameObject.SetActive(true);
			_selectdSlot.sprite = _prevData.sprite;
		}
		if (_nextData != null)
		{
			_upgradeSlot.gameObject.SetActive(true);
			_upgradeSlot.sprite = _nextData.sprite;
		}
		// Callers enter only after the count check says a next level exists, so _nextData is
		// expected here.
		onUpgradeCost(_nextData.cost);
	}

	public void onUpgradeClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		if (checkUpgrade())
		{
			// The level is raised and money reduced before the previews refresh, so
			// onUpgradeSuccess sees the new level.
			int upgradeLevel = GameData.getUpgradeLevel(_nextData.type);
			GameData.setUpgradeLevel(_nextData.type, upgradeLevel + 1);
			GameData.money -= _nextData.cost;
			_currSlot.icon.sprite = _nextData.sprite;
			onUpgradeSuccess();
			onPlayerMoney(GameData.money);
			// ItemShopPopup listens for this message to refresh its displayed diamonds.
			MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update"));
		}
	}

	private void onUpgradeSuccess()
	{
		int upgradeLevel = GameData.getUpgradeLevel(_nextData.type);
		int count = MonoSingleton<TableManager>.instance.itemTable.getCount(_nextData.type);
		// Same test as in onSlotClick. After the last upgrade, the preview hides and _nextData
		// becomes null, so checkUpgrade refuses further clicks.
		if (count > upgradeLevel)
		{
			upgradeSlot(_nextData.type, upgradeLevel);
		}
		else
		{
			_upgradeSlot.gameObject.SetActive(false);
			_nextData = null;
		}
	}

	private void onPlayerMoney(long cost)
	{
		_playerMoney.text = cost.ToString();
	}

	private void onUpgradeCost(int cost)
	{
		_upgradeCost.text = cost.ToString();
	}

	private slotData getSlotData(eItemType itemType)
	{
		return itemList.Find((slotData o) => o.type == itemType);
	}

	private bool checkUpgrade()
	{
		// Also refuses clicks made before any slot has been picked.
		if (_nextData == null)
		{
			return false;
		}
		if (GameData.money >= _nextData.cost)
		{
			return true;
		}
		Intent intent = new Intent();
		intent["TYPE"] = eComfirmType.OK;
		intent["MESSAGE"] = SmartLocalization.LanguageManager.Instance.GetTextValue("text_message_shortage_money");
		MonoSingleton<PopupManager>.instance.ShowPopup("ComfirmPopup", intent);
		return false;
	}
}
