/*
 * A thrown poison bottle that spins along an arc to a target and then becomes a purple cloud. The
 * cloud damages Unit components of the opposite side within radius 3 once per second and then
 * deactivates. The tag passed to Activate picks the side: "Friendly" bottles hurt "Enemy" objects,
 * and "Enemy" bottles hurt "Friendly" ones.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoisonBottle : MonoBehaviour
{
    public SpriteObject ownSpriteObject;
    public Sprite sprite_cloud;
    public Sprite sprite_poisonBottle;
    private Vector3 targetPosition;
    private int attack;

    private IEnumerator PoisonUpdate()
    {
        WaitForSeconds waitSec = new WaitForSeconds(1f);
        float time = 0;
        while (true)
        {
            yield return waitSec;
            // The counter reaches 5 on the fifth tick and breaks before damaging, so damage is
            // dealt on ticks 1 to 4, four hits of attack, and the cloud disappears about 5 s after
            // landing.
            time++;
            if (time >= 5)
            {
                break;
            }
            // No layer mask is given, so the cloud finds every collider and the tag checks below
            // do the filtering.
            Collider2D[] hitInfoArray = Physics2D.OverlapCircleAll(ownSpriteObject.ownTransform.position, 3f);
            if (hitInfoArray.Length > 0)
            {
                for (int i = 0; i < hitInfoArray.Length; i++)
                {
                    // This is the bottle's own tag, set at the end of Activate, compared with each
                    // hit object's tag.
                    if (CompareTag("Friendly"))
                    {
                        if (hitInfoArray[i].transform.CompareTag("Enemy") == true)
                        {
                            if (hitInfoArray[i].transform.GetComponent<Unit>() != null)
                            {
                                hitInfoArray[i].transform.GetComponent<Unit>().CurHP -= attack;
                            }
                        }
                    }
                    else if (CompareTag("Enemy"))
                    {
                        if (hitInfoArray[i].transform.CompareTag("Friendly") == true)
                        {
                            if (hitInfoArray[i].transform.GetComponent<Unit>() != null)
                            {
                                hitInfoArray[i].transform.GetComponent<Unit>().CurHP -= attack;
                            }
                        }
                    }
                }
            }
        }
        gameObject.SetActive(false);
    }
    public void Activate(Vector2 _startPosition, Vector2 _targetPosition, int _attack, string _tag)
    {
        ownSpriteObject.ownTransform.position = _startPosition;
        targetPosition = _targetPosition;
        attack = _attack;

        ownSpriteObject.ownSpriteRenderer.sprite = sprite_poisonBottle;
        ownSpriteObject.ownTransform.localScale = new Vector3(1, 1, 1);
        // One full turn added over 1 s, the same length as the jump.
        ownSpriteObject.ownTransform.DORotate(new Vector3(0, 0, 360), 1f, RotateMode.LocalAxisAdd);

        // An arc 5 units high with a single bounce, lasting 1 s. On landing, the sprite swaps to a
        // 6x translucent magenta cloud and the damage loop starts.
        ownSpriteObject.ownTransform.DOJump(targetPosition, 5f, 1, 1f).OnComplete(delegate
        {
            ownSpriteObject.ownSpriteRenderer.sprite = sprite_cloud;
            ownSpriteObject.ownTransform.localScale = new Vector3(6f, 6f, 6f);
            ownSpriteObject.ownSpriteRenderer.color = new Color(1, 0, 1, 0.5f);
            StartCoroutine(PoisonUpdate());
        });


        // Assigned after the tweens start but before any of them complete, so the cloud's
        // coroutine always sees the final tag.
        gameObject.tag = _tag;
        if (CompareTag("Friendly"))
        {
            // The flight tint is white for friendly bottles and black otherwise. The cloud colour
            // replaces it on landing.
            ownSpriteObject.ownSpriteRenderer.color = Color.white;
        }
        else
        {
            ownSpriteObject.ownSpriteRenderer.color = Color.black;
        }
    }
}
