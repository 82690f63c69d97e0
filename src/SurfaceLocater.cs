/*
 * Places UI items on a curved collider in front of the main camera. Awake measures this object's
 * mesh bounds in world space and derives a radius and half-angles from the camera position.
 * LocateItems pairs each input bounds with a game object. For each pair it casts a ray on the
 * "Surface" layer at an angle scaled from the bounds center, and on a hit moves the object there
 * and turns it against the hit normal.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurfaceLocater : MonoBehaviour
{
    public static SurfaceLocater Instance { get; private set; }
    
    private Bounds _uiWorldBounds;
    private float _hAngle;
    private float _vAngle;
    private float _r;
    private float _halfWidth;
    private float _halfHeight;
    private float _arcLength;

    private MeshFilter _meshFilter;
    private Transform _mainCameraTransform;

    private int _layerMask;
    private float _hOffset;

    private int heightPixel = 1920;
    public int widthPixel = 1080;

    void Awake()
    {
        _meshFilter = GetComponent<MeshFilter> ();
        _mainCameraTransform = Camera.main.transform;
        // A single-bit mask so the raycasts only hit colliders on the "Surface" layer.
        _layerMask = 1 << LayerMask.NameToLayer ("Surface");

        _Init ();
        Instance = this;
    }

    /// <summary>
    /// Stops at the end of the shorter enumerator; an object whose ray misses keeps its previous
    /// position and rotation.
    /// </summary>
    public void LocateItems(IEnumerator<Bounds> boundsEnumerator, IEnumerator<GameObject> gameObjectEnumerator)
    {
        while (boundsEnumerator.MoveNext () && gameObjectEnumerator.MoveNext ())
        {
            Bounds bounds;
            Quaternion quaternion;
            if (_CalculateUILocater (boundsEnumerator.Current, out bounds, out quaternion))
            {
                Transform transform = gameObjectEnumerator.Current.transform;
                transform.position = bounds.center;
                transform.rotation = quaternion;
            }
        }
    }

    /// <summary>
    /// 初始化
    /// 1.获取距离以及角度信息
    /// </summary>
    private void _Init()
    {
        // _r is measured from the camera to the bounds' max corner. Example: halfWidth 1 and _r 2
        // give asin(0.5) ≈ 0.5236, halved to _hAngle ≈ 0.2618, and _arcLength = 2 × 2 × 0.2618 ≈
        // 1.047.
        Bounds bounds = _meshFilter.mesh.bounds;
        Vector3 vmin = transform.TransformPoint (bounds.center - bounds.extents);
        Vector3 vmax = transform.TransformPoint (bounds.center + bounds.extents);
        _uiWorldBounds.SetMinMax (vmin, vmax);

        _halfWidth = Mathf.Abs (_uiWorldBounds.extents.x);
        _halfHeight = Mathf.Abs (_uiWorldBounds.extents.y);

        _r = Vector3.Distance (_uiWorldBounds.max, _mainCameraTransform.position);
        _hAngle = Mathf.Asin (_halfWidth / _r) / 2;
        _vAngle = Mathf.Asin (_halfHeight / _r);

        _arcLength = 2 * _r * _hAngle;
    }

    /// <summary>
    /// 计算UI坐标
    /// </summary>
    /// <returns>The UI locater.</returns>
    /// <param name="angleCoordBounds">Angle coord bounds.</param>
    /// <param name="pointCoordBounds">Point coord bounds.</param>
    private bool _CalculateUILocater(Bounds angleCoordBounds, out Bounds pointCoordBounds, out Quaternion oritetion)
    {
        pointCoordBounds = new Bounds ();
        oritetion = Quaternion.identity;
        // The bounds center is read as a pair of fractions. xRate 0.5 yields an angle equal to
        // _hAngle. The ray direction has zero y and is in world space, so it ignores camera
        // rotation. The height comes from yRate instead: yRate 0.25 with _halfHeight 1 gives y =
        // 0.5.
        float xRate = angleCoordBounds.center.x;
        float yRate = angleCoordBounds.center.y;

        float hAngle = _hAngle * xRate * 2;
        float vAngle = _vAngle * yRate * 2;
        Vector3 direction = new Vector3 (Mathf.Tan (hAngle), 0, 1);

       RaycastHit mRayHit;
        if(Physics.Raycast (_mainCameraTransform.position, direction, out mRayHit, Mathf.Infinity, _layerMask))
        {
            pointCoordBounds.center = new Vector3 (mRayHit.point.x, yRate * 2 * _halfHeight, mRayHit.point.z);
            Vector3 normal = -mRayHit.normal;
            oritetion = Quaternion.LookRotation (normal);
            return true;
        }

        return false;
    }
}
