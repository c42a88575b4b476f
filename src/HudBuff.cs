using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Passes buff expiry back up to the caller. Only the latest callback is kept, shared by every
/// icon.
/// </summary>
public class HudBuff : MonoBehaviour {

    public List<BuffIcon> _iconList = new List<BuffIcon>();
	System.Action _callBack;

	public void addBuff(SkillData data, int index, System.Action callBack)
	{
		if(data == null)
		{
			return;
		}
		
		_callBack = callBack;
		// The index picks the icon slot and must be within _iconList.
		_iconList[index].initData(data, index, removeBuff);
	}

	void removeBuff(int index)
	{
		if (_callBack != null)
		{
			_callBack();
		}
	}
}
