/*
 * Animates a sprite sheet on this object's material. The texture is scaled to one cell of a
 * row-by-column grid, and every IntervalTime seconds the offset moves to the next cell, wrapping
 * after row times column cells.
 */
using UnityEngine;

public class StarEffect : MonoBehaviour
{
	public float IntervalTime = 1.0f;
    public int row = 2;
    public int column = 4;

    private Material _meterial;
    private int _offsetIndex = 0;
    private float _timeCounter = 0.0f;

    // Use this for initialization
    void Awake()
    {
        _meterial = GetComponent<MeshRenderer>().material;
    }

    void Start()
    {
        _CalculateTextureScale();
    }

    // Update is called once per frame
    void Update()
    {
        if(_timeCounter >= IntervalTime)
        {
            _timeCounter = 0.0f;
            _offsetIndex = (_offsetIndex + 1) % (row * column);
            _CalculateTextureOffset();
        }
        _timeCounter += Time.deltaTime;
    }

    private void _CalculateTextureOffset()
    {
        int rowIndex = _offsetIndex / column;
        int columnIndex = _offsetIndex % column;
        // With column 4 and row 2, index 5 gives rowIndex 1 and columnIndex 1, so the offset is
        // (0.25, 0.5).
        Vector2 offset = new Vector2(1.0f * columnIndex / column, 1.0f * rowIndex / row);
        _meterial.mainTextureOffset = offset;
    }

    private void _CalculateTextureScale()
    {
        _meterial.mainTextureScale = new Vector2(1.0f / column, 1.0f / row);
    }
}
