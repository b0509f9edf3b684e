using UnityEngine;

/// <summary>
/// The screen filter and the cameras it works on
/// </summary>
public class PostProcessFilter : MonoBehaviour
{
    public Camera firstCamera;
    public Camera secondCamera;

    /// <summary>
    /// Records the cameras the filter works on; null means none
    /// </summary>
    public void SetCameras(Camera first, Camera second)
    {
        firstCamera = first;
        secondCamera = second;
    }
}
