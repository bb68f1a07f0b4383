/*
 * Returns the screen's height-to-width ratio times 100, truncated: 1920x1080 gives 177.
 */
using UnityEngine;

public class DeviceInfo
{
    public static int CurrentScreenRatio()
    {
        float height = 1f * Screen.height / Screen.width;
        return (int)(height * 100);
    }
}
