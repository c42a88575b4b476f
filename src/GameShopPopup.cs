/*
 * Shop hub. Each button plays the main click sound and opens one of five named popups through the
 * PopupManager without closing this one. Close plays the normal click sound instead.
 */
using UnityEngine;

public class GameShopPopup : BasePopup
{
	public override void onCreate(Intent it)
	{
	}

	public override void onClose()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		MonoSingleton<PopupManager>.instance.ClosePopup();
	}

	public void onAttributeClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_mainClick");
		// Passes a null Intent, so the opened popup receives no arguments.
		MonoSingleton<PopupManager>.instance.ShowPopup("AttributePopup", null);
	}

	public void onItemClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_mainClick");
		MonoSingleton<PopupManager>.instance.ShowPopup("ItemUpgradePopup", null);
	}

	public void onShopClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_mainClick");
		MonoSingleton<PopupManager>.instance.ShowPopup("ItemShopPopup", null);
	}

	public void onSkillClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_mainClick");
		MonoSingleton<PopupManager>.instance.ShowPopup("SkillShopPopup", null);
	}

	public void onTreasureClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_mainClick");
		MonoSingleton<PopupManager>.instance.ShowPopup("TreasureShopPopup", null);
	}
}
