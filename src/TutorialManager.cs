/*
 * Shows tutorial steps as a list of objects, one at a time, and advances on each click while input
 * is not banned. Each tutorial runs at most once: it is skipped if already marked done, and it
 * pauses the game while shown. After the last step it resumes the game, marks itself done and
 * calls the optional callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TutorialManager : MonoSingleton<TutorialManager> {
	[System.Serializable]
	public struct tutorialData{
		public eTutorialID id;
		public List<GameObject> list;
	}

	[SerializeField]
	private List<tutorialData> tutorialList;
	private int currentIndex = 0;
	private tutorialData currentData;

	private bool isTutorial = false;
	
	public bool IsTutorial {
		get {
			return isTutorial;
		}
	}
	
	private Action onCallBack;

	public override void Init(){
	}

	void Update(){
		if(MonoSingleton<InputManager>.instance.banInput){
			return;
		}

		if(!isTutorial){
			return;
		}

		if(Input.GetMouseButtonDown(0)){
			nextTutorial();
		}
	}

	public void showTutorial(eTutorialID id,Action callBack = null){
		if(isTutorial){
			return;
		}
		if(GameData.getTutorial(id) == 1){
			return;
		}

		// When no entry matches, List.Find returns a default struct whose list is null, so an
		// unknown id also returns here.
		var data = getTutorialData(id);
		if(data.list == null || data.list.Count <= 0){
			return;
		}
		onCallBack = callBack;

		MonoSingleton<GameManager>.instance.onGamePause(false);
		isTutorial = true;
		currentData = data;
		currentIndex = 0;
		currentData.list [currentIndex].SetActive (true);
	}

	void hideTutorial(){
		isTutorial = false;
		MonoSingleton<GameManager>.instance.onGameResume();
		GameData.setTutorial (currentData.id, 1);
		if(onCallBack != null){
			onCallBack();
		}
	}

	void nextTutorial(){
		currentData.list [currentIndex].SetActive (false);
		currentIndex++;

		if(currentData.list.Count <= currentIndex){
			hideTutorial ();
			return;
		}

		currentData.list [currentIndex].SetActive (true);
	}

	tutorialData getTutorialData(eTutorialID id){
		return tutorialList.Find (o => o.id == id);
	}
}
