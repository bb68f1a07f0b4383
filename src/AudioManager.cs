/*
 * Plays, stops and pitches audio clips by index, where index i is the AudioSource on the i-th
 * child of this persistent singleton's transform. Awake collects those sources in child order, so
 * callers and the child order must agree. A mute flag kept in PlayerPrefs under SILENCE is read on
 * every play, looping-effect and pitch call, so it survives between sessions. Each public method
 * first rejects an index outside the child count.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : PersistentSingleton<AudioManager>
{
    public const string SILENCE = "SILENCE";
    public List<AudioSource> audioSourceList = new List<AudioSource>();

    protected override void Awake()
    {
        base.Awake();
        // The list is filled once, here; children added later get no index.
        _fillList();
    }

    private void _fillList()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Collection stops at the first child without an AudioSource, so the list then holds
            // only the children before it.
            if (!transform.GetChild(i).GetComponent<AudioSource>())
            {
                Debug.LogError("没有AudioSource组件");
                return;
            }

            audioSourceList.Add(transform.GetChild(i).GetComponent<AudioSource>());
        }
    }

    public void setAudioSilence(bool isSilence)
    {
        if (isSilence)
        {
            PlayerPrefs.SetInt(SILENCE, 1);
            // Muting pauses every source; unmuting only clears the flag and resumes nothing.
            for (int i = 0; i < transform.childCount; i++)
            {
                audioSourceList[i].Pause();
            }
        }
        else
        {
            PlayerPrefs.SetInt(SILENCE, 0);
        }
    }

    public void playWhichClip(int which)
    {
        if (which < 0 || which >= transform.childCount)
        {
            Debug.LogError("找不到这个声音");
            return;
        }

        if (PlayerPrefs.GetInt(SILENCE, 0) == 1)
        {
            return;
        }

        // A clip that is already playing is left alone rather than restarted.
        if (audioSourceList[which].isPlaying)
        {
            return;
        }

        audioSourceList[which].Play();
    }

    public void stopWhichClip(int which)
    {
        if (which < 0 || which >= transform.childCount)
        {
            Debug.LogError("找不到这个声音");
            return;
        }

        audioSourceList[which].Stop();
    }

    public void pauseWhichClip(int which)
    {
        if (which < 0 || which >= transform.childCount)
        {
            Debug.LogError("找不到这个声音");
            return;
        }

        audioSourceList[which].Pause();
    }

    public void soundEffectPlay(bool open, int which)
    {
        if (which < 0 || which >= transform.childCount)
        {
            Debug.LogError("找不到这个声音");
            return;
        }

        if (PlayerPrefs.GetInt(SILENCE, 0) == 1)
        {
            return;
        }

        if (open)
        {
            audioSourceList[which].loop = true;
            audioSourceList[which].Play();
        }
        else
        {
            // Closing resets loop and sets pitch back to 0.8, the base that pitchController adds
            // to.
            audioSourceList[which].Stop();
            audioSourceList[which].loop = false;
            audioSourceList[which].pitch = 0.8f;
        }
    }

    public void pitchController(float vol, int which)
    {
        if (which < 0 || which >= transform.childCount)
        {
            Debug.LogError("找不到这个声音");
            return;
        }

        if (PlayerPrefs.GetInt(SILENCE, 0) == 1)
        {
            return;
        }

        // Pitch spans 0.8 to 1.8: vol 0.5 gives 1.3, and vol 3 is clamped to 1, giving 1.8.
        audioSourceList[which].pitch = 0.8f + Mathf.Clamp(vol, 0, 1);
    }
}
