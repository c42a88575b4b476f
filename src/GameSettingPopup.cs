/*
 * Lets the player toggle five 0/1 options on a working copy and then commit or drop them. onCreate
 * reads the Intent flags, copies the values from GameData into private fields and paints each
 * on/off image pair. The toggle methods change only that copy and the colors. onOk writes the copy
 * back to GameData and has the GameManager apply weather and sound, while onClose discards it.
 * Both close paths and the review and language buttons do nothing while the FadeManager reports a
 * fade.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameSettingPopup : BasePopup
{
	public Image _bgm_on;

	public Image _bgm_off;

	public Image _sound_on;

	public Image _sound_off;

	public Image _vibrate_on;

	public Image _vibrate_off;

	public Image _weather_on;

	public Image _weather_off;

	public Image _shake_on;

	public Image _shake_off;

	/// <summary>
	/// Working copies of the GameData options. 1 means on, and onOptionLoad treats every other
	/// value as off.
	/// </summary>
	private int optionBgm;

	private int optionSfx;

	private int optionVibrate;

	private int optionWeather;

	private int optionShake;

	/// <summary>
	/// When true, closing this popup by either path also resumes the game.
	/// </summary>
	private bool isPause;

	private bool isLanguage;

	/// <summary>
	/// color_on goes to the image matching the current value and color_off to its partner. For
	/// example, optionBgm 1 gives _bgm_on color_on and _bgm_off color_off.
	/// </summary>
	public Color color_on = new Color32(98, 95, 95, 255);

	public Color color_off = new Color32(255, 174, 0, 255);

	public override void onCreate(Intent it)
	{
		// A null Intent is allowed, and isPause then keeps its current field value.
		if (it != null && it.Contains("IS_PAUSE"))
		{
			isPause = (bool)it["IS_PAUSE"];
		}
		// Language selection is enabled unless the caller passes LANGUAGE false.
		isLanguage = true;
		if (it != null && it.Contains("LANGUAGE"))
		{
			isLanguage = (bool)it["LANGUAGE"];
		}
		onOptionLoad();
	}

	public override void onClose()
	{
		// During a fade the click is ignored entirely: no sound, no resume, no close.
		if (!MonoSingleton<FadeManager>.instance.IsFading)
		{
			MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
			if (isPause)
			{
				MonoSingleton<GameManager>.instance.onGameResume();
			}
			MonoSingleton<PopupManager>.instance.ClosePopup();
		}
	}

	public void onOk()
	{
		if (!MonoSingleton<FadeManager>.instance.IsFading)
		{
			MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
			// Options are saved and applied before the resume call.
			onOptionSave();
			if (isPause)
			{
				MonoSingleton<GameManager>.instance.onGameResume();
			}
			MonoSingleton<PopupManager>.instance.ClosePopup();
		}
	}

	public void onReviewClick()
	{
		if (!MonoSingleton<FadeManager>.instance.IsFading)
		{
			MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
			// Picks one of two store pages depending on the free-version flag in Constants.
			if (!MonoSingleton<Constants>.instance.isFreeVersion)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.belnotor.HeroComeBack");
			}
			else
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.belnotor.HeroComeBack_Free");
			}
		}
	}

	public void onLanguageClick()
	{
		if (!MonoSingleton<FadeManager>.instance.IsFading)
		{
			MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
			// With language selection enabled, this opens the language list and stops. Otherwise
			// an OK-only ComfirmPopup shows a localized notice.
			if (isLanguage)
			{
				MonoSingleton<PopupManager>.instance.ShowPopup("LanguagePopup", null);
				return;
			}
			Intent intent = new Intent();
			intent["MESSAGE"] = SmartLocalization.LanguageManager.Instance.GetTextValue("text_message_setting_language");
			intent["TYPE"] = eComfirmType.OK;
			MonoSingleton<PopupManager>.instance.ShowPopup("ComfirmPopup", intent);
		}
	}

	private void onOptionLoad()
	{
		optionBgm = GameData.optionBgm;
		optionSfx = GameData.optionSfx;
		optionVibrate = GameData.optionVibrate;
		optionWeather = GameData.optionWeather;
		optionShake = GameData.optionShake;
		// Each pair is painted from its own value. For example, optionSfx 0 gives _sound_on
		// color_off and _sound_off color_on.
		if (optionBgm == 1)
		{
			_bgm_on.color = color_on;
			_bgm_off.color = color_off;
		}
		else
		{
			_bgm_on.color = color_off;
			_bgm_off.color = color_on;
		}
		if (optionSfx == 1)
		{
			_sound_on.color = color_on;
			_sound_off.color = color_off;
		}
		else
		{
			_sound_on.color = color_off;
			_sound_off.color = color_on;
		}
		if (optionVibrate == 1)
		{
			_vibrate_on.color = color_on;
			_vibrate_off.color = color_off;
		}
		else
		{
			_vibrate_on.color = color_off;
			_vibrate_off.color = color_on;
		}
		if (optionWeather == 1)
		{
			_weather_on.color = color_on;
			_weather_off.color = color_off;
		}
		else
		{
			_weather_on.color = color_off;
			_weather_off.color = color_on;
		}
		if (optionShake == 1)
		{
			_shake_on.color = color_on;
			_shake_off.color = color_off;
		}
		else
		{
			_shake_on.color = color_off;
			_shake_off.color = color_on;
		}
	}

	private void onOptionSave()
	{
		GameData.optionBgm = optionBgm;
		GameData.optionSfx = optionSfx;
		GameData.optionVibrate = optionVibrate;
		GameData.optionWeather = optionWeather;
		GameData.optionShake = optionShake;
		// Runs only after all five GameData fields are written.
		MonoSingleton<GameManager>.instance.applyWeather();
		MonoSingleton<GameManager>.instance.applySound();
	}

	/// <summary>
	/// Each toggle updates only the working copy and the colors. Nothing reaches GameData until
	/// onOk.
	/// </summary>
	public void bgm_on()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		_bgm_on.color = color_on;
		_bgm_off.color = color_off;
		optionBgm = 1;
	}

	public void bgm_off()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		_bgm_on.color = color_off;
		_bgm_off.color = color_on;
		optionBgm = 0;
	}

	public void sound_on()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		_sound_on.color = color_on;
		_sound_off.color = color_off;
		optionSfx = 1;
	}

	public void sound_off()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		_sound_on.color = color_off;
		_sound_off.color = color_on;
		optionSfx = 0;
	}

	public void vibrate_on()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		_vibrate_on.color = color_on;
		_vibrate_off.color = color_off;
		optionVibrate = 1;
	}

	public void vibrate_off()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		_vibrate_on.color = color_off;
		_vibrate_off.color = color_on;
		optionVibrate = 0;
	}

	public void weather_on()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		_weather_on.color = color_on;
		_weather_off.color = color_off;
		optionWeather = 1;
	}

	public void weather_off()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		_weather_on.color = color_off;
		_weather_off.color = color_on;
		optionWeather = 0;
	}

	public void shake_on()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		_shake_on.color = color_on;
		_shake_off.color = color_off;
		optionShake = 1;
	}

	public void shake_off()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		_shake_on.color = color_off;
		_shake_off.color = color_on;
		optionShake = 0;
	}
}
