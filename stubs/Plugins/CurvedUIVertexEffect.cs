// Stand-in for the curved-UI plug-in's vertex effect (CurvedUIVertexEffect): counts mesh rebuild requests.
using UnityEngine;

public class CurvedUIVertexEffect : MonoBehaviour
{
    public int ReconstructCount;

    public void ReconstructGraphic()
    {
        ReconstructCount++;
    }
}
