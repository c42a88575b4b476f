/*
 * Popup for equipping up to three owned treasures. On open it shows icons only for treasures that
 * GameData reports as acquired, shows the saved equip slots, and selects the first slot. A slot
 * click highlights the slot and shows either a not-acquired message or the treasure's name and
 * description, storing the 1-based id only for owned treasures. Each equip button puts the
 * selected treasure into its slot in GameData, clearing the old treasure's attributes and applying
 * the new one's.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SmartLocalization;



public class TreasureShopPopup : BasePopup
{
    public Text _txtInfo;


    [System.Serializable]
    public class slotData
    {
        public Image slot;
        public Image icon;
    }

    public slotData _equipSlot01;
    public slotData _equipSlot02;
    public slotData _equipSlot03;
    public List<slotData> _itemList = new List<slotData>();

    public Color color_normal = new Color32(98, 95, 95, 255);
    public Color color_select = new Color32(255, 174, 0, 255);

    /// <summary>
    /// Holds the 1-based treasure id ready to equip, or -1 when nothing is selected or the selected
    /// treasure is not owned.
    /// </summary>
    int selectSlot = -1;

    public override void onCreate(Intent it)
    {
        for (int i = 0; i < _itemList.Count; ++i)
        {
            _itemList[i].icon.gameObject.SetActive(false);
        }

        var data = MonoSingleton<TableManager>.instance.treasureTable.itemData;
        foreach (var item in data)
        {
            // A value of -1 means the treasure is not acquired, so its icon stays hidden.
            int itemId = GameData.getTreasureItem(item.Key);
            if(itemId == -1)
            {
                continue;
            }

            // Table key 1 maps to _itemList[0].
            int tableId = item.Key - 1;
            var itemData = item.Value;

            _itemList[tableId].icon.gameObject.SetActive(true);
            _itemList[tableId].icon.sprite = ResourceUtils.TreasureImageLoad(itemData.sprite);
        }

        // Each equip slot stores a treasure id; -1 means the slot is empty and its icon is hidden.
        if (GameData.equipTreasure01 != -1)
        {
            var curItemData = MonoSingleton<TableManager>.instance.getTreasureData(GameData.equipTreasure01);

            _equipSlot01.icon.gameObject.SetActive(true);
            _equipSlot01.icon.sprite = ResourceUtils.TreasureImageLoad(curItemData.sprite);
        }
        else
        {
            _equipSlot01.icon.gameObject.SetActive(false);
        }

        if (GameData.equipTreasure02 != -1)
        {
            var curItemData = MonoSingleton<TableManager>.instance.getTreasureData(GameData.equipTreasure02);

            _equipSlot02.icon.gameObject.SetActive(true);
            _equipSlot02.icon.sprite = ResourceUtils.TreasureImageLoad(curItemData.sprite);
        }
        else
        {
            _equipSlot02.icon.gameObject.SetActive(false);
        }

        if (GameData.equipTreasure03 != -1)
        {
            var curItemData = MonoSingleton<TableManager>.instance.getTreasureData(GameData.equipTreasure03);

            _equipSlot03.icon.gameObject.SetActive(true);
            _equipSlot03.icon.sprite = ResourceUtils.TreasureImageLoad(curItemData.sprite);
        }
        else
        {
            _equipSlot03.icon.gameObject.SetActive(false);
        }

        // Selecting slot 0 on open sets the info text. If treasure 1 is not owned, selectSlot
        // stays -1.
        onSlotClick(0);
    }

    public override void onClose()
    {
        MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click", false);
        MonoSingleton<PopupManager>.instance.ClosePopup();
    }

    public void onSlotClick(int index)
    {
        MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click", false);

        for (int i = 0; i < _itemList.Count; ++i)
        {
            _itemList[i].slot.color = color_normal;
        }

        _itemList[index].slot.color = color_select;
        if(GameData.getTreasureItem(index +1) == -1)
        {
            _txtInfo.text = LanguageManager.Instance.GetTextValue("text_popup_treasure_not_acquisition");
            // Clearing the selection makes every equip button return early for a treasure that is
            // not owned.
            selectSlot = -1;
        }
        else
        {
            var treasureData = MonoSingleton<TableManager>.instance.getTreasureData(index + 1);
            if (treasureData != null)
            {
                var treasureName = LanguageManager.Instance.GetTextValue(treasureData.nameId);
                var treasureDesc = LanguageManager.Instance.GetTextValue(treasureData.descId);
                // The localized description is itself a format string, and its placeholder
                // receives the treasure's rate.
                var treasureInfo = string.Format(treasureDesc, treasureData.rate);

                _txtInfo.text = string.Format("{0}\n{1}", treasureName, treasureInfo);
            }

            // This is set even when the table lookup above returns null, in which case the info
            // text keeps its previous content and the equip buttons stop on their own lookup.
            selectSlot = index + 1;
        }
    }

    public void onEquip1Click()
    {
        MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click", false);

        // A treasure already in slot 2 or 3 cannot be equipped here, which keeps the three slots
        // distinct. Equipping it again into slot 1 is allowed.
        if (selectSlot == -1 || GameData.equipTreasure02 == selectSlot || GameData.equipTreasure03 == selectSlot)
        {
            return;
        }

        var treasureData = MonoSingleton<TableManager>.instance.getTreasureData(selectSlot);
        if (treasureData == null)
        {
            return;
        }
      
        // The attributes of the treasure leaving the slot are cleared before the new one's are
        // applied. This reads equipTreasure01 before it is overwritten, and the value is -1 when
        // the slot was empty.
        GameData.clearAttribute(GameData.equipTreasure01);
        GameData.applyAttribute(selectSlot);

        GameData.equipTreasure01 = selectSlot;
        _equipSlot01.icon.sprite = ResourceUtils.TreasureImageLoad(treasureData.sprite);
        _equipSlot01.icon.gameObject.SetActive(true);
    }

    public void onEquip2Click()
    {
        MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click", false);

        if (selectSlot == -1 || GameData.equipTreasure01 == selectSlot || GameData.equipTreasure03 == selectSlot)
        {
            return;
        }

        var treasureData = MonoSingleton<TableManager>.instance.getTreasureData(selectSlot);
        if (treasureData == null)
        {
            return;
        }

        // Same order as slot 1: clear the old treasure's attributes, apply the new treasure's,
        // then record the id.
        GameData.clearAttribute(GameData.equipTreasure02);
        GameData.applyAttribute(selectSlot);

        GameData.equipTreasure02 = selectSlot;
        _equipSlot02.icon.sprite = ResourceUtils.TreasureImageLoad(treasureData.sprite);
        _equipSlot02.icon.gameObject.SetActive(true);
    }

    public void onEquip3Click()
    {
        MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click", false);
        if (selectSlot == -1 || GameData.equipTreasure01 == selectSlot || GameData.equipTreasure02 == selectSlot)
        {
            return;
        }

        var treasureData = MonoSingleton<TableManager>.instance.getTreasureData(selectSlot);
        if (treasureData == null)
        {
            return;
        }

        // Slot 3 follows the same clear-then-apply order and is checked against slots 1 and 2.
        GameData.clearAttribute(GameData.equipTreasure03);
        GameData.applyAttribute(selectSlot);

        GameData.equipTreasure03 = selectSlot;
        _equipSlot03.icon.sprite = ResourceUtils.TreasureImageLoad(treasureData.sprite);
        _equipSlot03.icon.gameObject.SetActive(true);
    }
}
