using UnityEngine;

/// <summary>
/// Adjusts the camera's viewport rectangle and orthographic size so that it covers the screen region
/// between the topLeft and bottomRight transforms, as seen by the source camera.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 worldMin = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 worldMax = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upward, so bottomRight gives the rect's bottom edge and topLeft minus
            // bottomRight gives its height.
            Rect rect = new Rect(worldMin.x / Screen.width, worldMax.y / Screen.height,
                (worldMax.x - worldMin.x) / Screen.width, (worldMin.y - worldMax.y) / Screen.height);

            // Orthographic size follows the region's height fraction, e.g. fullSize 1 with a
            // half-screen-tall region gives 0.5.
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
