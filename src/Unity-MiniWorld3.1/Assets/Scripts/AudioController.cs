/*
 * Plays sound effects and looping music, keeping one child AudioSource per name that is created on
 * first use and reused afterwards. The object survives scene loads. All music uses the single name
 * BGM, so a new track restarts that one source instead of layering a second.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoSingleton<AudioController>
{
    Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 每个音效名一个音源，重复播放时重新开始而不叠加
    /// </summary>
    public void AudioPlay(string name, string clip)
    {
        Play(name, clip, false);
    }

    public void BGMPlay(string clip)
    {
        Play("BGM", clip, true);
    }

    void Play(string name, string clip, bool loop)
    {
        if (!sources.ContainsKey(name))
        {
            GameObject source = new GameObject(name);
            source.transform.SetParent(transform);
            sources[name] = source.AddComponent<AudioSource>();
        }
        sources[name].clip = Resources.Load("Audio/" + clip) as AudioClip;
        sources[name].loop = loop;
        sources[name].Play();
    }
}
