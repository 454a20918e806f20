/*
 * Plays sound clips by name from Resources under Sound/, and does nothing while the GameSetting
 * sound value is 0. Each clip is cached by name after its first load. Playback goes through a pool
 * of AudioSource components on this object, which grows only when every pooled source is busy.
 * Stop halts whichever pooled sources are playing.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * SoundManager
 */
public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// Created in Start but never added to sourceList, so pooled playback and Stop do not use it.
    /// </summary>
    private AudioSource audioSource;
    private Dictionary<string,AudioClip> cachedAudios = new Dictionary<string, AudioClip>();
    private List<AudioSource> sourceList = new List<AudioSource>();
    // Use this for initialization
    void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySound(string audioFileName)
    {
        if(Singleton<GameSetting>.Instance.sound == 0)
        {
            return;
        }

        // A missing entry and a cached null are both loaded again, so a clip that failed to load
        // is retried on every call.
        if (!cachedAudios.ContainsKey(audioFileName) || cachedAudios[audioFileName] == null)
        {
            cachedAudios[audioFileName] = Resources.Load("Sound/"+audioFileName, typeof(AudioClip)) as AudioClip;
        }

        if (cachedAudios[audioFileName] != null)
        {
            _PlaySound(cachedAudios[audioFileName]);
        }
    }

    private void _PlaySound(AudioClip clip)
    {
        // The lock is taken on the pool list itself for the whole search and play step.
        lock (sourceList)
        {
            AudioSource audio = null;

            // The first idle source is reused. A new one is added only when all sources are busy,
            // so the pool grows to the most sounds that overlapped.
            for(int i=0;i<sourceList.Count;i++)
            {
                if( !sourceList [i].isPlaying)
                {
                    audio = sourceList [i];
                    break;
                }
            }

            if (audio == null)
            {
                audio = gameObject.AddComponent<AudioSource>();
                sourceList.Add(audio);
            }
            audio.PlayOneShot(clip,1f);
        }    
    }

    public void Stop()
    {
        for (int i = 0; i < sourceList.Count; i++) {
            if (sourceList [i].isPlaying) {
                sourceList [i].Stop ();
            }
        }
    }
}
