/*
 * Hides the child fire particles while the level info panel is open and shows them again when it
 * closes, using MenuManager events subscribed only while enabled.
 */
using UnityEngine;

public class LevelBossFire : MonoBehaviour
{
    ParticleSystem fire;
    void Awake()
    {
        // Only the first ParticleSystem found among the children is toggled.
        fire = GetComponentInChildren<ParticleSystem>();
    }

    void OnEnable()
    {
        MenuManager._levelInfo += Handle_levelInfo;
        MenuManager._levelInfoClose += Handle_levelInfoClose;
    }

    void Handle_levelInfoClose()
    { 
        fire.gameObject.SetActive(true);
    }

    void Handle_levelInfo(LevelInfos info)
    {
        fire.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        MenuManager._levelInfo -= Handle_levelInfo;
        MenuManager._levelInfoClose -= Handle_levelInfoClose;
    }
}
