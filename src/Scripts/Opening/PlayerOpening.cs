/*
 * Runs the player's title-screen entrance. Awake freezes game time, and Update ramps it back to
 * full speed. Start dresses the skeleton, plays Opening then Idle, slides the character to
 * targetPos and begins the logo drop. A "Cross" Spine event fires the effect, a camera shake and
 * sounds, then pauses the character's tween and animation for one second.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class PlayerOpening : MonoBehaviour {

    SkeletonAnimation ani;
    public Transform targetPos;
    public ParticleSystem effect;
    public Transform logo;
    public Sprite cnSprite;
    public GameObject qqNumber;

    void Awake()
    {
        ani = GetComponentInChildren<SkeletonAnimation>();
        logo.transform.localScale = Vector3.zero;
        // Time starts at zero and Update adds 0.05 per frame, so full speed returns after about
        // twenty frames.
        Time.timeScale = 0.0f;
        
        if(Application.systemLanguage == SystemLanguage.Chinese)
        {
            // The extra number object is shown only when the system language is Chinese.
            qqNumber.SetActive(true);
        }

        else
        {
            qqNumber.SetActive(false);
        }
    }


    IEnumerator Pause()
    {
        yield return new WaitForSeconds(1.0f);
        ani.timeScale = 1;
        HOTween.Play(transform);
    }

    void OnDisable()
    {
        // Unsubscribes the handler added in Start so the Spine state does not call back into a
        // disabled component.
        ani.state.Event -= HandleEvent1;
    }

    // Use this for initialization
    void Start()
    {
        if(Application.systemLanguage == SystemLanguage.Chinese && !SlashTools.cancelLocalization)
        {
            // The Chinese logo sprite is used only for Chinese systems while localization is not
            // cancelled.
            logo.GetComponentInChildren<SpriteRenderer>().sprite = cnSprite;
        }

        ani.state.Event += HandleEvent1;
        // Fixes the entrance outfit by setting the hat, weapon and shield attachment slots by
        // name.
        ani.skeleton.SetAttachment("Hat", "CoolMask");
        ani.skeleton.SetAttachment("Weapon", "SwordOfWar");
        ani.skeleton.SetAttachment("Shield", "OrcShield01");

        ani.state.SetAnimation(0, "Opening", false);
        ani.state.AddAnimation(0, "Idle", true, 0.0f);

        HOTween.To(transform, 0.85f, new TweenParms().Prop("position", targetPos.position).Ease(EaseType.EaseOutSine)
        .OnStepComplete(BodyDropSound));

        StartCoroutine(LogoPlay());
    }

    void HandleEvent1(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "Cross")
        {
            effect.Play();
            CameraManager.CameraNoise();
            AudioManager.OnAudioPlay("SwordShing", 0.5f, 1.2f, false, 0.0f);
            // Besides the shared sound, this plays the AudioSource on this object, which must have
            // one.
            GetComponent<AudioSource>().Play();
            HOTween.Pause(transform);
            // The coroutine waits before it acts, so starting it before zeroing timeScale does not
            // change the one-second pause.
            StartCoroutine(Pause());
            ani.timeScale = 0;
        }
    }

    void BodyDropSound()
    {
    }

    IEnumerator LogoPlay()
    {
        // WaitForSeconds uses scaled time, so while the start-up ramp is still below 1 this wait
        // takes longer in real time.
        yield return new WaitForSeconds(0.3f);
        logo.transform.localScale = Vector3.one * 2.0f;

        Vector3 scaleSize = Vector3.one;
        // Near-4:3 screens land the logo at 0.85 scale instead of 1, starting from the 2x pop set
        // above.
        if(Screen.width / 4 == Screen.height / 3)
        {
            scaleSize = Vector3.one * 0.85f;
        }

        HOTween.To(logo, 0.2f, new TweenParms().Prop("localScale" , scaleSize).Ease(EaseType.EaseInBack)
                            .OnStepComplete(LogoDropSound));
    }

    void LogoDropSound()
    {
        AudioManager.OnAudioPlay("StoneDrop", 0.65f, 1f, false, 0.0f);
    }

    void Update()
    {
        // Update still runs while timeScale is 0, which is what lets this ramp undo the freeze
        // from Awake.
        Time.timeScale += 0.05f;

        if(Time.timeScale >= 1.0f)
        {
            Time.timeScale = 1.0f;
        }
    }
}
