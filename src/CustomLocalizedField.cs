/*
 * Puts the upper-cased translation of key into the Text on the same GameObject. Start registers
 * the field with the localizer, which flushes it at once and again whenever Init sets a language.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CustomLocalizedField : MonoBehaviour 
{
    public string key;
    public CustomLocalizer localizer;

    private Text textComponent;

    private CustomLocalizer.Language currentLanguage = CustomLocalizer.Language.NOT_SET;

    void Start()
    {
        this.textComponent = this.GetComponent<Text>();
        this.localizer.RegisterField(this.GetComponent<CustomLocalizedField>());
    }

    public void Flush(CustomLocalizer.Language lang)
    {
        // Skips NOT_SET and repeats of the current language. An empty key keeps the Text's own
        // text, and only CN switches to the fallback font.
        if (this.currentLanguage != lang && lang != CustomLocalizer.Language.NOT_SET)
        {
            this.currentLanguage = lang;

            if (this.key != "")
            {
                this.textComponent.text = this.localizer.GetLocalizedString(this.key).ToUpper();
            }

            if (this.currentLanguage == CustomLocalizer.Language.CN)
            {
                this.textComponent.font = this.localizer.fallbackFont;
            }
        }
    }
}
