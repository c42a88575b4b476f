/*
 * Popup for choosing two equipped skills. On open it shows an icon for every skill in the skill
 * table and the icons of the skills saved in the GameData equip slots, then selects the first
 * slot. Clicking a slot highlights it, shows the skill's localized name and description, and
 * remembers its 1-based id. The equip buttons then write that id into GameData.equipSkill01 or
 * equipSkill02.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SmartLocalization;



public class SkillShopPopup : BasePopup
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
    public List<slotData> _skillList = new List<slotData>();

    public Color color_normal = new Color32(98, 95, 95, 255);
    public Color color_select = new Color32(255, 174, 0, 255);

    /// <summary>
    /// Holds the 1-based skill id of the selected slot, or -1 before any slot has been clicked.
    /// </summary>
    int selectSlot = -1;

    public override void onCreate(Intent it)
    {
        for (int i = 0; i < _skillList.Count; ++i)
        {
            _skillList[i].icon.gameObject.SetActive(false);
        }

        var data = MonoSingleton<TableManager>.instance.skillTable.skillMap;
        foreach (var item in data)
        {
            // Table keys start at 1 and slots start at 0, so key 3 fills _skillList[2].
            int tableId = item.Key - 1;
            var skillData = item.Value;
            var skillType = skillData.skillType.ToString();

            _skillList[tableId].icon.gameObject.SetActive(true);
            _skillList[tableId].icon.sprite = ResourceUtils.SkillImageLoad(skillType);
        }

        // A value of -1 marks an empty equip slot, and its icon is hidden.
        if (GameData.equipSkill01 != -1)
        {
            var curSkillData = MonoSingleton<TableManager>.instance.getSkillData(GameData.equipSkill01);
            var curSkillType = curSkillData.skillType.ToString();

            _equipSlot01.icon.gameObject.SetActive(true);
            _equipSlot01.icon.sprite = ResourceUtils.SkillImageLoad(curSkillType);
        }
        else
        {
            _equipSlot01.icon.gameObject.SetActive(false);
        }
        if (GameData.equipSkill02 != -1)
        {
            var curSkillData = MonoSingleton<TableManager>.instance.getSkillData(GameData.equipSkill02);
            var curSkillType = curSkillData.skillType.ToString();

            _equipSlot02.icon.gameObject.SetActive(true);
            _equipSlot02.icon.sprite = ResourceUtils.SkillImageLoad(curSkillType);
        }
        else
        {
            _equipSlot02.icon.gameObject.SetActive(false);
        }

        // Selecting slot 0 fills the info text and sets selectSlot, so the equip buttons work
        // right after opening.
        onSlotClick(0);
    }

    public override void onClose()
    {
        MonoSingleton<PopupManager>.instance.ClosePopup();
    }

    public void onSlotClick(int index)
    {
        for (int i = 0; i < _skillList.Count; ++i)
        {
            _skillList[i].slot.color = color_normal;
        }

        _skillList[index].slot.color = color_select;
        // Slot index 0 maps to skill id 1, the same offset used in onCreate.
        var skillData = MonoSingleton<TableManager>.instance.getSkillData(index + 1);
        if (skillData != null)
        {
            var skillName = LanguageManager.Instance.GetTextValue(skillData.nameId);
            var skillDesc = LanguageManager.Instance.GetTextValue(skillData.descId);

            _txtInfo.text = string.Format("{0}\n{1}", skillName, skillDesc);
        }
        else
        {
            // With no table entry the text is cleared, but selectSlot is still set; the equip
            // buttons then stop on their own null lookup.
            _txtInfo.text = string.Empty;
        }

        selectSlot = index + 1;
    }

    public void onEquip1Click()
    {
        // Refuses a skill that is already in the other slot, so the two slots never hold the same
        // id. Equipping it again into this same slot still passes.
        if (selectSlot == -1 || GameData.equipSkill02 == selectSlot)
        {
            return;
        }

        SkillData skillData = MonoSingleton<TableManager>.instance.getSkillData(selectSlot);
        if (skillData == null)
        {
            return;
        }

        GameData.equipSkill01 = selectSlot;
        var skillType = skillData.skillType.ToString();
        _equipSlot01.icon.gameObject.SetActive(true);
        _equipSlot01.icon.sprite = ResourceUtils.SkillImageLoad(skillType);
    }

    public void onEquip2Click()
    {
        if (selectSlot == -1 || GameData.equipSkill01 == selectSlot)
        {
            return;
        }

        SkillData skillData = MonoSingleton<TableManager>.instance.getSkillData(selectSlot);
        if (skillData == null)
        {
            return;
        }

        GameData.equipSkill02 = selectSlot;
        var skillType = skillData.skillType.ToString();
        _equipSlot02.icon.gameObject.SetActive(true);
        _equipSlot02.icon.sprite = ResourceUtils.SkillImageLoad(skillType);

    }
}
