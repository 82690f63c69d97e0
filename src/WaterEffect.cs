/*
 * Plays a 100-frame water animation on the skybox material. It loads each frame texture from
 * Resources at about 30 frames per second and sets it as _WaterMask.
 */
using Client.Util;
using UnityEngine;

public class WaterEffect : MonoBehaviour
{
    const int _totalWaterTextureNum = 100;

    private Material _material;
    private int _textureIndex = 0;
    private float _counter = 0;
    private int deltaStep = 1;
    private float _frameInterval = 1 / 30.0f;

    // Use this for initialization
    void Awake()
    {
        _material = RenderSettings.skybox;
    }

    void Start()
    {
        _LoadWaterTexture();
    }

    // Update is called once per frame
    void Update()
    {
        if (_counter > _frameInterval)
        {
            _counter = 0;
            _textureIndex = (_textureIndex + deltaStep) % _totalWaterTextureNum;
            _LoadWaterTexture();
            if (_textureIndex == _totalWaterTextureNum - 1)
            {
                // A step of 99 modulo 100 moves back by one: from 99, (99+99)%100 is 98. Frames
                // therefore run from 0 up to 99, back down to 0, then forward again.
                deltaStep = _totalWaterTextureNum - 1;
            }
            else if (_textureIndex == 0)
            {
                deltaStep = 1;
            }
        }
        _counter += Time.deltaTime;
    }

    private void _LoadWaterTexture()
    {
        Texture tex = Resources.Load("Textures/FrameAnimation/Water/water00" + Formatter.TwoDigit(_textureIndex)) as Texture;
        _material.SetTexture("_WaterMask", tex);
    }
}
