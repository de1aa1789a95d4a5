/*
 * Works out how much to scale a camera size so a 16:9 layout keeps its width on the current
 * screen.
 */
using UnityEngine;

public class AspectRatioWidthScaler : MonoBehaviour
{
    public const float DEFAULT_ASPECT_RATIO = 16f/9f;

    public float cameraSizeScaleFactor = 1f;
 
    public void UpdateCameraSizeScaleFactor()
    {
        // The float cast stops integer division of the pixel sizes.
        float aspectRatio = (float) Screen.width / Screen.height;

        Debug.LogFormat("[ScaleToWidth::UpdateCameraSizeScaleFactor] Aspect Ratio: {0} / {1} = {2:##.##} (default={3:##.##})",
			Screen.width, Screen.height, aspectRatio, DEFAULT_ASPECT_RATIO);

		// Example: a 4:3 screen gives 1.78 / 1.33, so the factor is 1.33.
		cameraSizeScaleFactor = DEFAULT_ASPECT_RATIO / aspectRatio;
    }
}
