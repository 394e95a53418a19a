/*
 * Holds references to an object's transform, sprite and shadow sprite.
 */
using UnityEngine;
public class SpriteObjectWithShadow : MonoBehaviour {

	public Transform ownTransform;
	public SpriteObject ownSpriteObject;
	public SpriteObject ownShadow;
}
