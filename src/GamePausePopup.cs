/*
 * Pause menu buttons that resume the game, open settings, or leave to the Menu scene, each playing
 * the click sound first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePausePopup : BasePopup
{
	public override void onCreate(Intent it)
	{
	}

	public override void onClose()
	{
	}

	public void onResumeClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		MonoSingleton<GameManager>.instance.onGameResume();
		MonoSingleton<PopupManager>.instance.ClosePopup();
	}

	public void onSettingClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		Intent intent = new Intent();
		// LANGUAGE false makes the settings popup answer its language button with a notice. No
		// IS_PAUSE key is sent, so closing settings does not resume the game.
		intent["LANGUAGE"] = false;
		MonoSingleton<PopupManager>.instance.ShowPopup("GameSettingPopup", intent);
	}

	public void onGameEndClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		MonoSingleton<PopupManager>.instance.ClosePopup();
		MonoSingleton<FadeManager>.instance.LoadLevel("Menu", 1f);
		// The interstitial is requested after the scene load has started, with an empty completion
		// callback.
		MonoSingleton<GoogleADS>.instance.ShowInterstitialAds(delegate
		{
		});
	}
}
