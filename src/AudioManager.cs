/*
 * Keeps one audio player that lives across scenes, finds clips by name in clipList, and plays
 * music on one AudioSource and effects on another. Call SetBGM before PlayBGM. Play and stop both
 * kill any running DOTween fade on the music source first, so a new call replaces an unfinished
 * fade instead of racing it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Plays the background music and the effects by clip name; lives across scenes, and a second copy
/// destroys itself.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource bgmChannel;
    public AudioSource effectChannel;
    public List<AudioClip> clipList;

    private void Awake()
    {
        // The first instance wins. A later copy destroys its own object and returns before it can
        // overwrite Instance.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private AudioClip GetClip(string _name)
    {
        for (int i = 0; i < clipList.Count; i++)
        {
            // This is a linear search by asset name, and the first match wins if names repeat. A
            // miss logs a warning, and PlayEffect then skips playing.
            if (clipList[i].name == _name)
                return clipList[i];
        }

        Debug.LogWarning("No audio clip " + _name);
        return null;
    }

    public void SetBGM(string _name)
    {
        bgmChannel.clip = GetClip(_name);
    }

    public void PlayBGM(bool _isFade, float _sec)
    {
        bgmChannel.DOKill();
        bgmChannel.loop = true;
        bgmChannel.Play();

        if (_isFade)
        {
            bgmChannel.volume = 0f;
            bgmChannel.DOFade(1f, _sec);
        }
        else
        {
            bgmChannel.volume = 1f;
        }
    }

    public void StopBGM(bool _isFade, float _sec)
    {
        bgmChannel.DOKill();

        if (_isFade)
        {
            // Stop runs only when the fade completes. The next PlayBGM or StopBGM kills the tween
            // first, so this callback does not fire for that fade.
            bgmChannel.DOFade(0f, _sec).OnComplete(() => bgmChannel.Stop());
        }
        else
        {
            bgmChannel.Stop();
        }
    }

    public void PlayEffect(string _name)
    {
        AudioClip clip = GetClip(_name);
        if (clip != null)
            effectChannel.PlayOneShot(clip);
    }
}
