/*
 * Shows the diamond count and gives each stat entry a callback. After a stat change the callback
 * redraws the count and broadcasts hud_update, so the in-game HUD refreshes too.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AttributePopup : BasePopup {
	public Text _dia;
	public List<StatPoint> _statList = new List<StatPoint>();
	
	public override void onCreate(Intent it){
		for(int i =0;i<_statList.Count;i++){
			_statList[i].initData(onCallback);
		}
		_dia.text = string.Format ("<color=white>{0}</color>", GameData.itemDia);
	}

	void onCallback(){
		_dia.text = string.Format ("<color=white>{0}</color>", GameData.itemDia);
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message ("hud_update", null));
	}

	public override void onClose(){
		MonoSingleton<PopupManager>.instance.ClosePopup ();
	}
}
