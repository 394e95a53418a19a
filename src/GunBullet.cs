/*
 * Moves a projectile along a fixed direction and damages its target when it comes within range.
 * Activate places and rotates the bullet, stores the target and attack, sets the tag, and starts
 * Move by name. Move ends after 5 seconds, on hitting, or when the target goes inactive, and then
 * deactivates the bullet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunBullet : MonoBehaviour
{
    public SpriteObject ownSpriteObject;

    public Transform targetTransform;
    private Vector2 direction;
    private int attack;

    public void Activate(Vector2 _startPosition, Vector2 _direction, Transform _targetTransform, int _attack, string _tag)
    {
        ownSpriteObject.ownTransform.position = _startPosition;
        // Atan2 gives the angle from the +x axis. Subtracting 90 makes the sprite's up axis follow
        // the direction: for example, (0,1) gives 90 − 90 = 0 degrees.
        ownSpriteObject.ownTransform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg - 90f);
        targetTransform = _targetTransform;
        direction = _direction;
        attack = _attack;

        gameObject.tag = _tag;

        StartCoroutine("Move");
    }

    IEnumerator Move()
    {
        float createTime = Time.time;

        while (true)
        {
            // Speed is 10 times the direction's length per second. The direction is not normalized
            // here, so a length-2 vector moves 20 units per second.
            ownSpriteObject.ownTransform.position += new Vector3(direction.x, direction.y, 0) * 10 * Time.deltaTime;
            ownSpriteObject.ownTransform.position = new Vector3(ownSpriteObject.ownTransform.position.x, ownSpriteObject.ownTransform.position.y, ownSpriteObject.ownTransform.position.y);

            // The timeout and range checks run before the yield, so a hit can happen on the first
            // frame.
            if (Time.time - createTime > 5f)
                break;

            if (Vector2.Distance(targetTransform.position, ownSpriteObject.ownTransform.position) < 1.5f)
            {
                Damage();
                break;
            }

            yield return null;

            // This runs only after a yield, so a target that is already inactive still gets one
            // range check.
            if (targetTransform.gameObject.activeSelf == false)
                break;
        }

        gameObject.SetActive(false);
    }

    void Damage() 
    {
        // The target must carry a Unit component. The bullet's attack is subtracted from CurHP.
        targetTransform.GetComponent<Unit>().CurHP -= attack;
    }
}
