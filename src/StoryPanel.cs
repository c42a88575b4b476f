/*
 * Opening story screen: skipping cancels all running tweens and goes to character selection, and
 * finishing the story activates the story scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryPanel : BasePanel {
	public StoryScene storyScene;
	
	bool _loadLevel = false;

	void Start () {
		panelName = "Story";
	}

	public void onSkipClick(){
		LeanTween.cancelAll ();
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		MonoSingleton<FadeManager>.instance.LoadLevel ("IntroGame", 1);
	}

	public void onStoryFinish(){
		storyScene.gameObject.SetActive (true);
		storyScene.initData ();
	}
}
