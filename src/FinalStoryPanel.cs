/*
 * Plays three story texts in sequence and then activates the final story scene; the skip button
 * goes straight to the game scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FinalStoryPanel : BasePanel {
	public List<Text> storyList = new List<Text>();
	public FinalStoryScene storyScene;

	void Start () {
		onStory01 ();
	}

	/// <summary>
	/// Each step snaps the text to alpha 0 and fades it in over one second. Three seconds after the
	/// step starts it fades out over one second, so the text is fully visible for about two
	/// seconds. When the fade-out completes, the text is hidden and the next step starts.
	/// </summary>
	void onStory01(){
		storyList[0].gameObject.SetActive(true);
		LeanTween.alphaText (storyList[0].rectTransform, 0, 0);
		LeanTween.alphaText (storyList[0].rectTransform, 1f, 1);
		LeanTween.delayedCall (3f, () => {
			LeanTween.alphaText (storyList[0].rectTransform, 0, 1).onComplete = () => {
				storyList[0].gameObject.SetActive(false);
				onStory02();
			};
		});
	}

	void onStory02(){
		storyList[1].gameObject.SetActive(true);
		LeanTween.alphaText (storyList[1].rectTransform, 0, 0);
		LeanTween.alphaText (storyList[1].rectTransform, 1f, 1);
		LeanTween.delayedCall (3f, () => {
			LeanTween.alphaText (storyList[1].rectTransform, 0, 1).onComplete = () => {
				storyList[1].gameObject.SetActive(false);
				onStory03();
			};
		});
	}

	void onStory03(){
		storyList[2].gameObject.SetActive(true);
		LeanTween.alphaText (storyList[2].rectTransform, 0, 0);
		LeanTween.alphaText (storyList[2].rectTransform, 1f, 1);
		LeanTween.delayedCall (3f, () => {
			LeanTween.alphaText (storyList[2].rectTransform, 0, 1).onComplete = () => {
				storyList[2].gameObject.SetActive(false);
				onStoryFinish();
			};
		});
	}

	/// <summary>
	/// Cancelling all tweens stops any pending delayed call or completion from advancing the
	/// sequence once the scene load begins.
	/// </summary>
	public void onSkipClick(){
		LeanTween.cancelAll ();
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		MonoSingleton<FadeManager>.instance.LoadLevel ("InGame", 1);
	}

	public void onStoryFinish(){
		storyScene.gameObject.SetActive (true);
		storyScene.initData ();
	}
}
