using UnityEngine;

public class CreditsPanel : BasePanel {
	void Start(){
		panelName = "Credits";
	}

	/// <summary>
	/// Any touch returns to the menu, once when the finger comes down.
	/// </summary>
	void Update(){
		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began){
			MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_mainClick");
			MonoSingleton<FadeManager>.instance.LoadLevel("Menu",1);
		}
	}
}
