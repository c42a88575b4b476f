/*
 * Shows one active buff as an icon whose overlay fills up while the buff lasts. When the buff's
 * applyTime runs out, it hides both images and reports the icon's index through the stored
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class BuffIcon : MonoBehaviour {

	public Image _imgIcon;
	public Image _imgFilled;

	System.Action<int> _callBack;
	int _buffIndex;

	float coolTime = 60f;
	float leftTime = 60f;

	public void initData(SkillData data, int index, System.Action<int> callBack)
	{
		gameObject.SetActive(true);

		_imgIcon.sprite = ResourceUtils.SkillImageLoad(data.skillType.ToString());
		_imgIcon.gameObject.SetActive(true);

		_imgFilled.sprite = _imgIcon.sprite;
		_imgFilled.gameObject.SetActive(true);

		_callBack = callBack;
		_buffIndex = index;

		coolTime = data.applyTime;
		leftTime = data.applyTime;
		StartCoroutine("onApplyBuff", data.applyTime);
		
	}

	IEnumerator onApplyBuff(float applyTime)
	{
		yield return new WaitForSeconds(applyTime);

		_imgIcon.gameObject.SetActive(false);
		_imgFilled.gameObject.SetActive(false);

		if(_callBack != null)
		{
			_callBack(_buffIndex);
		}
	}

	void Update()
	{
		if(leftTime > 0f)
		{
			leftTime -= Time.deltaTime;
			if (leftTime < 0f)
			{
				leftTime = 0f;
			}

			// The fill grows from 0 to 1 as time passes. With applyTime 10 and 4 s gone, leftTime
			// is 6, so percent is 1 - 0.6 = 0.4.
			float percent = 1f - (leftTime/ coolTime);
			_imgFilled.fillAmount = percent;
		}
	}
}
