/*
 * Moves a homing projectile that steers toward its target and deals damage on arrival. Activate
 * places it, stores target, damage and tag, and starts Move. Each frame, Move turns toward an
 * active target with a turn rate that grows every frame, then moves forward. Within one unit of
 * the target it plays the 'Q' effect, subtracts attack from HP and deactivates itself.
 */
using System.Collections;
using UnityEngine;

public class QueenMissile : MonoBehaviour
{
    public SpriteObject ownSpriteObject;

    public Transform targetTransform;

    public int attack;

    private float speed = 10f;

    public void Activate(Vector2 _startPosition, Transform _targetTransform, int _attack, string _tag)
	{
		this.ownSpriteObject.ownTransform.position = _startPosition;
		this.targetTransform = _targetTransform;
		this.attack = _attack;
		base.gameObject.tag = _tag;
		// Rotation is not reset here, so homing starts from whatever rotation the transform
		// already holds.
		base.StartCoroutine("Move");
	}

    private void OnBecameInvisible()
	{
		base.gameObject.SetActive(false);
	}

    private IEnumerator Move()
	{
		float turnSpeed = 1f;
		while (true)
		{
			if (this.targetTransform.gameObject.activeSelf)
			{
				turnSpeed += 1f;
				Vector2 vector = this.targetTransform.position - this.ownSpriteObject.ownTransform.position;
				float num = Mathf.Atan2(vector.y, vector.x) * 57.29578f - 90f;
				Quaternion quaternion = Quaternion.AngleAxis(num, Vector3.forward);
				if (this.ownSpriteObject.ownTransform.rotation != quaternion)
				{
					this.ownSpriteObject.ownTransform.rotation = Quaternion.Slerp(this.ownSpriteObject.ownTransform.rotation, quaternion, turnSpeed * Time.deltaTime);
				}
			}
			this.ownSpriteObject.ownTransform.position += this.ownSpriteObject.ownTransform.up * this.speed * Time.deltaTime;
			// Z is copied from y, so depth follows vertical position.
			this.ownSpriteObject.ownTransform.position = new Vector3(this.ownSpriteObject.ownTransform.position.x, this.ownSpriteObject.ownTransform.position.y, this.ownSpriteObject.ownTransform.position.y);
			if (Vector2.Distance(this.targetTransform.position, this.ownSpriteObject.ownTransform.position) < 1f)
			{
				break;
			}
			yield return null;
		}
		// A target deactivated before arrival receives neither effect nor damage.
		if (this.targetTransform.gameObject.activeSelf)
		{
			EffectManager.Instance.Activate(this.ownSpriteObject.ownTransform.position, 'Q');
			this.Damage();
		}
		base.gameObject.SetActive(false);
		yield break;
	}

    private void Damage()
	{
		// Unit is checked first; otherwise the RescueUnit component is used.
		if (this.targetTransform.GetComponent<Unit>())
		{
			this.targetTransform.GetComponent<Unit>().CurHP -= this.attack;
		}
		else
		{
			this.targetTransform.GetComponent<RescueUnit>().CurHP -= this.attack;
		}
	}
}
