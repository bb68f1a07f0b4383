using UnityEngine;
using DG.Tweening;

public class WallCtrl : MonoBehaviour
{
    private void Start()
    {
        // if this object have the tag "LeftWall"
        // set the object to the left
        if (transform.CompareTag("LeftWall"))
        {
            // Shifting out by half the collider width puts its inner edge on the bound: boundX 5,
            // width 2 gives x -6.
            transform.position = new Vector3(-GameManager.Instance.boundX - GetComponent<BoxCollider2D>().size.x / 2, -150f);
        }
        // if this object have the tag "RightWall"
        // set the object to the right
        if (transform.CompareTag("RightWall"))
        {
            transform.position = new Vector3(GameManager.Instance.boundX + GetComponent<BoxCollider2D>().size.x / 2, -150f);
        }
    }
}
