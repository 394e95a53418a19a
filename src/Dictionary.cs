/*
 * Plays the attack frames at 0.1 s each, then, while the target stays set and active, sends a
 * volley of alphabet missiles at each Enemy or Rescue collider within attackRange every 0.2 s,
 * four volleys at most, and finally restores the resting sprite.
 */
using UnityEngine;
using System.Collections;

public class Dictionary : Unit {
	/// <summary>
	/// Each missile gets one of these tints at random.
	/// </summary>
	private Color[] color = {
		new Color32(44, 183, 156, 255),
		new Color32(221, 192, 16, 255),
		new Color32(219, 59, 132, 255),
		new Color32(120, 43, 193, 255)
	};

	public override void Attack() {
		StartCoroutine(AttackWithAnimation());
	}
	
	private IEnumerator AttackWithAnimation() {
		
		int nowAni = 0;
		ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[0];
		int count = 0; 
		float frameRate = 0.1f;

		AudioManager.Instance.PlayEffect("dictionary_sound");
				
		while(true) {
			yield return new WaitForSeconds(frameRate);
			nowAni++;

			// Once the frames run out, the sprite stays on the last frame; count reaches 4 on the
			// fourth volley, so the loop ends there.
			if(nowAni >= aniSpriteList.Count) {
				// 무한루프 방지용
				frameRate = 0.2f;
				
				if(targetTransform == null)
					break;
				
				if(!targetTransform.gameObject.activeSelf)
					break;

				AttackRange();
				count++;

				if(count > 3)
					break;
			}
			else {
				ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];	
			}
		}

		ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
	}

	private void AttackRange() {
		Collider2D[] coll = Physics2D.OverlapCircleAll(ownSpriteObject.ownTransform.position, ownInfo.attackRange, 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("Rescue"));

		if(coll.Length > 0) {
			for(int i = 0, count = coll.Length; i < count; i++)
				BulletManager.Instance.ActivateAlphabetMissile(CenterPosition, coll[i].transform, color[Util.GetRand(0, 4)], Util.GetRand(ownInfo.minAttack, ownInfo.maxAttack + 1));
		}
	}
}
