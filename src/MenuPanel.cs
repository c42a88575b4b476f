/*
 * Main menu: shows the score and picks a title image for the loaded language. The continue button
 * is enabled only for a saved run and the cloud button only outside the free version. Buttons that
 * change scene ignore clicks during a fade, and new game and quit ask for confirmation through the
 * shared confirm popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MenuPanel : BasePanel {
	public Text _txtScore;
	public GameObject _continueBtn;
	public GameObject _cloudBtn;

	public GameObject[] _titleList;

	void Start(){
		GameData.scroll = true;
		MonoSingleton<SoundManager>.instance.play_bgm ("bgm_menu");
		MonoSingleton<GoogleADS>.instance.ShowBannerAds ();
		MonoSingleton<GPGSManager>.instance.Login ();
		
		_txtScore.text = string.Format ("{0}", GameData.curGameScore);

		
		_continueBtn.SetActive (GameData.continueGame == 1);

		// Cloud save is hidden in the free version.
		_cloudBtn.SetActive (!MonoSingleton<Constants>.instance.isFreeVersion);

		setTitle ();
	}

	/// <summary>
	/// All titles are hidden first, so any language other than ko-KR, en or ja-JP leaves no title
	/// shown.
	/// </summary>
	void setTitle(){
		for (int i = 0; i < _titleList.Length; i++) {
			_titleList[i].SetActive(false);
		}

		string language = SmartLocalization.LanguageManager.Instance.LoadedLanguage;

		switch (language) {
		case "ko-KR":
			_titleList[0].SetActive(true);
			break;
		case "en":
			_titleList[1].SetActive(true);
			break;
		case "ja-JP":
			_titleList[2].SetActive(true);
			break;
		}
	}

	public void onNewClick(){
		if(MonoSingleton<FadeManager>.instance.IsFading){
			return;
		}

		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		
		// The confirm popup reads its type, its message and its YES and NO actions from the Intent
		// by key.
		Intent it = new Intent ();
		it ["TYPE"] = eComfirmType.YES_NO;
		it ["MESSAGE"] = SmartLocalization.LanguageManager.Instance.GetTextValue ("text_message_new_game");
		it ["YES"] = new Action (() => {
			// A new game has not reached the ending.
			GameData.endingGame = 0;
			MonoSingleton<FadeManager>.instance.LoadLevel ("Story", 1);
		});
		it ["NO"] = new Action (() => {
			MonoSingleton<PopupManager>.instance.ClosePopup ();
		});
		MonoSingleton<PopupManager>.instance.ShowPopup ("ComfirmPopup", it);
	}

	
	public void onContinueClick(){
		if(MonoSingleton<FadeManager>.instance.IsFading){
			return;
		}

		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		
		// A run that has reached the ending but has not yet seen the final story goes there first;
		// FinalStory's skip then continues into InGame.
		if(GameData.endingGame == 1 && GameData.finalStory == 0){
			MonoSingleton<FadeManager>.instance.LoadLevel ("FinalStory", 1);
			return;
		}

		MonoSingleton<FadeManager>.instance.LoadLevel ("InGame", 1);
	}

	public void onCreditsClick(){
		if(MonoSingleton<FadeManager>.instance.IsFading){
			return;
		}

		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		// Credits use a shorter fade than the other scene loads.
		MonoSingleton<FadeManager>.instance.LoadLevel ("Credits", 0.5f);
	}

	public void onEndClick(){
		if(MonoSingleton<FadeManager>.instance.IsFading){
			return;
		}

		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_error");
		// Only a YES action is supplied here, unlike onNewClick.
		Intent it = new Intent ();
		it ["TYPE"] = eComfirmType.YES_NO;
		it ["MESSAGE"] = SmartLocalization.LanguageManager.Instance.GetTextValue ("text_message_game_quit");
		it ["YES"] = new Action (ComfirmCallback);
		MonoSingleton<PopupManager>.instance.ShowPopup ("ComfirmPopup", it);
	}
	
	/// <summary>
	/// Application.Quit has no effect in the editor.
	/// </summary>
	void ComfirmCallback(){
		Application.Quit ();
	}

	public void onOptionClick(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		MonoSingleton<PopupManager>.instance.ShowPopup ("GameSettingPopup", null);
	}

	public void onAchievementClick(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		MonoSingleton<GPGSManager>.instance.showAchievement ();
	}

	public void onReaderBoardClick(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		MonoSingleton<GPGSManager>.instance.showLeaderBoard ();
	}

	public void onCloudClick(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		MonoSingleton<PopupManager>.instance.ShowPopup ("CloudSavePopup", null);
	}
}
