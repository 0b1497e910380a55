/*
 * Inspector record holding potion description text for one SystemLanguage.
 */
using UnityEngine;

[System.Serializable]
public class PotionLocalization
{
    public string potionInfo;
    public SystemLanguage language;
}
