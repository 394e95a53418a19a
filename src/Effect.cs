/*
 * Base class for the self-deactivating effects. Awake caches this object's transform and
 * SpriteRenderer in a SpriteObject, and Activate sets the sprite and position.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
    protected SpriteObject ownSpriteObject;

    public virtual void Awake()
    {
        ownSpriteObject = new SpriteObject();
        ownSpriteObject.ownTransform = transform;
        ownSpriteObject.ownSpriteRenderer = GetComponent<SpriteRenderer>();
    }

    public virtual void Activate(Vector2 _pos, Sprite _sprite)
    {
        ownSpriteObject.ownSpriteRenderer.sprite = _sprite;
        // The depth is y minus 0.1, slightly below objects whose z equals their y.
        ownSpriteObject.ownTransform.position = new Vector3(_pos.x, _pos.y, _pos.y - 0.1f);
    }
}
