/*
 * Computes the world rectangle an orthographic camera shows, centred on the camera, with zero
 * depth.
 */
using UnityEngine;

public static class CameraExtensions {

    public static Bounds OrthographicBounds(this Camera camera)
    {
        float screenAspect = (float)Screen.width / (float)Screen.height;
        // Example: orthographicSize 5 on a 16:9 screen gives height 10 and width about 17.8.
        float cameraHeight = camera.orthographicSize * 2;
        Bounds bounds = new Bounds(
            camera.transform.position,
            new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }
}
