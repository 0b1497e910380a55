/*
 * Inspector record pairing a SystemLanguage with a localized name and multi-line info text.
 */
using UnityEngine;

[System.Serializable]
public class InfoLocalizations
{
    public SystemLanguage language;
    public string name;
    [TextArea]
    public string info;
}
