/*
 * Keeps a fixed pool of AudioSources on its own GameObject and plays each requested clip on the
 * first source that is not playing. Music forwards its effects here through playSound. Nothing is
 * queued: a request made while every pooled source is busy is dropped.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 音效控制类
/// </summary>
public class SoundRes : MonoBehaviour
{

    /// <summary>
    /// Empty until Start fills it, so a playSound before Start finds no source and stays silent.
    /// </summary>
    List<AudioSource> SoundSourceList = new List<AudioSource>();
    /// <summary>
    /// Set up with the same defaults as the pool but kept outside SoundSourceList, so getAS_idle
    /// never returns it.
    /// </summary>
    AudioSource gunSoundSource;

    /// <summary>
    /// Adds fifteen sources, so at most fifteen effects can sound at once.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < 15; i++)
        {
            AudioSource audio = gameObject.AddComponent<AudioSource>();
            audio.clip = null;
            audio.volume = 0.5f;
            audio.loop = false;
            SoundSourceList.Add(audio);
        }
        gunSoundSource = gameObject.AddComponent<AudioSource>();
        gunSoundSource.clip = null;
        gunSoundSource.volume = 0.5f;
        gunSoundSource.loop = false;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="ac"></param>
    /// <param name="volume"></param>
    public void playSound(AudioClip ac, float volume)
    {
        AudioSource audioS = getAS_idle();
        if (audioS != null)
        {
            audioS.clip = ac;
            audioS.volume = volume;
            audioS.loop = false;
            audioS.Play();
        }
    }
    /// <summary>
    /// 播放音效 循环
    /// </summary>
    /// <param name="ac"></param>
    /// <param name="volume"></param>
    public void playSoundLoop(AudioClip ac, float volume)
    {
        // A looping source keeps isPlaying true, so it holds one of the fifteen sources until
        // something stops it.
        AudioSource audioS = getAS_idle();
        if (audioS != null)
        {
            audioS.clip = ac;
            audioS.volume = volume;
            audioS.loop = true;
            audioS.Play();
        }
    }

    /// <summary>
    /// Scans in list order and returns the first idle source, so low-index sources are reused
    /// first; returns null when all fifteen are playing.
    /// </summary>
    AudioSource getAS_idle()
    {
        for (int i = 0; i < SoundSourceList.Count; i++)
        {
            AudioSource audioS = SoundSourceList[i];
            if (!audioS.isPlaying)
            {
                return audioS;
            }
        }
        return null;
    }
}
