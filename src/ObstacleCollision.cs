/*
 * Once an obstacle touches a Slime, it becomes that enemy's child and loses its collider, so it
 * moves with the enemy without colliding further.
 */
using UnityEngine;

public class ObstacleCollision : MonoBehaviour
{
    public PolygonCollider2D obstacleCollider;

    private void Awake()
    {
        this.obstacleCollider = GetComponent<PolygonCollider2D>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Slime")
        {
            transform.SetParent(collision.collider.transform);
            Destroy(obstacleCollider);
        }
    }

}
