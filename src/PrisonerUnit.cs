/*
 * Freed prisoner: when activated it jumps and shakes in place and shows a thank-you balloon. After
 * a one-second pause it walks off in a random direction at 5 units per second, stretching up and
 * down as it goes. It deactivates itself once no camera renders it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PrisonerUnit : MonoBehaviour
{
    public SpriteObject ownSpriteObject;
    private Vector2 moveDirection;
    private Vector2 lookDirection;
    /// <summary>
    /// Faces right (flipX true) for positive x and left for negative x; a zero x keeps the previous
    /// facing.
    /// </summary>
    public Vector2 LookDirection
    {
        get { return lookDirection; }
        set
        {
            lookDirection = value;

            if (lookDirection.x > 0.0f)
            {
                ownSpriteObject.ownSpriteRenderer.flipX = true;
            }
            else if (lookDirection.x < 0.0f)
            {
                ownSpriteObject.ownSpriteRenderer.flipX = false;
            }
        }
    }

    public void Activate(Vector2 _pos, Sprite _sprite)
    {
        ownSpriteObject.ownTransform.position = _pos;
        ownSpriteObject.ownSpriteRenderer.sprite = _sprite;
        ownSpriteObject.ownTransform.localScale = Vector3.one;
        // Each component is rolled with -1 and 1.1 as bounds, then normalised so only the fixed
        // speed in Move sets how fast it travels.
        moveDirection = new Vector2(Util.GetRand(-1.0f, 1.1f), Util.GetRand(-1.0f, 1.1f));
        moveDirection.Normalize();
        // These tweens run together: a 20 s z-rotation shake up to 50 degrees, a single 0.5 s jump
        // of height 1 back to the same spot, and a 1 s scale shake.
        ownSpriteObject.ownTransform.DOShakeRotation(20.0f, new Vector3(0, 0, 50), 10, 10.0f, true);
        ownSpriteObject.ownTransform.DOJump(ownSpriteObject.ownTransform.position, 1.0f, 1, 0.5f);
        ownSpriteObject.ownTransform.DOShakeScale(1.0f, new Vector3(0.4f, 0.4f, 0.0f), 10, 2f, true);
        StartCoroutine(Move());
        UIManager.Instance.gameUI.ActivateBalloon(ownSpriteObject.ownTransform.position + new Vector3(ownSpriteObject.ownSpriteRenderer.bounds.extents.x, ownSpriteObject.ownSpriteRenderer.bounds.size.y * 1.1f), "THANK YOU");
    }

    /// <summary>
    /// Unity calls this when no camera renders the sprite any more, which ends the walk by
    /// deactivating the object.
    /// </summary>
    private void OnBecameInvisible()
    {
        gameObject.SetActive(false);
    }

    private IEnumerator Move()
    {
        bool isScaling = false;
        // 반환
        yield return new WaitForSeconds(1.0f);

        while (true)
        {
            yield return null;

            ownSpriteObject.ownTransform.position += (Vector3)moveDirection * 5.0f * Time.deltaTime;
            // z copies y so depth follows vertical position.
            ownSpriteObject.ownTransform.position = new Vector3(ownSpriteObject.ownTransform.position.x, ownSpriteObject.ownTransform.position.y, ownSpriteObject.ownTransform.position.y);

            // y scale grows 2 per second (0.1 × 20) until it is above 1.2, then shrinks at the
            // same rate until it is below 1.0, about 0.1 s each way.
            if (isScaling)
            {
                if (ownSpriteObject.ownTransform.localScale.y > 1.2f)
                {
                    isScaling = false;
                }
                else
                {
                    ownSpriteObject.ownTransform.localScale += new Vector3(0.0f, 0.1f, 0.0f) * 20.0f * Time.deltaTime;
                }
            }
            else
            {
                if (ownSpriteObject.ownTransform.localScale.y < 1.0f)
                {
                    isScaling = true;
                }
                else
                {
                    ownSpriteObject.ownTransform.localScale += new Vector3(0.0f, -0.1f, 0.0f) * 20.0f * Time.deltaTime;
                }
            }
        }
    }
}
