/*
 * Loads a scene by name by handing it to Application.LoadLevel.
 */
using UnityEngine;

//加载场景
public static class LoadingManager
{
    public static void LoadingLevel(string scene)
    {
        Application.LoadLevel(scene);
    }
}
