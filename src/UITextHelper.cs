/*
 * Shows the localized string for languageKey in this object's Text, refreshing it on each language
 * change the manager reports.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UITextHelper : MonoBehaviour {
    [SerializeField]
    private string languageKey;
    private Text label;

    void Awake()
    {
        label = GetComponent<Text>();
        
        // Subscribing before ChangeLanguage lets this label receive the change made here.
        LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
        LanguageManager.Instance.ChangeLanguage(GameData.optionLanguage);
    }

    void OnDestroy()
    {
        LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
    }

    void OnChangeLanguage(LanguageManager language)
    {
        label.text = language.GetTextValue(languageKey);
    }
}
