/*
 * On Start, unless SlashTools.cancelLocalization is set, walks every entry in languages. An entry
 * whose language equals Application.systemLanguage loads the Resources font "Font/<system
 * language>" onto the Text and passes the Text through its GetText. Entries with enableTest skip
 * the language check and only apply GetText.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Change Text to custom fonts
/// </summary>
[AddComponentMenu("SlashTool/Global/FontSwitch")]
public class FontSwitch : MonoBehaviour
{
    public bool disable;
    public List<MyLanguages> languages;
    private Text text;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void Start()
    {
        if (!SlashTools.cancelLocalization)
        {
            for (int i = 0; i < languages.Count; i++)
            {
                if (!languages[i].enableTest)
                {
                    if (Application.systemLanguage == languages[i].language)
                    {
                        text.font = Resources.Load<Font>("Font/" + Application.systemLanguage);
                        text = languages[i].GetText(text);
                    }
                }
                else
                {
                    text = languages[i].GetText(text);
                }
            }
        }
    }
}
