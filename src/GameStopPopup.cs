/*
 * Shows an optional message from the Intent and closes through the PopupManager without playing a
 * sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameStopPopup : BasePopup
{
	public Text _message;

	public override void onCreate(Intent it)
	{
		if (it.Contains("MESSAGE"))
		{
			_message.text = (string)it["MESSAGE"];
		}
	}

	public override void onClose()
	{
		MonoSingleton<PopupManager>.instance.ClosePopup();
	}
}
