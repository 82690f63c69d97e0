/*
 * Plays a looping 57-frame sprite animation at 12 frames a second, loading each frame from
 * Resources by a numbered path. Awake hides the object and registers the static Instance. Play
 * shows it and restarts at frame 0, and Stop hides it. While active, Update also resets
 * VideoController's hidden counter on every frame.
 */
using UnityEngine;

using Client.Util;

public class FrameAnimation: MonoBehaviour
{
    private const float _durationPerFrame = 1.0f / 12;

    public static FrameAnimation Instance {get; private set;}
	private SpriteRenderer _spriteRenderer;
    private readonly int FRAME_TOTAL_COUNT = 57;
    private GameObject _gameObject;

    private int _frameIndex = 0;

    private Counter _timeCounter = new Counter(_durationPerFrame);

    private string _spritePathPrefix = "Textures/FrameAnimation/HeadMoving/fastforward_";

    void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _gameObject = gameObject;
        Stop();

        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Update()
    {
        if (_timeCounter.Increase(Time.deltaTime))
        {
            _timeCounter.Reset();
            // After frame 56 the index wraps to 0, so with 1/12 s per frame one loop lasts 57/12,
            // about 4.75 s.
            _frameIndex = (_frameIndex + 1) % FRAME_TOTAL_COUNT;
            _LoadSprite();
        }
	    
	    if(VideoController.Instance != null)
	    {
		    VideoController.Instance.ResetHiddenCounter();
	    }
    }

    /// <summary>
    /// Uses activeInHierarchy, so this is also false when a parent is inactive.
    /// </summary>
    public bool IsPlaying{ get{ return _gameObject.activeInHierarchy; } }

    public void Play()
    {
        gameObject.SetActive(true);
		
        // Resetting the counter gives frame 0 a full interval before the first advance.
        _timeCounter.Reset();
        _frameIndex = 0;
        _LoadSprite();
    }


    public void Stop()
    {
        gameObject.SetActive(false);
    }

    private void _LoadSprite()
    {
        string path = _spritePathPrefix + Formatter.TwoDigit(_frameIndex);
        _spriteRenderer.sprite = Resources.Load<Sprite>(path);
    }
}
