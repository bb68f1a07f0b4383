/*
 * Gives each fish a weightless trigger body and places it at a random x and at a depth set by its
 * index. It then swims the fish horizontally, turning it at the left and right walls.
 */
using UnityEngine;

public class FishCtrl : MonoBehaviour
{
    private Rigidbody2D _fishRigid2d;
    private BoxCollider2D _fishBox2d;
    public float moveSpeed = -1.5f;
    private float _fishLength;
    [HideInInspector] public int fishIndex;
    private SpriteRenderer _fishRender;

    private void Awake()
    {
        _fishRigid2d = GetComponent<Rigidbody2D>();
        // Missing physics components are added, so fish prefabs need not carry them.
        if (!_fishRigid2d)
        {
            _fishRigid2d = gameObject.AddComponent<Rigidbody2D>();
        }

        _fishBox2d = GetComponent<BoxCollider2D>();
        if (!_fishBox2d)
        {
            _fishBox2d = gameObject.AddComponent<BoxCollider2D>();
        }

        _fishRigid2d.interpolation = RigidbodyInterpolation2D.Interpolate;
        _fishRender = GetComponent<SpriteRenderer>();
        _fishRender.sortingOrder = 4;
    }

    private void Start()
    {
        transform.tag = "Fish";
        // A clone named like "3(Clone)" splits to "3", giving fishIndex 3. A name without brackets
        // leaves fishIndex at 0, and non-numeric text before the bracket makes int.Parse throw.
        if (transform.name.Contains("(") || transform.name.Contains(")"))
        {
            string[] names = gameObject.name.Split(new[] {'(', ')'});
            fishIndex = int.Parse(names[0]);
        }

        _fishLength = _fishRender.bounds.extents.x;
        _fishRigid2d.gravityScale = 0f;
        _fishBox2d.isTrigger = true;
        // Index 3 lands between y -27 and -43 (-30 minus a value from -3 to 13); index 33 uses 33
        // - 30 and lands in the same range.
        if (fishIndex > 30)
        {
            // x is inset by the half-width so the whole sprite starts inside the bounds.
            transform.position = new Vector2(
                Random.Range(-GameManager.Instance.boundX + _fishLength,
                    GameManager.Instance.boundX - _fishLength), -(fishIndex - 30) * 10 - Random.Range(-3f, 13f));
        }
        else
        {
            transform.position = new Vector2(
                Random.Range(-GameManager.Instance.boundX + _fishLength,
                    GameManager.Instance.boundX - _fishLength), -fishIndex * 10 - Random.Range(-3f, 13f));
        }

        // Half the fish start flipped and swimming the other way.
        if (Random.Range(0.0f, 1.0f) < 0.5f)
        {
            _fishRender.flipX = true;
            moveSpeed = -moveSpeed;
        }

        _fishMove(moveSpeed);
    }

    private void _fishMove(float speed)
    {
        _fishRigid2d.velocity = new Vector2(speed, 0f);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("LeftWall"))
        {
            _fishRender.flipX = true;
            // A wall hit sets the speed to 1.5 in the matching direction, whatever moveSpeed
            // started at.
            moveSpeed = 1.5f;
        }

        if (col.CompareTag("RightWall"))
        {
            _fishRender.flipX = false;
            moveSpeed = -1.5f;
        }

        // Any other trigger reapplies the current velocity.
        _fishMove(moveSpeed);
    }
}
