/*
 * At run time, adds a horizontal capsule collider at 70% of its default size to the sprite's
 * object, raised by the sprite's half-height.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public SpriteObject ownSpriteObject;

    public void AddCollider() {

        CapsuleCollider2D capsuleCollider2D = ownSpriteObject.ownTransform.gameObject.AddComponent<CapsuleCollider2D>();
        capsuleCollider2D.direction = CapsuleDirection2D.Horizontal;
        capsuleCollider2D.size *= 0.7f;
        capsuleCollider2D.offset = new Vector2(0, ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.y);
    }
}
