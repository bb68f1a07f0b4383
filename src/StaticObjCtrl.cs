/*
 * Places a scene object on start according to letters in its GameObject name, using GameManager's
 * horizontal bound.
 */
using UnityEngine;

public class StaticObjCtrl : MonoBehaviour
{
    private void Start()
    {
        // Checks are case-sensitive substrings and not exclusive, so a later match overrides x;
        // e.g. a name with both "b" and "o" is centred, widened when the ratio is below 150, then
        // moved to a random x.
        if(transform.name.Contains("l"))
            transform.position = new Vector2(-GameManager.Instance.boundX, transform.position.y);
        
        if(transform.name.Contains("r"))
            transform.position = new Vector2(GameManager.Instance.boundX, transform.position.y);

        if (transform.name.Contains("b"))
        {
            transform.position = new Vector2(0, transform.position.y);

            if (DeviceInfo.CurrentScreenRatio() < 150)
            {
                transform.localScale = new Vector3(2.3f,1,1);
            }
        }

        if(transform.name.Contains("o"))
            transform.position = new Vector2(Random.Range(-GameManager.Instance.boundX,GameManager.Instance.boundX),transform.position.y);
    }
}
