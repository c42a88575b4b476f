using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using SmartLocalization;

/// <summary>
/// Tooltip listing an item's str and int ranges and its def, placed next to the target.
/// </summary>
public class ItemTooltip : MonoBehaviour {

	public Text _tooltip;

	public void showTip(eItemType type, int itemID, GameObject target)
	{
		// The item data is used without a null check, so an unknown type or id throws below.
		ItemData itemData = MonoSingleton<TableManager>.instance.getItemData(type, itemID);

        gameObject.SetActive(true);

        string text_itempend_str = LanguageManager.Instance.GetTextValue("text_popup_itemupgrade_str");
        string text_itempend_int = LanguageManager.Instance.GetTextValue("text_popup_itemupgrade_int");
        string text_itempend_def = LanguageManager.Instance.GetTextValue("text_popup_itemupgrade_def");

        StringBuilder sb = new StringBuilder();
        sb.Append(String.Format("{0} : {1} - {2}\n", text_itempend_str, itemData.minStr, itemData.maxStr));
        sb.Append(String.Format("{0} : {1} - {2}\n", text_itempend_int, itemData.minInt, itemData.maxInt));
        sb.Append(String.Format("{0} : {1}", text_itempend_def, itemData.def));

        _tooltip.text = sb.ToString();

		Vector3 pos = target.transform.position;
		// The offset is added in world space, which assumes the target sits in the same
		// screen-space canvas.
		pos.Set(pos.x + 10f, pos.y + 50f, pos.z);

		gameObject.transform.position = pos;
	}

	public void hideTip()
	{
        if (!gameObject.activeSelf)
        {
            return;
        }
		gameObject.SetActive(false);
	}
}
