using UnityEngine;

/// <summary>
/// Pairs a sprite renderer with the transform that moves it, so both can be set in the inspector.
/// </summary>
[System.Serializable]
public class SpriteObject
{
    public SpriteRenderer ownSpriteRenderer;
    public Transform ownTransform;

    public SpriteObject()
    {
    }

    public SpriteObject(SpriteRenderer _spriteRenderer, Transform _transform)
    {
        ownSpriteRenderer = _spriteRenderer;
        ownTransform = _transform;
    }
}
