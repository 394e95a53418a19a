/*
 * Launches a bomb that homes in on a point and deals area damage there. Activate sets its start
 * position, damage and appearance, then starts the Move coroutine. Move steers it toward the
 * target each frame. Within 1 unit of the target it plays a sound and an effect, hides the sprite,
 * and runs Check. Check subtracts the attack value from each Unit or RescueUnit within radius 3 on
 * layer mask 2560. The object is then deactivated.
 */
using UnityEngine;
using System.Collections;

public class TankBomb : MonoBehaviour {

	public SpriteObject ownSpriteObject;
	public Sprite sprite_bomb;
	Vector3 targetPosition;
	int attack;
	
	public void Activate(Vector2 _startPosition, Vector2 _targetPosition, int _attack, string _tag)
	{
		ownSpriteObject.ownTransform.position = _startPosition;
		targetPosition = _targetPosition;
		attack = _attack;
		ownSpriteObject.ownSpriteRenderer.color = Color.white;
		ownSpriteObject.ownSpriteRenderer.sprite = sprite_bomb;
		ownSpriteObject.ownTransform.localScale = new Vector3(1,1,1);

		Vector3 dir = _targetPosition - _startPosition;

		// Taking the absolute value of y, doubled, always tilts the launch direction upward; e.g.
		// dir (4,-2) becomes (4,4), a 45° heading.
		transform.up = new Vector3(dir.x, Mathf.Abs(dir.y) * 2 , 0).normalized;
		
		StartCoroutine(Move());

		gameObject.tag = _tag;
	}
	
	IEnumerator Move()
	{
		float turnSpeed = 0.1f;
		float speed = 20;
		float theta = 0;

		while(true)
		{
			yield return null;
			
			theta += 10;
			// The sine term clamps to 0.1..1, so each frame multiplies turnSpeed by 1.0 to 1.9 and
			// steering keeps tightening; e.g. theta 10 gives about 1.07.
			turnSpeed *= 0.9f + Mathf.Clamp(Mathf.Sin(theta * Mathf.Deg2Rad),0.1f,2);

			Vector2 offsetWithtarget = targetPosition - ownSpriteObject.ownTransform.position;
			// Subtracting 90 aims the sprite's up axis, which it moves along, at the target.
			float deg = Mathf.Atan2(offsetWithtarget.y, offsetWithtarget.x) * Mathf.Rad2Deg - 90;
			Quaternion tarQut = Quaternion.AngleAxis(deg, Vector3.forward);
			if(ownSpriteObject.ownTransform.rotation != tarQut)
			{
				ownSpriteObject.ownTransform.rotation = Quaternion.Slerp(ownSpriteObject.ownTransform.rotation, tarQut, turnSpeed * Time.deltaTime);
			}

			ownSpriteObject.ownTransform.position += ownSpriteObject.ownTransform.up * speed * Time.deltaTime;
			
			// Copies y into z, so depth follows vertical position.
			ownSpriteObject.ownTransform.position = new Vector3(ownSpriteObject.ownTransform.position.x, ownSpriteObject.ownTransform.position.y , ownSpriteObject.ownTransform.position.y);

			if (Vector2.Distance(ownSpriteObject.ownTransform.position, targetPosition) < 1f){
				AudioManager.Instance.PlayEffect("t_sound");
				EffectManager.Instance.Activate(ownSpriteObject.ownTransform.position, 'T');
				// Zero alpha hides the bomb without deactivating it.
				ownSpriteObject.ownSpriteRenderer.color = new Color(1,1,1,0);
				Check();
				break;
			}
		}
		
		gameObject.SetActive(false);
	}

	void Check()
	{
		Collider2D[] hits = Physics2D.OverlapCircleAll(ownSpriteObject.ownTransform.position, 3, 2560);
		
		if(hits.Length > 0)
		{
			for(int i = 0; i < hits.Length; ++i)
			{
				// Unit is checked first, so an object with both components only takes Unit damage.
				if(hits[i].transform.GetComponent<Unit>())
				{
					hits[i].transform.GetComponent<Unit>().CurHP -= attack;
				}
				else if(hits[i].transform.GetComponent<RescueUnit>())
				{
					hits[i].transform.GetComponent<RescueUnit>().CurHP -= attack;
				}
			}
		}
	}
}
