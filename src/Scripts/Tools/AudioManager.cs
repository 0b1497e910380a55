/*
 * Plays sounds by name from the Audio folder of Resources. Each effect gets its own object, which
 * removes itself once the sound is done, while menu music shares one source that is kept across
 * scene loads.
 */
using UnityEngine;

//按名称播放音效和音乐
public static class AudioManager
{
    static AudioSource music;

    //loop为true时循环播放seconds秒
    public static void OnAudioPlay(string clip, float volume = 1, float pitch = 1, bool loop = false, float seconds = 0)
    {
        AudioSource source = new GameObject("Audio " + clip).AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>("Audio/" + clip);
        source.volume = volume;
        source.pitch = pitch;
        source.loop = loop;
        source.Play();
        // A looping sound lasts the given seconds, otherwise the clip's length divided by pitch,
        // so a 2 s clip at pitch 2 is removed after 1 s.
        Object.Destroy(source.gameObject, loop ? seconds : source.clip.length / pitch);
    }

    public static void OnSwitchMenuMusic(string clip, float volume = 1)
    {
        if (!music)
        {
            music = new GameObject("Music").AddComponent<AudioSource>();
            Object.DontDestroyOnLoad(music.gameObject);
        }
        music.clip = Resources.Load<AudioClip>("Audio/" + clip);
        music.volume = volume;
        music.loop = true;
        music.Play();
    }
}
