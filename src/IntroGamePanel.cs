/*
 * Character select screen: the chosen character's stats are drawn as gauges and its model is
 * shown. Starting a game wipes the saved preferences, keeps only the language, and then seeds a
 * fresh run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class IntroGamePanel : BasePanel {
	public HealthBar _gaugeStr;
	public HealthBar _gaugeDex;
	public HealthBar _gaugeInt;
	public HealthBar _gaugeHp;
	public HealthBar _gaugeDef;

	private string _selectCharacter;

	public List<GameObject> _characters = new List<GameObject>();

	void Start () { 
		panelName = "IntroGamePanel";
		GameData.scroll = true;
		setCharacter (0);
	}

	public void onKnightClick(int index){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_click");
		setCharacter (index);
	}

	public void onWizardClick(int index){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_click");
		setCharacter (index);
	}

	public void onTheifClick(int index){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_click");
	}

	public void onRandomClick(){
		// Starts ten coroutines staggered 0.1 seconds apart, which gives a quick alternating
		// flicker between the two characters.
		for(int i=0;i<10;i++){
			StartCoroutine ("onRandom", i);
		}
	}

	IEnumerator onRandom(int index) {
		yield return new WaitForSeconds(0.1f * index);
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_click");	
		// Steps 0 to 8 alternate 0, 1, 0 and so on. The last step, at 0.9 seconds, picks 0 or 1 at
		// random, since the int form of Random.Range excludes its upper bound.
		if(index == (9)){
			int random = Random.Range(0,2);
			setCharacter(random);
		}else{
			int random = index % 2;
			setCharacter(random);
		}
	}
	
	public void onGameStart(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_click");	
		
		string lang = GameData.optionLanguage;
		// The language is read before DeleteAll and written back after it, so that setting
		// survives the wipe.
		PlayerPrefs.DeleteAll ();
		GameData.optionLanguage = lang;
		
		GameData.selectCharacter = _selectCharacter;
		GameData.continueGame = 1;
		GameData.newGame = true;
		
		GameData.totalItemHp = GameData.itemHp;
		GameData.totalItemMp = GameData.itemMp;
		GameData.totalItemKey = GameData.itemKey;
		
		MonoSingleton<FadeManager>.instance.LoadLevel ("InGame", 1);
	}

	public void onGameCancel(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_click");
		MonoSingleton<FadeManager>.instance.LoadLevel ("Menu", 1);
	}

	void setCharacter(int index){
		disableCharacter ();
		// Table entries are one-based, so button index 0 reads character 1. Stat gauges are scaled
		// against 100 and HP against 400.
		CharacterData data = MonoSingleton<TableManager>.instance.getCharacterData (index + 1);
		_selectCharacter = data.type.ToString ();
		_gaugeStr.init (data.str, 100);
		_gaugeDex.init (data.dex, 100);
		_gaugeInt.init (data.inte, 100);
		_gaugeDef.init (data.def, 100);
		_gaugeHp.init (data.hp, 400);
		_characters [index].SetActive (true);
	}

	void disableCharacter(){
		for(int i=0;i<_characters.Count;i++){
			_characters[i].SetActive(false);
		}
	}
}
