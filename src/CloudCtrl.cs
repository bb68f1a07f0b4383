/*
 * Drifts a cloud rightward at a random 0.1 to 0.2 units per second. Once it has fully passed the
 * right bound, it wraps round to just beyond the left bound.
 */
using UnityEngine;

public class CloudCtrl : MonoBehaviour
{
    private float _randVel;
    private float _cloudLength;

    private void Start()
    {
        _randVel = Random.Range(0.1f, 0.2f);
        _cloudLength = GetComponent<SpriteRenderer>().bounds.extents.x;
    }

    private void Update()
    {
        transform.position += new Vector3(_randVel, 0, 0) * Time.deltaTime;
        // Subtracting the half-width means the cloud is wholly out of view before it wraps.
        if (transform.position.x - _cloudLength > GameManager.Instance.boundX)
        {
            transform.position = new Vector2(-GameManager.Instance.boundX - _cloudLength,
                transform.position.y);
        }
    }
}
