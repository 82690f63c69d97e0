/*
 * Pairs a position and a rotation as one plain transform value.
 */
using UnityEngine;

public struct MiTransform
{
    public Vector3 Position;
    public Quaternion Rotation;
};
