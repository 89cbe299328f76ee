/*
 * Each frame, when camToCopy's orthographic size differs from this camera's, copies that size and
 * both clip planes; the clip planes are not copied otherwise.
 */
using UnityEngine;

public class CopyCamera : MonoBehaviour
{
    public Camera camToCopy;
    
    void Update()
    {
        if (camera.orthographicSize != camToCopy.orthographicSize)
        {
            camera.orthographicSize = camToCopy.orthographicSize;
            camera.near = camToCopy.near;
            camera.far = camToCopy.far;
        }
    }
}
