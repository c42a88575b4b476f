/*
 * Shows a speech bubble with a random localized line and hides it after Constants.hideSpeechTime
 * seconds. While a bubble is showing, further init calls are ignored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;


public class Speech : MonoBehaviour
{
    public TextMesh _speech;
    Transform _target;

    public void init(Transform target)
    {
        if (gameObject.activeSelf)
        {
            return;
        }

        _target = target;
        showSpeech(true);

        int count = MonoSingleton<TableManager>.instance.speechTable.count;
        // The integer form of Random.Range excludes the maximum, so a count of 5 yields ids 1 to
        // 5.
        int random = Random.Range(1, count + 1);
        var data = MonoSingleton<TableManager>.instance.speechTable.getData(random);

        Debug.Log(data.speechID);

        // The language is set from the saved option before each lookup.
        LanguageManager.Instance.ChangeLanguage(GameData.optionLanguage);
        _speech.text = LanguageManager.Instance.GetTextValue(data.speechID);

        StartCoroutine("onSpeechDestory");
    }

    IEnumerator onSpeechDestory()
    {
        yield return new WaitForSeconds(MonoSingleton<Constants>.instance.hideSpeechTime);
        showSpeech(false);
    }

    void showSpeech(bool show)
    {
        gameObject.SetActive(show);
    }



}
