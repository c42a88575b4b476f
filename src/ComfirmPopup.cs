/*
 * Shows a message with either one OK button or a YES/NO pair. The text, the button layout and a
 * callback for each button all come from the Intent passed to onCreate. Each click handler plays
 * the click sound, runs its stored callback if one was given, then closes through the
 * PopupManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ComfirmPopup : BasePopup
{
	public Text _message;

	public GameObject _ok;

	public GameObject _yes;

	public GameObject _no;

	private Action _ok_call;

	private Action _yes_call;

	private Action _no_call;

	public override void onCreate(Intent it)
	{
		if (it.Contains("OK"))
		{
			_ok_call = (Action)it["OK"];
		}
		if (it.Contains("YES"))
		{
			_yes_call = (Action)it["YES"];
		}
		if (it.Contains("NO"))
		{
			_no_call = (Action)it["NO"];
		}
		if (it.Contains("MESSAGE"))
		{
			_message.text = (string)it["MESSAGE"];
		}
		// Without a TYPE key, the three buttons keep whatever active state they already had. Any
		// type other than YES_NO shows only OK.
		if (it.Contains("TYPE"))
		{
			eComfirmType type = (eComfirmType)it["TYPE"];
			if (type == eComfirmType.YES_NO)
			{
				_yes.SetActive(true);
				_no.SetActive(true);
				_ok.SetActive(false);
			}
			else
			{
				_yes.SetActive(false);
				_no.SetActive(false);
				_ok.SetActive(true);
			}
		}
	}

	public override void onClose()
	{
		MonoSingleton<PopupManager>.instance.ClosePopup();
	}

	public void onOkClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		// The callback runs before onClose, so it still sees this popup open.
		if (_ok_call != null)
		{
			_ok_call();
		}
		onClose();
	}

	public void onYesClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		if (_yes_call != null)
		{
			_yes_call();
		}
		onClose();
	}

	public void onNoClick()
	{
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_button_click");
		if (_no_call != null)
		{
			_no_call();
		}
		onClose();
	}
}
