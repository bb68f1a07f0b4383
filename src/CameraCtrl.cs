/*
 * Moves the camera to a given height, keeping x at 0 and z at -10.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    public void followTarget(float posY)
    {
        transform.position = new Vector3(0, posY, -10);
    }
}
