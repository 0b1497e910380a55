/*
 * Builds a path string under Application.dataPath, with the given tag appended after a fixed
 * suffix.
 */
using UnityEngine;

/// <summary>
/// 一个存储数据的工具
/// </summary>
public class EasySaveManager : MonoBehaviour {


	public static string GetSavePath(string tag)
    {
        return Application.dataPath + "/ZZZ-TinyWOW/prefabs/Enemys/slash.txt?tag=" + tag;
    }
}
