using UnityEngine;

public class CreditsPanel : BasePanel {
	void Start(){
		panelName = "Credits";
	}

	/// <summary>
	/// Any touch returns to the menu, and it fires again on every frame the touch is held.
	/// </summary>
	void Update(){
		if(Input.touchCount > 0){
			MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_mainClick");
			MonoSingleton<FadeManager>.instance.LoadLevel("Menu",1);
		}
	}
}
