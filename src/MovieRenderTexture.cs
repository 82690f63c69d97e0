/*
 * Sets the scene's ambient light from how bright the camera's view is. The camera renders into a
 * 16x16 render texture. After each render, the pixels are copied to a CPU-side texture, averaged
 * per channel and weighted into one luminance value. That value lerps
 * RenderSettings.ambientIntensity between 0.5 and 2.
 */
using UnityEngine;

public class MovieRenderTexture : MonoBehaviour {

    // private unity component
    private RenderTexture _renderTexture = null;
    private Texture2D _texture = null;
    private Camera _camera = null;
    // size for render texture
    private readonly int rtWidth = 16;
    private readonly int rtHeight = 16;
    private float minAmbientIntensity = 0.5f;
    private float maxAmbientIntensity = 2f;

    #region unity
    void Awake()
    {
        _camera = GetComponent<Camera>();

        _renderTexture = new RenderTexture(rtWidth, rtHeight, 0);
        _texture = new Texture2D(_renderTexture.width, _renderTexture.height);

        _camera.targetTexture = _renderTexture;
    }

    void OnPostRender()
    {
        // The previously active target is saved and restored afterwards, so other rendering is not
        // left reading from this texture.
        RenderTexture prevRenderTarget = RenderTexture.active;
        RenderTexture.active = _renderTexture;
        _texture.ReadPixels(new Rect(0, 0, rtWidth, rtHeight), 0, 0);
        Vector3 lumVector = CountPixelInfo();
        // Weighted sum of the channel means. For example, means (0.2, 0.5, 0.8) give 0.06 + 0.3 +
        // 0.08 = 0.44.
        float lum = (float)(0.3 * lumVector.x + 0.6 * lumVector.y + 0.1 * lumVector.z);

        // Mathf.Lerp clamps its factor to 0..1. A luminance of 0.44 gives 0.5 + 1.5 × 0.44 = 1.16.
        RenderSettings.ambientIntensity = Mathf.Lerp(minAmbientIntensity,maxAmbientIntensity, lum);
        RenderTexture.active = prevRenderTarget;
    }

    void OnDestroy()
    {
        // Both textures were made in Awake, so they are released with the component.
        _camera.targetTexture = null;
        _renderTexture.Release();
        Destroy(_renderTexture);
        Destroy(_texture);
    }
    #endregion

    Vector3 CountPixelInfo()
    {
        Vector3 oRGB = Vector3.zero;
        for (int i = 0; i < rtHeight; ++i)
        {
            for (int j = 0; j < rtWidth; ++j)
            {
                Color color = _texture.GetPixel(i, j);
                oRGB.x += color.r;
                oRGB.y += color.g;
                oRGB.z += color.b;
            }
        }
        // Divides the sums by the 256 pixels to get per-channel means in 0..1.
        oRGB /= rtWidth * rtHeight;
        return oRGB;
    }
}
