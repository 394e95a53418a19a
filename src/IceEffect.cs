/*
 * Scatters a set of child ice sprites around a target and fades each out after its own random
 * delay. The object deactivates when the last sprite in the list finishes. Awake caches only the
 * transform, so the root needs no SpriteRenderer. The Vector2 overload only moves the object and
 * starts no fade.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class IceEffect : Effect
{
    public List<SpriteObject> iceSpriteObjectList;

    public override void Awake()
    {
        ownSpriteObject = new SpriteObject();
        ownSpriteObject.ownTransform = transform;
    }

    public override void Activate(Vector2 _pos, Sprite _sprite)
    {
        ownSpriteObject.ownTransform.position = new Vector3(_pos.x, _pos.y, _pos.y);
    }

    public void Activate(Transform _targetTransform)
    {
        ownSpriteObject.ownTransform.position = new Vector3(_targetTransform.position.x, _targetTransform.position.y, _targetTransform.position.y);

        float sizeY = 0.1f;

        // For a Unit, the spread is half its renderer's world-space height; otherwise it is 1.7.
        // The starting value of 0.1 is always replaced.
        if(_targetTransform.GetComponent<Unit>())
            sizeY = _targetTransform.GetComponent<Unit>().ownSpriteObject.ownSpriteRenderer.bounds.size.y * 0.5f;
        else
            sizeY = 1.7f;

        for (int i = 0; i < iceSpriteObjectList.Count; i++)
        {
            // Each axis subtracts sizeY/2 from a random value drawn between 0 and sizeY, which
            // centres the scatter on the anchor.
            Vector2 s = new Vector2(Util.GetRand(0, sizeY) - (sizeY * 0.5f), Util.GetRand(0, sizeY) - (sizeY * 0.5f));
            // Adding sizeY lifts the cluster above the target's pivot. The z of y minus 0.01 keeps
            // local depth in step with the vertical offset.
            iceSpriteObjectList[i].ownTransform.localPosition = new Vector3(s.x, s.y, s.y - 0.01f) + new Vector3(0, sizeY, 0);
            iceSpriteObjectList[i].ownSpriteRenderer.color = Color.white;

            // Only the last sprite's fade deactivates the object. Because delays are random, other
            // sprites may still be fading when it hides. An empty list never deactivates.
            if (i == iceSpriteObjectList.Count - 1)
            {
                iceSpriteObjectList[i].ownSpriteRenderer.DOFade(0, 1).SetEase(Ease.OutQuad).SetDelay(Util.GetRand(0.5f, 1)).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
            }
            else
            {
                iceSpriteObjectList[i].ownSpriteRenderer.DOFade(0, 1).SetEase(Ease.OutQuad).SetDelay(Util.GetRand(0.5f, 1));
            }
        }
    }
}
