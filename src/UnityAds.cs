/*
 * Wraps Unity Ads rewarded videos: initializes on Awake, shows the rewardedVideo placement, and
 * passes the result to the caller's callback only when the ad is watched to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class UnityAds : MonoSingleton<UnityAds> {
	public string _adsID = "YOUR_UNITY_ADS_GAME_ID";

	public bool _testMode = false;

	private Action<ShowResult> onCallback;
	
	ShowOptions option = new ShowOptions();

	void Awake(){
		Init ();
	}
	
	public override void Init(){
		Advertisement.Initialize(_adsID, _testMode);
	}

	public void OnShowAds(Action<ShowResult> callBack){
		// When no ad is ready it returns without calling the callback, so the caller gets no
		// reply.
		if(Advertisement.IsReady("rewardedVideo") == false){
			return;
		}
		
		option.resultCallback = HandleShowResult;
		onCallback = callBack;
		
		Advertisement.Show("rewardedVideo",option);
	}
	
	void HandleShowResult (ShowResult result){
		switch (result){
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			if(onCallback != null){
				onCallback(result);
			}
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
