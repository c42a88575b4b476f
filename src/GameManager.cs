/*
 * Central game-flow controller: it sets up the chosen player character, moves the game between
 * start, pause, resume, game over, next-stage and ending states, and announces each change by
 * sending a named Message through ListenerSystem. Most transitions set the shared GameData flags
 * scroll, pause and spawn together and show or hide banner ads through GoogleADS. The ending and
 * next-stage handlers only record nextSceneName, and the scene is loaded later when
 * onGameNextFinish is called. It also offers helpers for random chance rolls, weather effects,
 * option-driven sound and vibration, stage-table queries and skill target selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoSingleton<GameManager> {

	//Common Data
	[HideInInspector]
	public int weatherIndex;
	[HideInInspector]
	public GameObject	weatherObj;
	[HideInInspector]
	public bool			disableMenu;

	//Player Data
	public BaseCharacter			character		{get; set;}
	/// <summary>
	/// Reads through character, so it can be used only after InitCharacter has set character.
	/// </summary>
	public PlayerController	controller		{get {return character.controller;}}
	/// <summary>
	/// Keyed by the child names under the Player object and filled once by InitCharacter.
	/// </summary>
	Dictionary<string, GameObject>  characters;
	GameObject	playerObj;
	GameObject	knight;
	GameObject	wizard;
	GameObject	ninja;

	//GameManager Data
	private eGameState 	_gameState;
	/// <summary>
	/// Scene that onGameNextFinish loads; onGameEnding, onFinalGameEnding and onGameNext set it.
	/// </summary>
	private string 		nextSceneName = "InGame";
	
	public eGameState gameState{
		get {return _gameState;}
	}
	
	void Awake () {
		Init();
	}
	
	public override void Init ()
	{
		InitData();
	}
	
	private void InitData()
	{
		// onGameStart calls this again, so the frame-rate cap is set again at each start.
		Application.targetFrameRate = 60;
	}

	public void InitCharacter()
	{
		// A filled dictionary means setup already ran, so later calls do nothing and the active
		// character stays as it was.
		if(characters != null && characters.Count > 0)
			return;

		if(characters == null)
			characters = new Dictionary<string, GameObject>();

		playerObj = GameObject.Find("Player");
		characters.Add("Knight", GetPlayerObject("Knight"));
		characters.Add("Wizard", GetPlayerObject("Wizard"));
		characters.Add("Theif", GetPlayerObject("Theif"));

		// The component is looked up by a type name built from the selection, e.g. selectCharacter
		// "Wizard" gives "WizardCharacter"; the selection must also equal one of the three
		// dictionary keys exactly for character to be set.
		string sourceName = string.Format("{0}Character", GameData.selectCharacter);

		foreach (var entry in characters)
		{
		    if (entry.Key.Equals(GameData.selectCharacter)) 
			{
		    	entry.Value.SetActive (true);
			character = entry.Value.GetComponent (sourceName) as BaseCharacter;
		    } 
			else
			{
		    	entry.Value.SetActive (false);
     		}
		}
		character.initData ();
	}
	
	#region GameFlow
	
	/// <summary>
	/// Freezes play by clearing scroll and spawn and setting pause; pass false to skip the banner
	/// call.
	/// </summary>
	public void onGamePause(bool banner = true)
	{
		if(banner)
			GoogleADS.instance.ShowBannerAds();
	
		GameData.scroll = false;
		GameData.pause = true;
		GameData.spawn = false;
		_gameState = eGameState.GamePause;
	
		ListenerSystem.instance.sendToListener( new Message("gamePause") );
	}
	
	/// <summary>
	/// Reverses onGamePause: the same three flags are set the other way and the state returns to
	/// GameStart.
	/// </summary>
	public void onGameResume()
	{
		GoogleADS.instance.HideBannerAds();

		GameData.scroll = true;
		GameData.pause = false;
		GameData.spawn = true;
		_gameState = eGameState.GameStart;
		
		ListenerSystem.instance.sendToListener( new Message("gameResume") );
	}
	
	/// <summary>
	/// Differs from onGameEnding only in the scene it picks and in not reporting a stage clear;
	/// both send the same "gameEnding" message.
	/// </summary>
	public void onFinalGameEnding()
	{
		nextSceneName = "FinalEnding";
		_gameState = eGameState.GameEnding;
		GPGSManager.instance.onLeaderBoard(GameData.curGameScore);

		ListenerSystem.instance.sendToListener( new Message("gameEnding") );
	}
	
	public void onGameEnding()
	{
		_gameState = eGameState.GameEnding;
		nextSceneName = "Ending";
		GPGSManager.instance.onLeaderBoard(GameData.curGameScore);
		GPGSManager.instance.onStageClear();

		ListenerSystem.instance.sendToListener( new Message("gameEnding") );
	}
	
	/// <summary>
	/// Only sends "gameNext"; the scene change waits until onGameNextFinish is called.
	/// </summary>
	public void onGameNext()
	{
		_gameState = eGameState.GameNext;
		nextSceneName = "InGame";
		GameManager.instance.disableMenu = false;

		ListenerSystem.instance.sendToListener( new Message("gameNext") );
	}
	
	public void onGameNextFinish()
	{
		// Loads whichever scene the last transition chose, or "InGame" if none of the ending or
		// next handlers has run.
		FadeManager.instance.LoadLevel(nextSceneName, 2.0f);
	}
	
	public void onGameStart()
	{
		GoogleADS.instance.HideBannerAds();

		InitData();

		GameData.scroll 	= true;
		GameData.pause		= false;
		GameData.spawn 		= true;

		_gameState 	= eGameState.GameStart;
		
		ListenerSystem.instance.sendToListener( new Message("gameStart") );

		// Queues the guide tutorial, which checkTutorial skips once it is marked as seen.
		checkTutorial(eTutorialID.Guide);
	}
	
	public void onGameEnd()
	{
		GameData.scroll 	= false;
		GameData.pause		= true;
		GameData.curHp 		= 0;
		GameData.spawn 		= false;
		GameData.totalMonster = 0;
		_gameState 			= eGameState.GameOver;

		StageData stageData = TableManager.instance.getStageData(GameData.stageLevel);
		// Lowers the monster level by two, kept between 0 and the stage's monster count: level 5
		// becomes 3, and level 1 becomes 0.
		GameData.monsterLevel = Mathf.Clamp(GameData.monsterLevel - 2, 0, stageData.monsterList.Count);

		// Started by method name, so renaming gameOverPopup breaks this call.
		StartCoroutine("gameOverPopup");

		GPGSManager.instance.onLeaderBoard(GameData.curGameScore);

		ListenerSystem.instance.sendToListener( new Message("gameOver") );
	}

	public void onCheckEvent()
	{
		// Only stages 1, 3, 5 and 7 can show these prompts.
		if(GameData.stageLevel != 1 && GameData.stageLevel != 3 && GameData.stageLevel != 5 && GameData.stageLevel != 7)
			return;
		
		// At monster level 2 the prompt pauses the game; either answer resumes it, and YES also
		// adds 3 to GameData.itemDia and asks the HUD to refresh.
		if(GameData.monsterLevel == 2)
		{
			Intent intent = new Intent();
			intent["MESSAGE"] = SmartLocalization.LanguageManager.Instance.GetTextValue("text_message_review");
			intent["TYPE"] = eComfirmType.YES_NO;
			intent["YES"] = (System.Action)(() => {
				onGameResume();
				GameData.itemDia += 3;
				ListenerSystem.instance.sendToListener( new Message("hud_update") );
			});
			intent["NO"] = (System.Action)(() => {
				onGameResume();
			});
			
			// The pause comes before the popup, and its default shows the banner, which
			// onGameResume hides again after either answer.
			onGamePause();
			PopupManager.instance.ShowPopup("ComfirmPopup", intent);
			return;
		}
		
		// Level 5 shows the same YES/NO prompt with a different message and the same reward.
		if(GameData.monsterLevel == 5)
		{
			Intent intent = new Intent();
			intent["MESSAGE"] = SmartLocalization.LanguageManager.Instance.GetTextValue("text_message_intrduce");
			intent["TYPE"] = eComfirmType.YES_NO;
			intent["YES"] = (System.Action)(() => {
				onGameResume();
				GameData.itemDia += 3;
				ListenerSystem.instance.sendToListener( new Message("hud_update") );
			});
			intent["NO"] = (System.Action)(() => {
				onGameResume();
			});
			
			onGamePause();
			PopupManager.instance.ShowPopup("ComfirmPopup", intent);
			return;
		}
	}

	private IEnumerator gameOverPopup()
	{
		// The popup, banner and game-over music arrive one second after onGameEnd.
		yield return new WaitForSeconds(1.0f);
		
		GoogleADS.instance.ShowBannerAds();
		SoundManager.instance.play_bgm("bgm_over");
		PopupManager.instance.ShowPopup("GameOverPopup");
	}
	
	#endregion

	#region Common Data

	/// <summary>
	/// Returns false while the entity is already in the Chance state, so a new chance cannot start
	/// during one; otherwise the entity's chance flag must be set and the roll must pass.
	/// </summary>
	public bool isChance(AbstractEntity behaviour, int chanceValue)
	{
		if(behaviour.state == eCharState.Chance) 
			return false;
		
		bool isChance = ( behaviour.chance && checkRandom(chanceValue) );

		return isChance;
	}
	
	public bool checkRandom(int value)
	{
		// Unity's integer Range excludes its upper bound, so the roll is 0 to 100; a value of 30
		// passes on 0 to 29, which is 30 of 101 outcomes, and a value of 0 never passes.
		int randomValue = Random.Range(0, 101);
		return ( randomValue < value );
	}

	#endregion

	GameObject GetPlayerObject(string name)
	{
		return playerObj.transform.Find(name).gameObject;
	}

	void Quit () {
		Application.Quit();
	}

	public void weather()
	{
		// Picks 0, 1 or 2 as the effect type; the effect object is shown only while the weather
		// option equals 1.
		int index = Random.Range (0, 3);
		weatherIndex = index;

		weatherObj = FxManager.instance.play_Fx ((eFxType)index);
		applyWeather ();
	}

	public void applyWeather()
	{
		// Can be called again after an option change to show or hide the current effect.
		if (weatherObj != null) {
			weatherObj.SetActive(GameData.optionWeather == 1);
		}
	}

	public void applySound()
	{
		SoundManager.instance.apply_bgm ();
		SoundManager.instance.apply_sfx ();
	}

	public void showVibrate()
	{
		if (GameData.optionVibrate == 1) {
			Handheld.Vibrate();
		}
	}

	#region Data

	public bool isEndingStage()
	{
		// A stage missing from the table counts as not being an ending.
		StageData data = TableManager.instance.getStageData (GameData.stageLevel);

		if (data != null) {
			return data.ending;
		}

		return false;
	}

	public bool isFinalEndingStage()
	{
		StageData data = TableManager.instance.getStageData (GameData.stageLevel);

		if (data != null) {
			return data.finalEnding;
		}
		
		return false;
	}

	#endregion

	#region 행동

	/// <summary>
	/// Returns null when no enemy qualifies, but an empty list for skill types other than the two
	/// handled below.
	/// </summary>
	public List<GameObject> getSkillTargets(eSkillType skillType)
	{
		List<GameObject> targetList = new List<GameObject> ();
		GameObject[] enemyList = GameObject.FindGameObjectsWithTag ("Enemy");
		for (int i = 0; i < enemyList.Length; i++) {
			Transform enemy = enemyList[i].transform;
			
			// Only objects tagged Enemy and named exactly "Monster" count; those below y = -1 are
			// skipped as well.
			if( !enemy.name.Equals("Monster") )
				continue;
			
			if( enemy.position.y < -1.0f )
				continue;
			
			// Idle, state 0, is treated as dead.
			if( enemyList[i].GetComponent<AbstractEntity>().state == eCharState.Idle )
				continue;
			
			targetList.Add ( enemyList[i].gameObject );
		}

		if (targetList.Count == 0)
			return null;

		List<GameObject> resultList = new List<GameObject> ();

		switch (skillType) {
		case eSkillType.ThunderMagic:
			// Thunder hits the monster with the smallest x and every target within 1 unit of it,
			// including itself at distance 0; e.g. monsters at x 2.0, 2.5 and 4.0 on one row give
			// the first two.
			GameObject frontMonster = targetList [0];
			for (int i = 0; i < targetList.Count; i++) {
				if (frontMonster.transform.position.x > targetList [i].transform.position.x) {
					frontMonster = targetList [i]; 
				}
			}

			for (int i = 0; i < targetList.Count; i++) {
				float distance = Vector3.Distance(frontMonster.transform.position, targetList[i].transform.position);
				if (distance < 1) {
					resultList.Add(targetList[i]);
				}
			}

			break;
		case eSkillType.IceFreeze:
			for (int i = 0; i < targetList.Count; i++) {
				resultList.Add (targetList[i]);
			}

			break;
		}

		return resultList;
	}

	#endregion

	public void checkTutorial(eTutorialID id)
	{
		// A stored value of 1 marks the tutorial as seen.
		if (GameData.getTutorial (id) == 1)
			return;

		StartCoroutine (coroutineTutorial (id));
	}

	private IEnumerator coroutineTutorial(eTutorialID id)
	{
		yield return new WaitForSeconds (1.0f);
		// Input is blocked from 1 to 2 seconds after the call, through the flag that InputManager
		// checks each frame.
		InputManager.instance.banInput = true;
		TutorialManager.instance.showTutorial (id, null);
		yield return new WaitForSeconds (1.0f);
		InputManager.instance.banInput = false;
	}
}
