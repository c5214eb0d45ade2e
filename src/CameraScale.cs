/*
 * Widens the camera's field of view on screens taller than 16:9 so a 1280×720 layout still fits.
 */
using System;
using UnityEngine;

public class CameraScale : MonoBehaviour
{
    //设置摄像机视角大小，使在不同分辨率下能保持原画

    void Start()
    {
        int DefaultWidth = 1280;
        int DefaultHeight = 720;
        int NewHeight;
        if (Convert.ToSingle(Screen.height) / Screen.width > Convert.ToSingle(DefaultHeight) / DefaultWidth)
        {
            // At 1024×768: 0.75 > 0.5625, so NewHeight = 960 and the FOV grows by 960/720.
            NewHeight = Mathf.RoundToInt(Convert.ToSingle(DefaultWidth) / Screen.width * Screen.height);
        }
        else
        {
            NewHeight = DefaultHeight;
        }
        Camera camera = GetComponent<Camera>();
        float FOV = NewHeight / (float)DefaultHeight;
        camera.fieldOfView = camera.fieldOfView * FOV;
    }
}
