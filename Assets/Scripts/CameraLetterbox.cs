/*
 * Once at Start, fits the camera viewport to a 16:10 area centred in the window. A narrower window
 * gets bars at the top and bottom, and a wider one gets bars at the sides.
 */
using UnityEngine;

public class CameraLetterbox : MonoBehaviour {

        // Use this for initialization
        void Start()
        {
                float targetAspect = 16.0f / 10.0f;
                float windowaspect = (float)Screen.width / Screen.height;
                // Example: 1024x768 gives 1.333 / 1.6 = 0.833, so the viewport height is 0.833
                // with y = 0.083; 1920x1080 gives 1.111, so the width is 0.9 with x = 0.05.
                float scaleheight = windowaspect / targetAspect;
                Camera camera = GetComponent<Camera>();

                if (scaleheight < 1.0f)
                {
                        Rect rect = camera.rect;

                        rect.width = 1.0f;
                        rect.height = scaleheight;
                        rect.x = 0;
                        rect.y = (1.0f - scaleheight) / 2.0f;

                        camera.rect = rect;
                }
                else // add pillarbox
                {
                        float scalewidth = 1.0f / scaleheight;

                        Rect rect = camera.rect;

                        rect.width = scalewidth;
                        rect.height = 1.0f;
                        rect.x = (1.0f - scalewidth) / 2.0f;
                        rect.y = 0;

                        camera.rect = rect;
                }
        }

        // Update is called once per frame
        void Update()
        {

        }

}
