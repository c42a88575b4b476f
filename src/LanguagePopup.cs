/*
 * Language picker. Each button passes its language string to onLanguageClick, which asks for
 * confirmation through a YES/NO ComfirmPopup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LanguagePopup : BasePopup
{
	public override void onCreate(Intent it)
	{
	}

	public override void onClose()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		MonoSingleton<PopupManager>.instance.ClosePopup();
	}

	public void onLanguageClick(string language)
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		Intent intent = new Intent();
		intent["TYPE"] = eComfirmType.YES_NO;
		intent["MESSAGE"] = SmartLocalization.LanguageManager.Instance.GetTextValue("text_message_language_restart");
		// YES stores the clicked string, captured by the delegate, in GameData.optionLanguage and
		// loads the Logo scene through the FadeManager.
		intent["YES"] = (Action)delegate
		{
			MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
			MonoSingleton<PopupManager>.instance.ClosePopup();
			GameData.optionLanguage = language;
			MonoSingleton<FadeManager>.instance.LoadLevel("Logo", 1f);
		};
		// NO only closes. Both callbacks call ClosePopup themselves, and ComfirmPopup calls it
		// once more after they return.
		intent["NO"] = (Action)delegate
		{
			MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
			MonoSingleton<PopupManager>.instance.ClosePopup();
		};
		MonoSingleton<PopupManager>.instance.ShowPopup("ComfirmPopup", intent);
	}
}
