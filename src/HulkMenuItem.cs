using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A launcher menu button whose background Image shows the first, middle or last sprite.
/// </summary>
public class HulkMenuItem : MonoBehaviour
{
    public void SetSprite(Sprite sprite)
    {
        GetComponent<Image>().sprite = sprite;
    }
}
