/*
 * One serialized language entry; GetText writes its text into the given Text and returns that same
 * Text.
 */
using UnityEngine;
using UnityEngine.UI;

//一种语言的文字
[System.Serializable]
public class MyLanguages
{
    public bool enableTest;
    public SystemLanguage language;
    [TextArea]
    public string text;

    public Text GetText(Text target)
    {
        target.text = text;
        return target;
    }
}
