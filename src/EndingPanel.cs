/*
 * Ending scene: shows the chosen character, plays victory music and a banner ad, and registers for
 * the gameEndingStory message, which reveals the ending object three seconds later. Touches then
 * step from the story to the results, and finally to an interstitial ad followed by the menu. The
 * result text is built from localized format strings filled with the run's totals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class EndingPanel : BasePanel {
	public GameObject endingObj;
	public GameObject storyObj;
	public GameObject resultObj;

	public Text resultTxt;

	Dictionary<string,GameObject> characters;
	GameObject parent;

	BaseCharacter character = null;
	
	bool _loadLevel = false;
	bool _checkResult = false;

	void Start(){
		panelName = "Ending";
		initCharacter ();
		MonoSingleton<SoundManager>.instance.play_bgm ("bgm_victory");
		MonoSingleton<GoogleADS>.instance.ShowBannerAds();
		MonoSingleton<ListenerSystem>.instance.addListener (new Listener (this.gameObject, "gameEndingStory", "gameEndingStory"));
	}
	
	/// <summary>
	/// Finds the child of the scene's Player object that is named after the selected character,
	/// activates it and initialises its EndingCharacter component.
	/// </summary>
	void initCharacter(){
		parent = GameObject.Find ("Player");

		GameObject obj = GetPlayerObject (GameData.selectCharacter);
		if(obj == null){
			return;
		}
		obj.SetActive (true);
		character = obj.GetComponent("EndingCharacter") as BaseCharacter;
		character.initData ();
	}

	void gameEndingStory(){
		StartCoroutine ("showStory");
	}

	/// <summary>
	/// Runs as a coroutine started by name, so the three-second wait does not block the frame.
	/// </summary>
	IEnumerator showStory() {
		yield return new WaitForSeconds(3f);
		endingObj.SetActive(true);
	}

	GameObject GetPlayerObject(string name){
		return parent.transform.Find(name).gameObject;
	}

	/// <summary>
	/// Each localized string is used as a format with one argument, and its total goes where the
	/// string puts {0}. Blank lines group the score, the deaths and kills, the collected items and
	/// the opened objects.
	/// </summary>
	void onResult(){
		resultObj.SetActive (true);
		StringBuilder sb = new StringBuilder ();
		sb.AppendFormat (getTextValue ("text_ending_totalscore"), GameData.curGameScore);
		sb.Append ("\n\n");
		sb.AppendFormat (getTextValue ("text_ending_totaldie"), GameData.playerDead);
		sb.Append ("\n");
		sb.AppendFormat (getTextValue ("text_ending_killmonster"), GameData.monsterDead);
		sb.Append ("\n");
		sb.AppendFormat (getTextValue ("text_ending_killboss"), GameData.bossDead);
		sb.Append ("\n\n");
		sb.AppendFormat (getTextValue ("text_ending_money"), GameData.totalMoney);
		sb.Append ("\n");
		sb.AppendFormat (getTextValue ("text_ending_hp"), GameData.totalItemHp);
		sb.Append ("\n");
		sb.AppendFormat (getTextValue ("text_ending_mp"), GameData.totalItemMp);
		sb.Append ("\n");
		sb.AppendFormat (getTextValue ("text_ending_dia"), GameData.totalItemDia);
		sb.Append ("\n");
		sb.AppendFormat (getTextValue ("text_ending_key"), GameData.totalItemKey);
		sb.Append ("\n\n");
		sb.AppendFormat (getTextValue ("text_ending_openObject"), GameData.objectOpen);
		sb.Append ("\n");
		sb.AppendFormat (getTextValue ("text_ending_openBox"), GameData.goldBoxOpen);

		resultTxt.text = sb.ToString ();
	}

	string getTextValue(string name){
		return SmartLocalization.LanguageManager.Instance.GetTextValue (name);
	}

	/// <summary>
	/// The first touch swaps the story for the results. The next one shows an interstitial ad and
	/// then loads the menu, and _loadLevel blocks any further touches. A held touch counts once.
	/// </summary>
	void Update(){
		if(_loadLevel){
			return;
		}

		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began){
			MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_mainClick");
			if(!_checkResult){
				storyObj.SetActive(false);
				resultObj.SetActive(true);
			}else{
				// Set before the ad starts, so touches during the ad or the fade cannot request a
				// second load.
				_loadLevel = true;
				MonoSingleton<GoogleADS>.instance.ShowInterstitialAds(() => {
					MonoSingleton<FadeManager>.instance.LoadLevel("Menu",1);
				});
			}
			// Set after either branch, so the second touch always takes the ad path.
			_checkResult = true;
			return;
		}
	}
}
