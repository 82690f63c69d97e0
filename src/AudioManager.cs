/*
 * Plays hover and click sounds through one AudioSource on an object that persists across scene
 * loads, reached through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour 
{
    public enum SceneAndioType 
    {
        Hover,
        Click
    }

    /// <summary>
    /// Each Awake overwrites this and any OnDestroy sets it to null, so it is null before the first
    /// Awake.
    /// </summary>
    public static AudioManager Instance { get; private set; }

    private AudioSource _audioSource;

    public AudioClip HoverAudio;
    public AudioClip ClickAudio;

    private Dictionary<int, string> _audioPaths = new Dictionary<int, string>();
    private Dictionary<string, AudioClip> _audios = new Dictionary<string, AudioClip>();


    void Awake()
    {
        _Init();
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void _Init()
    {
        // Expects an AudioSource on the same GameObject, which PlayAudio plays through.
        _audioSource = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    public void PlayAudio(SceneAndioType audioType, Vector3 pos) 
    {
        if(audioType == SceneAndioType.Click)
        {
            // Swapping the clip and calling Play restarts the single source, cutting off any sound
            // still playing.
            _audioSource.clip = ClickAudio;
            _audioSource.Play();
        }
        else if(audioType == SceneAndioType.Hover)
        {
            _audioSource.clip = HoverAudio;
            _audioSource.Play();
        }
    }
}
