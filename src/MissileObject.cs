/*
 * Drives a homing projectile: Activate places it, stores target, damage and tag, faces it up and
 * starts Move, which each frame steers toward an active target and moves forward until within one
 * unit of it. On arrival it plays an effect chosen by tag, subtracts attack from the target's HP
 * and deactivates itself. Leaving the camera view also deactivates it.
 */
using System.Collections;
using UnityEngine;

public class MissileObject : MonoBehaviour
{
    public SpriteObject ownSpriteObject;

    public Transform targetTransform;

    public int attack;

    private float speed = 10f;

    private bool activeEffect;

    public void Activate(Vector2 _startPosition, Transform _targetTransform, int _attack, string _tag, bool _activeEffect = true)
	{
		this.ownSpriteObject.ownTransform.position = _startPosition;
		this.targetTransform = _targetTransform;
		this.attack = _attack;
		base.gameObject.tag = _tag;
		this.activeEffect = _activeEffect;
		base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		base.transform.up = new Vector3(0f, 1f, 0f);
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
				// Turn rate grows by one each frame, so the Slerp fraction turnSpeed * deltaTime
				// reaches 1 after about 59 frames at 60 fps, and the missile then snaps straight
				// onto the target direction.
				turnSpeed += 1f;
				Vector2 vector = this.targetTransform.position - this.ownSpriteObject.ownTransform.position;
				// 57.29578 converts Atan2's radians to degrees; minus 90 aligns the angle with the
				// sprite's up axis, so a target straight above gives 90 - 90 = 0.
				float num = Mathf.Atan2(vector.y, vector.x) * 57.29578f - 90f;
				Quaternion quaternion = Quaternion.AngleAxis(num, Vector3.forward);
				if (this.ownSpriteObject.ownTransform.rotation != quaternion)
				{
					this.ownSpriteObject.ownTransform.rotation = Quaternion.Slerp(this.ownSpriteObject.ownTransform.rotation, quaternion, turnSpeed * Time.deltaTime);
				}
			}
			this.ownSpriteObject.ownTransform.position += this.ownSpriteObject.ownTransform.up * this.speed * Time.deltaTime;
			this.ownSpriteObject.ownTransform.position = new Vector3(this.ownSpriteObject.ownTransform.position.x, this.ownSpriteObject.ownTransform.position.y, this.ownSpriteObject.ownTransform.position.y);
			// Once the target is inactive, steering stops and the missile flies straight on.
			if (Vector2.Distance(this.targetTransform.position, this.ownSpriteObject.ownTransform.position) < 1f)
			{
				break;
			}
			yield return null;
		}
		if (this.targetTransform.gameObject.activeSelf)
		{
			if (this.activeEffect)
			{
				if (base.CompareTag("Friendly"))
				{
					AudioManager.Instance.PlayEffect("m_sound_2");
					EffectManager.Instance.Activate(this.ownSpriteObject.ownTransform.position, 'M');
				}
				else
				{
					EffectManager.Instance.ActivateDieEffect(this.ownSpriteObject.ownTransform.position, 0.5f);
				}
			}
			this.Damage();
		}
		base.gameObject.SetActive(false);
		yield break;
	}

    private void Damage()
	{
		// Unit takes precedence; a target with neither component takes no damage.
		if (this.targetTransform.GetComponent<Unit>())
		{
			this.targetTransform.GetComponent<Unit>().CurHP -= this.attack;
		}
		else if (this.targetTransform.GetComponent<RescueUnit>())
		{
			this.targetTransform.GetComponent<RescueUnit>().CurHP -= this.attack;
		}
	}
}
