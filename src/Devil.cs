using UnityEngine;
using System.Collections;

/// Enemy
/// Key : t
public class Devil : Unit {

	/// <summary>
	/// Attack this instance.
	/// </summary>
	public override void Attack() {
		StartCoroutine(AttackWithAnimation());
	}

	/// <summary>
	/// Attacks the with animation.
	/// </summary>
	private IEnumerator AttackWithAnimation() {
		float frameRate = 0.1f;
		int nowAni = 0;
		ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[0];
		
		while(true) {
			yield return new WaitForSeconds(frameRate);
			nowAni++;

			// 6프레임 동안 공격한다.
			// 2 4 6 일때 공격이, 8일때 종료됨.
			if(nowAni == 2 || nowAni == 4 || nowAni == 6) {
				if(targetTransform == null)
					break;
				
				if(!targetTransform.gameObject.activeSelf)
					break;

				float boundary = 0;
				
				if(targetUnit)
					boundary = ownInfo.attackRange + targetUnit.ownInfo.size * .5f;
				else
					boundary = ownInfo.attackRange + targetTransform.GetComponent<RescueUnit>().jailObject.ownSpriteRenderer.sprite.bounds.extents.y;

				EffectManager.Instance.Activate(ownSpriteObject.ownTransform.position + new Vector3(ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.x * (LookDirection.x > 0 ? 1 : -1), 0f), ownInfo.letter);
				AudioManager.Instance.PlayEffect("d_sound");

				//업그레이드에 따른 능력치 상승
				int level = DataManager.Instance.unitLevelTable[ownInfo.letter];
				// Each level above 1 adds unitUpgradeUnitTable[letter] to the minimum roll against
				// units and the jail; the maximum stays the same.
				int plus = (Mathf.Clamp(level, 1, 11) - 1) * UnitInfoTable.unitUpgradeUnitTable[ownInfo.letter];

				if(targetUnit)
					targetUnit.CurHP -= Util.GetRand(ownInfo.minAttack + plus, ownInfo.maxAttack + 1);
				else 
					targetTransform.GetComponent<RescueUnit>().CurHP -= Util.GetRand(ownInfo.minAttack + plus, ownInfo.maxAttack + 1);

				ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
			}
			else if(nowAni >= aniSpriteList.Count) {
				break;
			}

			ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];	
		}

		ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
	}
}
