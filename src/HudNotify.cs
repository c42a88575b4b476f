/*
 * Shows a localized one-line notice for a notify type and hides it after one second. A new notice
 * restarts the timer, so each message stays up for the full delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SmartLocalization;

public class HudNotify : MonoBehaviour {

    public Text _txtNotify;
    Coroutine _coroutine;
    float _delayTime = 1f;

    public void showNotify(eNotifyType type)
    {
        gameObject.SetActive(true);
        _txtNotify.text = getNotify(type);

        // Stopping the pending hide keeps an earlier timer from closing the newer message early.
        if (_coroutine != null)
        {
            StopCoroutine(_coroutine);
        }

        _coroutine = StartCoroutine("hideNotify");
    }

    IEnumerator hideNotify()
    {
        yield return new WaitForSeconds(_delayTime);

        gameObject.SetActive(false);
        _coroutine = null;
    }

    string getNotify(eNotifyType type)
    {
        // Types without a case return an empty string, so the panel still opens but shows no text.
        string notify = string.Empty;

        switch (type)
        {
            case eNotifyType.Full_Hp:
                notify = getLanguageText("text_notify_fullHp");
                break;
            case eNotifyType.Full_Mp:
                notify = getLanguageText("text_notify_fullMp");
                break;
            case eNotifyType.Lack_Mp:
                notify = getLanguageText("text_notify_lackMp");
                break;

            case eNotifyType.Lack_ItemHp:
                notify = getLanguageText("text_notify_lackItemHp");
                break;
            case eNotifyType.Lack_ItemMp:
                notify = getLanguageText("text_notify_lackItemMp");
                break;
            case eNotifyType.Lack_ItemKey:
                notify = getLanguageText("text_notify_lackItemKey");
                break;
            case eNotifyType.None_Target:
                notify = getLanguageText("text_notify_none_target");
                break;
        }
        return notify;
    }

    public string getLanguageText(string id)
    {
        // Looks up the id through the SmartLocalization LanguageManager.
        return LanguageManager.Instance.GetTextValue(id);
    }
}
