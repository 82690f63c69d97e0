using UnityEngine;
using System.Collections.Generic;
using Client.UI.View;

/// <summary>
/// Places UI items on a cylinder around the main camera, as SurfaceLocater does by raycast: the
/// bounds centre x is a rate across the horizontal angle span, y a rate of the height.
/// </summary>
public class MathSurfaceLocater : MonoBehaviour
{
    public static MathSurfaceLocater Instance { get; private set; }

    public float Radius = 3f;
    /// <summary>
    /// Degrees across the surface for x from -0.5 to 0.5; x 0.5 gives half of it.
    /// </summary>
    public float HorizontalAngle = 80f;
    public float Height = 2f;
    /// <summary>
    /// Tile pixels per unit of bounds size: a quarter column (0.25) gives 250 wide, half a row
    /// (0.5) gives 300 high.
    /// </summary>
    public float WidthPixels = 1000f;
    public float HeightPixels = 600f;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Stops at the shorter of the two sequences. setSize is true for the grid tiles only, which
    /// take their size from the bounds.
    /// </summary>
    public void LocateItems(IEnumerator<Bounds> boundsEnumerator, IEnumerator<GameObject> gameObjectEnumerator, bool setSize)
    {
        Vector3 center = null != Camera.main ? Camera.main.transform.position : Vector3.zero;
        while (boundsEnumerator.MoveNext() && gameObjectEnumerator.MoveNext())
        {
            Bounds bounds = boundsEnumerator.Current;
            GameObject go = gameObjectEnumerator.Current;
            float angle = bounds.center.x * HorizontalAngle * Mathf.Deg2Rad;
            Vector3 direction = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
            go.transform.position = center + direction * Radius + new Vector3(0, bounds.center.y * Height, 0);
            // Facing away from the camera, as a canvas seen from the front does.
            go.transform.rotation = Quaternion.LookRotation(direction);

            if (setSize)
            {
                LauncherImageItemUI item = go.GetComponent<LauncherImageItemUI>();
                // Only tiles that have woken can be sized; a hidden tile is placed again when shown.
                if (null != item && go.activeInHierarchy)
                {
                    item.SetSize((int)(bounds.size.x * WidthPixels + 0.5f), (int)(bounds.size.y * HeightPixels + 0.5f));
                }
            }
        }
    }
}
