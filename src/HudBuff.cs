using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Passes buff expiry back up to the caller, each icon to the callback of its own buff.
/// </summary>
public class HudBuff : MonoBehaviour {

    public List<BuffIcon> _iconList = new List<BuffIcon>();
	Dictionary<int, System.Action> _callBack = new Dictionary<int, System.Action>();

	public void addBuff(SkillData data, int index, System.Action callBack)
	{
		if(data == null)
		{
			return;
		}
		
		_callBack[index] = callBack;
		// The index picks the icon slot and must be within _iconList.
		_iconList[index].initData(data, index, removeBuff);
	}

	void removeBuff(int index)
	{
		if (_callBack[index] != null)
		{
			_callBack[index]();
		}
	}
}
