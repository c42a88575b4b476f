/*
 * Popup for cloud save and load that shows either a login button or a logout button, depending on
 * the Play Games login state. Save and load are passed to the cloud manager. Login and logout go
 * to the Play Games manager, and then the buttons are redrawn.
 */
using UnityEngine;

public class CloudSavePopup : BasePopup {
	public GameObject _loginButton;
	public GameObject _logoutButton;

	public override void onCreate(Intent it){
		refreshLogin ();
	}

	public override void onClose(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		MonoSingleton<PopupManager>.instance.ClosePopup ();
	}

	public void onSaveClick(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		MonoSingleton<CloudManager>.instance.onCloudSave ();
	}

	public void onLoadClick(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		MonoSingleton<CloudManager>.instance.onCloudLoad ();
	}

	public void onLogoutClick(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		MonoSingleton<GPGSManager>.instance.Logout ();
		refreshLogin ();
	}

	public void onLoginClick(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		// The buttons are redrawn only when login succeeds; on failure the login button stays
		// shown.
		MonoSingleton<GPGSManager>.instance.Login ((result)=>{
			if(!result){
				return;
			}
			
			refreshLogin();
		});
	}

	void refreshLogin(){
		bool isLogin = MonoSingleton<GPGSManager>.instance.isLogin;
		_loginButton.SetActive (!isLogin);
		_logoutButton.SetActive (isLogin == true);
	}
}
