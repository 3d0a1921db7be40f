/*
 * Keeps the camera at x 0 and z -10, with y following YMutiplier times the map index minus 0.7.
 */
using UnityEngine;
/// <summary>
/// MapCam
/// 
/// This Script Move Camera 
/// </summary>

public class MapCam : MonoBehaviour
{
    [Header("Sets")]
    public float YMutiplier;

    [Header("Refrence")]
    public MapCotrollerV2 Map;

    public float Velocity;

    /// <summary>
    /// Starts at the saved MapIndex so no glide plays on entry; index 0 gives -0.7 in both
    /// branches.
    /// </summary>
    void Start()
    {
        // Move camera localy
        if (DataController.MapIndex == 0)
            transform.position = new Vector3(0, -.7f,-10f);
        else
            transform.position = new Vector3(0, YMutiplier * DataController.MapIndex - .7f, -10f);
    }

    void LateUpdate() // Move Function
    {
        // SmoothDamp eases toward Map.Index's row over about a second, with Velocity carried from
        // frame to frame.
        transform.position = new Vector3(0,Mathf.SmoothDamp(transform.position.y,YMutiplier * Map.Index - .7f,ref Velocity,1f), -10f);
    }

}
