/*
 * Holds camera effects shared across the game. A static vortex event is raised through
 * OnVortexEffect, and static helpers shake the main camera through iTween. While enabled, the
 * instance subscribes to the level's game-over event and the vortex event, and it unsubscribes on
 * disable.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

    public Color glowColor;

    public delegate void VortexEffectHandler(bool isShow);
    public static event VortexEffectHandler _vortexEffect;

    public static void OnVortexEffect(bool isShow)
    {
        // Invokes listeners only when at least one has subscribed, so raising the event with none
        // is harmless.
        if(_vortexEffect!=null)
        {
            _vortexEffect(isShow);
        }
    }

    public static void CameraNoise()
    {
        // The small shake moves up to 0.1 units in x and y for 0.5 s; the big one moves 0.25 units
        // for 0.65 s.
        iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f, 0.1f, 0), 0.5f);
    }
    
    public static void CameraNoiseBig()
    {
        iTween.ShakePosition(Camera.main.gameObject , new Vector3(0.25f , 0.25f , 0) , 0.65f);
    }

    void Reset()
    {
        // Unity calls Reset in the editor when the component is reset, and this puts the main
        // camera back at the origin.
        Camera.main.transform.position = Vector3.zero;
    }

    void Awake()
    {
    }

    void OnEnable()
    {
        Manager.Level._gameOver += Handle_gameOver;
        _vortexEffect += Handle_vortexEffect;
    }

    void Handle_vortexEffect(bool isShow)
    {
    }

    void Handle_gameOver()
    {
    }

    void OnDisable()
    {
        // Removes exactly what OnEnable added, so the static events do not keep calling a disabled
        // instance.
        Manager.Level._gameOver -= Handle_gameOver;
        _vortexEffect -= Handle_vortexEffect;
    }
}
