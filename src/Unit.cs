/*
 * Base behaviour for pooled units that move with a group Controller, look for targets and fight.
 * Activate resets a unit and starts two coroutines: UpdateAgent runs the per-frame state machine
 * (StandBy, Move, Battle) through UpdateChange and ActByState, and UpdateCheckAround rescans for
 * the nearest foe and sets Battle or StandBy. Damage goes through the CurHP setter, which flashes
 * the sprite, grants enemy rewards and moves the unit to Die. The CurState setter calls
 * OnCurStateChange only on a real change. Die and Disable fade the unit out, remove it from
 * controller.unitList and switch the controller off once that list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;

public class Unit : MonoBehaviour {
	public List<Sprite> aniSpriteList;
	/// <summary>
	/// Set by Activate; attack coroutines and the StandBy transition put this sprite back after
	/// animating.
	/// </summary>
	protected Sprite originSprite;
	/// <summary>
	/// Current color tween on the sprite; it is paused before a new color tween starts so the new
	/// one takes over the color.
	/// </summary>
	protected Tween spriteRendererTween;

	//cache해서 사용할 component들
	public CapsuleCollider2D ownCapsuleCollider;
	public Rigidbody2D ownRigidBody;
	public Controller controller;
	public SpriteObject ownSpriteObject;
	public UnitInfo ownInfo;

	//상태에 따른 타겟
	protected Unit targetUnit;
	[SerializeField]
	protected Transform targetTransform;

	[SerializeField]
	protected Vector2 aheadVector;
	[SerializeField]
	protected Vector2 moveVector;
	protected Vector2 accelerationVector;
	[SerializeField]
	private Vector2 lookDirection;
	
	protected bool isScaling = true;

	/// <summary>
	/// Time of the last target scan; FindEnemy skips scans less than 0.2 s apart.
	/// </summary>
	private float enemyCheckOld;
	private float obstacleCheckOld;

	[SerializeField]
	protected bool isCanControl;
	/// <summary>
	/// Time.time of the last attack check in OnBattle; Activate sets it so a fresh unit waits one
	/// attackDelay before its first attack.
	/// </summary>
	protected float attackOld;

	[SerializeField]
	protected int curHP;
	/// <summary>
	/// Equals the starting curHP set by Activate, upgrades included, and caps the CurHP setter.
	/// </summary>
	protected int maxHP;
	[SerializeField]
	protected eUnitState curState;
	/// <summary>
	/// 유닛이 컨트롤 가능 상태인지
	/// </summary>
	/// <value>The is can control.</value>
	public bool IsCanControl {
		get { return isCanControl;}
		set { isCanControl = value;}
	}
	/// <summary>
	/// Returns [top-left, bottom-right] with the transform at the sprite's bottom centre; e.g.
	/// position (0,0), extents.x 0.5, size.y 1 gives [(-0.5,1),(0.5,0)].
	/// </summary>
	public Vector2[] GetBoundingBox {
	get {
			Vector2 pivot = 
				new Vector2(ownSpriteObject.ownTransform.position.x - ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.x,
				            ownSpriteObject.ownTransform.position.y + ownSpriteObject.ownSpriteRenderer.sprite.bounds.size.y);
			
			Vector2 target = 
				new Vector2(ownSpriteObject.ownTransform.position.x + ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.x,
				            ownSpriteObject.ownTransform.position.y);
			
			return new Vector2[] { pivot, target };
		}
	}
		
	/// <summary>
	/// Grows the box by half attackRange on each side and also reaches below the feet; with the
	/// sprite above and attackRange 1 it gives [(-1,1.5),(1,-1.5)].
	/// </summary>
	public Vector2[] GetAttackBoundingBox {
		get {
			Vector2 pivot = 
				new Vector2(ownSpriteObject.ownTransform.position.x - (ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.x + ownInfo.attackRange * .5f),
				            ownSpriteObject.ownTransform.position.y + (ownSpriteObject.ownSpriteRenderer.sprite.bounds.size.y + ownInfo.attackRange * .5f));
			
			Vector2 target = 
				new Vector2(ownSpriteObject.ownTransform.position.x + (ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.x + ownInfo.attackRange * .5f),
				            ownSpriteObject.ownTransform.position.y - (ownSpriteObject.ownSpriteRenderer.sprite.bounds.size.y + ownInfo.attackRange * .5f));

			return new Vector2[] { pivot, target };
		}
	}

	/// <summary>
	/// Raises the feet position by half the sprite height.
	/// </summary>
	public Vector2 CenterPosition {
		get  { return ownSpriteObject.ownTransform.position + new Vector3(0f, ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.y); }
	}

	/// <summary>
	/// The value is always stored, but flipping and OnLookDirectionChange happen only while
	/// controllable; x == 0 keeps the current flip.
	/// </summary>
	public Vector2 LookDirection {
		get { return lookDirection; }
		set {
			lookDirection = value;

			if(!isCanControl) return;

			if(lookDirection.x > 0)
				ownSpriteObject.ownSpriteRenderer.flipX = false;
			else if(lookDirection.x < 0)
				ownSpriteObject.ownSpriteRenderer.flipX = true;

			OnLookDirectionChange();
		}
	}
	
	public Vector2 MoveVector {
		get { return moveVector; }
	}

	public int CurHP {
		get { return curHP; }
		set {	
			int old = curHP;
			curHP = value;
			// HP is capped at the HP Activate gave the unit, upgrades included.
			if(curHP > maxHP) curHP = maxHP;

			// Only a unit that was alive before the change stops its fade tween and shows damage
			// text, so hits on an already dead unit stay silent.
			if(old > 0) {
				//리저렉션 이펙트
				if(isCanControl) {
					if(spriteRendererTween != null) 
						spriteRendererTween.Pause();

					ownSpriteObject.ownSpriteRenderer.color = Color.white;
				}

				if(CompareTag("Enemy")){
					// curHP - old is negative for damage and is taken after the maxHP cap.
					UIManager.Instance.gameUI.ActivateDamageText(ownSpriteObject.ownTransform.position + new Vector3(0f, 1f), curHP - old, gameObject.tag);
				}
			}

			// The Die check makes the money, KeyEnergy and kill count rewards happen once per
			// death.
			if(curHP <= 0) {
				if(CurState != eUnitState.Die){
					if(CompareTag("Enemy")){
						MoneyPlusManager.Instance.Activate(ownSpriteObject.ownTransform.position + new Vector3(0f, ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.y));
						
						EffectManager.Instance.ActivateDieEffect(ownSpriteObject.ownTransform.position + new Vector3(0f, ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.y), 1f);
						
						GameManager.Instance.GetMoney += ownInfo.money;
						GameManager.Instance.KeyEnergy += 5;
						
						GameManager.Instance.enemyDieCountDic[ownInfo.letter]++;
						
						//적 카운트
						if(controller.GetComponent<EnemyController>().IsControl)
							GameManager.Instance.enemyCountDic[ownInfo.letter]--;


						//t같은 경우 
						if(ownInfo.letter == 't') {
							//상태만 바꾸고 나머지는 그대로 유닛 사라지는 효과도없앰.
							curState = eUnitState.Die;
							// For 't' the field is set directly, so OnCurStateChange does not run:
							// no fade and no removal; only the flash plays, and UpdateAgent stops
							// because it reads curState.
							Hit (Color.white);
						}
					}

					// Every other letter goes through the setter, which starts the Die fade-out in
					// OnCurStateChange.
					if(ownInfo.letter != 't') CurState = eUnitState.Die;
				}
			}
			else {
				if(isCanControl)
					Hit (Color.white);
			}
		}
	}

	/// <summary>
	/// Assigning the current state again does nothing, so OnCurStateChange is not repeated.
	/// </summary>
	public eUnitState CurState {
		get { return curState; }
		set {
			bool isCurStateChanged = (curState != value);			
			curState = value;
			
			if(isCurStateChanged)
				OnCurStateChange(value);
		}
	}
	#region 로직
	public virtual void OnEnable() {
	}
	
	/// <summary>
	/// 오브젝트 풀링에 의해 다시 활성화될때
	/// </summary>
	public void Activate(UnitInfo _info, Controller _parentController, Sprite _sprite, Vector2 _spawnPos, string _tag, bool _isFirst = false) {
		// Resets a pooled unit; the target fields are cleared before the coroutines start, so they
		// never act on a target left over from before.
		ownInfo = _info;
		controller = _parentController;
		// z is kept equal to y here and on every frame in UpdateAgent.
		ownSpriteObject.ownTransform.position = new Vector3(_spawnPos.x, _spawnPos.y, _spawnPos.y);
		
		ownSpriteObject.ownSpriteRenderer.sprite = _sprite;
		originSprite = _sprite;
		
		gameObject.tag = _tag;
		targetTransform = null;
		targetUnit = null;
		
		#region 업그레이드에 따른 능력치 변화
		// Friendly units except 'A' and '!' gain 5% HP per level above 1, with the level clamped
		// to 1..11; e.g. hp 100 at level 4 gives 100 + 15 = 115.
		if(CompareTag("Friendly") && (ownInfo.letter != 'A' && ownInfo.letter != '!')) {
			int level = Mathf.Clamp(DataManager.Instance.unitLevelTable[ownInfo.letter], 1, 11) - 1;
			float value = level * 0.05f;
			curHP = _info.hp + (int)(_info.hp * value);
		} else {
			curHP = _info.hp;
		}
		maxHP = curHP;
		#endregion
		
		isScaling = true;
		
		// A unit coming back from Die changes state here, so OnCurStateChange clears the movement
		// vectors and restores originSprite.
		CurState = eUnitState.StandBy;
		// Started by name so OnDisable can stop UpdateAgent with StopCoroutine("UpdateAgent").
		StartCoroutine("UpdateAgent");
		StartCoroutine("UpdateCheckAround");

		if (CompareTag("Enemy")) {
			// The large enemy mass keeps physics pushes from friendly units from moving enemies
			// much.
			ownRigidBody.mass = 10000;
		}
		else {
			ownRigidBody.mass = 1;
		}
		
		// isCanControl is still the old value here, so the flip is applied only if the unit was
		// controllable before.
		LookDirection = Vector2.down;
		attackOld = Time.time;
			
		// Fades in from alpha 0 over 0.5 s; the tween is stored so Hit, CurHP and StopControl can
		// pause it.
		ownSpriteObject.ownSpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
		spriteRendererTween = ownSpriteObject.ownSpriteRenderer.DOFade(1f, 0.5f);

		isCanControl = true;
		
		#region 버프 활성화
		// hasBuff wins over hasBuffOnce, so a unit never gets both.
		if(ownInfo.hasBuff) {
			StartCoroutine("UpdateBuff");
		}
		else if(ownInfo.hasBuffOnce) {
			BuffOnce();
		}
		#endregion

		//capsule collider 재설정
		ownCapsuleCollider.direction = ownSpriteObject.ownSpriteRenderer.bounds.size.x > ownSpriteObject.ownSpriteRenderer.bounds.size.y ? CapsuleDirection2D.Horizontal : CapsuleDirection2D.Vertical;
		// The capsule lies along the larger rendered side, takes half the bounds as its size and
		// is raised a quarter of the height; e.g. bounds 2 x 4 give Vertical, size (1,2), offset
		// (0,1).
		ownCapsuleCollider.size = new Vector2(ownSpriteObject.ownSpriteRenderer.bounds.extents.x, ownSpriteObject.ownSpriteRenderer.bounds.extents.y);
		ownCapsuleCollider.offset = new Vector2(0f, ownSpriteObject.ownSpriteRenderer.bounds.extents.y * .5f);
		
		ownSpriteObject.ownTransform.localScale = Vector3.one;

		// A first spawn has no collider for 1 s until ActivateWithDelay enables it.
		if(_isFirst) {
			ownCapsuleCollider.enabled = false;
			Invoke("ActivateWithDelay", 1f);
		}
		else {
			ownCapsuleCollider.enabled = true;
		}
	}
	
	void OnDisable() {
		// Cancels every pending Invoke on this unit, including CheckTime, FreeControl and
		// ActivateWithDelay.
		CancelInvoke();
		StopCoroutine("UpdateAgent");
	}
	
	void OnBecameInvisible() {
		// An off-screen controlled enemy other than 't' is despawned after 25 s unless
		// OnBecameVisible cancels it first.
		if(gameObject.CompareTag("Enemy") && ownInfo.letter != 't' && gameObject.activeSelf && controller.GetComponent<EnemyController>().IsControl) {
			Invoke("CheckTime", 25f);
		}
	}
	
	void OnBecameVisible() {
		CancelInvoke("CheckTime");
	}
	
	/// <summary>
	/// Despawns without death rewards, score or fade: it leaves the list, decrements the enemy
	/// count and deactivates at once.
	/// </summary>
	private void CheckTime() {
		//테이블에서 제외 조치
		if(controller.unitList.Contains(this))
			controller.unitList.Remove(this);
		
		//잔존 유닛 없으면 컨트롤러 꺼줌
		if(controller.unitList.Count <= 0)
			controller.gameObject.SetActive(false);

		if(controller.GetComponent<EnemyController>().IsControl)
			GameManager.Instance.enemyCountDic[ownInfo.letter]--;

		gameObject.SetActive(false);
	}
	
	private void ActivateWithDelay() {
		ownCapsuleCollider.enabled = true;
	}

	/// <summary>
	/// 기본 공격을 행한다.
	/// </summary>
	public virtual void Attack() {
	}


	/// <summary>
	/// 버프를 행한다.
	/// </summary>
	public virtual void Buff() {
	}
	
	/// <summary>
	/// LookDirection이 바뀔때 오버라이딩 가능: 주로 에니메이션에 사용된다.
	/// </summary>
	public virtual void OnLookDirectionChange() {
	}
	
	/// <summary>
	/// 유닛이 피격 당하면 활성화되는 함수
	/// </summary>
	public virtual void Hit(Color _originColor) {
		// Flashes toward the tint and back twice (4 yoyo loops of 0.1 s, 0.4 s in all), then ends
		// on white.
		if(spriteRendererTween != null) 
			spriteRendererTween.Pause();
		
		ownSpriteObject.ownSpriteRenderer.color = _originColor;
		spriteRendererTween = ownSpriteObject.ownSpriteRenderer.DOColor(new Color32(198, 20, 75, 255), 0.1f).SetLoops(4, LoopType.Yoyo).OnComplete(()=> {
			ownSpriteObject.ownSpriteRenderer.color = Color.white;
		});
	}

	/// <summary>
	/// 버프. 1번만 사용된다.
	/// </summary>
	public virtual void BuffOnce() {
	}
	
	/// <summary>
	/// 버프 코루틴
	/// </summary>
	private IEnumerator UpdateBuff() {
		// The wait is built once, so buffDelay is read only when the coroutine starts; it runs
		// until StopAllCoroutines in Die or Disable.
		WaitForSeconds waitSec = new WaitForSeconds(ownInfo.buffDelay);

		while(true) {
			yield return waitSec;
			Buff();
		}
	}
	
	/// <summary>
	/// 컨트롤을 잠시 멈추고 _color로 바꿔준다.
	/// </summary>
	public void StopControl(float _sec, Color _color, bool _isColorChange = false) {
		// Calls made while already stopped are ignored, so they cannot extend a running stop.
		if(!isCanControl)
			return;
		
		// 't' and 'b' units are never stopped.
		if(ownInfo.letter == 't' || ownInfo.letter == 'b') 
			return;
		
		CancelInvoke("FreeControl");
		// A new stop replaces any pending FreeControl, so control returns _sec after the latest
		// call.
		Invoke("FreeControl", _sec);
		
		if(_isColorChange) {
			ownSpriteObject.ownSpriteRenderer.color = Color.white;
			if(spriteRendererTween != null) 
				spriteRendererTween.Pause();
			
			// Shifts to _color over 0.5 s, waits 0.5 s, then goes back to white over 0.5 s.
			spriteRendererTween = ownSpriteObject.ownSpriteRenderer.DOColor(_color, 0.5f).OnComplete(()=> {
				spriteRendererTween = ownSpriteObject.ownSpriteRenderer.DOColor(Color.white, 0.5f).SetDelay(0.5f);
			});
		}
		
		isCanControl = false;
	}
	
	/// <summary>
	/// 다시 컨트롤 가능해질때
	/// </summary>
	private void FreeControl() {
		isCanControl = true;
	}

	#region 유닛 행동
	private IEnumerator UpdateAgent() {
		while(true) {
			
			//어떤 상황에서든 더이상 유닛이 필요없을때(유닛이 죽을때)
			if(curState == eUnitState.Die)
				break;
			
			// While stopped, the unit neither acts nor animates, but the loop keeps running so it
			// resumes after FreeControl.
			if(isCanControl) {
				UpdateChange();
				MoveAnimation();
				
				ownSpriteObject.ownTransform.position = new Vector3(ownSpriteObject.ownTransform.position.x, ownSpriteObject.ownTransform.position.y, ownSpriteObject.ownTransform.position.y);
			}

			yield return null;
		}
	}
	
	protected virtual void MoveAnimation() {
		// Pulses the scale: it grows until y exceeds 1.1, shrinks back below 1, then grows again
		// only while speed is at least 0.5, so idle units rest near 1.
		if(isScaling) {
			if(ownSpriteObject.ownTransform.localScale.y > 1.1f) {
				isScaling = false;
			}
			else {
				ownSpriteObject.ownTransform.localScale += CustomConstants.SCALE_ANIMATION_VALUE * Time.deltaTime;
			}
		}
		else {
			if(ownSpriteObject.ownTransform.localScale.y  < 1f) {
				if(moveVector.magnitude >= 0.5f) {
					isScaling = true;
				}
			}
			else {
				ownSpriteObject.ownTransform.localScale -= CustomConstants.SCALE_ANIMATION_VALUE * Time.deltaTime;
			}
		}
	}

	private IEnumerator UpdateCheckAround() {		
		WaitForSeconds waitSec = new WaitForSeconds(0.02f);		
		
		yield return new WaitForSeconds(1f);

		// Needs a layer named exactly as the tag; the 1 s wait runs first, so the unit moves to
		// its tag's layer only after that.
		gameObject.layer = LayerMask.NameToLayer(gameObject.tag);

		while(true) {
			// Runs every 0.02 s, but FindEnemy only scans every 0.2 s.
			if(isCanControl)
				CheckAround(Time.time);
			
			yield return waitSec;
		}
	}
	
	protected virtual void UpdateLocation() {
		// Speed is capped at 4.5 units per second before the step is scaled by deltaTime.
		moveVector = Limit(moveVector, 4.5f);
		
		ownSpriteObject.ownTransform.position += (Vector3)moveVector * Time.deltaTime;
		accelerationVector *= 0f; //가속력을 초기화
	}

	/// <summary>
	/// 전진하는 힘을 this에 가함
	/// </summary>
	/// <param name="_force">_force.</param>
	private void ApplyForce(Vector2 _force) {
		accelerationVector += _force;
	}
	
	/// <summary>
	/// 매프레임 시행되는 return값을 무시해야 하는 coroutine
	/// </summary>
	public void UpdateChange() {
		if(isCanControl)
			ActByState();
	}
	
	public bool ContainBoundingBox(Vector2[] _target) {
		Vector2[] myBoundingBox = GetBoundingBox;	
		
		// Overlap test on two [top-left, bottom-right] boxes with y up; strict comparisons mean
		// boxes that only touch do not count.
		if(myBoundingBox[0].x < _target[1].x && myBoundingBox[0].y > _target[1].y &&
		   myBoundingBox[1].x > _target[0].x && myBoundingBox[1].y < _target[0].y)
			return true;
		
		return false;
	}
	
	private void ActByState() {
		switch(curState) {
			case eUnitState.StandBy:
				OnStandBy();
				break;
			
			case eUnitState.Move:
				OnMove();
				break;
			
			case eUnitState.Battle:
				OnBattle();
				break;
		}
	}

	/// <summary>
	/// battle 상태일때 사용되는 함수: 오버라이딩 가능
	/// </summary>
	protected virtual void OnBattle() {
		//어떠한 이유로 타겟이 없을때 standby상태로
		if(targetTransform == null) {
			// Missing, inactive or dead targets send the unit back to StandBy, where FindEnemy can
			// pick a new one.
			CurState = eUnitState.StandBy;
			return;
		}

		if(!targetTransform.gameObject.activeSelf) {
			CurState = eUnitState.StandBy;
			return;
		}

		//타겟이 체력이 없을때
		if(targetUnit != null) {
			if(targetUnit.CurHP <= 0) {
				CurState = eUnitState.StandBy;
				return;
			}
		}
		else {
			if(targetTransform.GetComponent<RescueUnit>().CurHP <= 0) {
				CurState = eUnitState.StandBy;
				return;
			}
		}

		//나를 중심으로 target의 위치
		Vector2 centerToTarget = targetTransform.position - ownSpriteObject.ownTransform.position;

		// Unit targets are measured centre to centre; a rescue target uses raw transform
		// positions.
		if(targetUnit)
			centerToTarget = targetUnit.CenterPosition - CenterPosition;

		float distance = centerToTarget.magnitude;
		centerToTarget.Normalize();

		// Attacks happen at most once per attackDelay; attackOld is reset even when out of range,
		// so a miss waits a full delay again.
		if(Time.time - attackOld > ownInfo.attackDelay) {
			float boundary = 0;

			if(targetUnit == null) {
				// Jail targets use attackRange plus the jail sprite's full rendered width.
				boundary = ownInfo.attackRange + targetTransform.GetComponent<RescueUnit>().jailObject.ownSpriteRenderer.bounds.size.x;

				if(distance <= boundary)
					OnAttack();				
			}
			else {
				// Melee units need the attack box to overlap the target's box; ranged units need
				// distance below attackRange plus half the target's size.
				if(!ownInfo.isRange) {
					if(targetUnit.ContainBoundingBox(GetAttackBoundingBox))
						OnAttack();
				}
				else {
					boundary = ownInfo.attackRange + targetUnit.ownInfo.size * .5f;;

					if(distance < boundary)
						OnAttack();
				}
			}

			attackOld = Time.time;
		}
		
		// Battle units keep following the controller each frame while fighting.
		OnMove();
	}

	/// <summary>
	/// standby 상태일때 사용되는 함수: 오버라이딩 가능
	/// </summary>
	protected virtual void OnStandBy() {
		// While the group is idle, a unit drifts back at speed 3 only when its squared offset is
		// over 0.85 x totalSize; e.g. totalSize 10 needs an offset longer than about 2.92.
		if(controller.isMove) {
			CurState = eUnitState.Move;
		}
		else {
			Vector2 targetForce = controller.GetMoveDirection(ownSpriteObject.ownTransform.position);
			
			if(targetForce.sqrMagnitude > controller.totalSize * .85f) {
				targetForce.Normalize();
				LookDirection = targetForce;
				moveVector = targetForce;
				moveVector *= 3f;
				moveVector = Limit(moveVector, 4.5f);
				ownSpriteObject.ownTransform.position += (Vector3)moveVector * Time.deltaTime;
			}
			else {
				moveVector *= 0f;
			}
		}
	}

	/// <summary>
	/// move 상태일때 사용되는 함수: 오버라이딩 가능
	/// </summary>
	protected virtual void OnMove() {
		//체크
		if(!controller.isMove) {
			// The state switches, but the unit still moves once this frame.
			CurState = eUnitState.StandBy;
		}
		
		//ShipController에서 그룹 타겟으로 ahead랑 move Vector를 구함.
		aheadVector = controller.GetMoveDirection(ownSpriteObject.ownTransform.position);
		// The controller's direction becomes the velocity, which UpdateLocation then caps at 4.5.
		moveVector = aheadVector;
		
		UpdateLocation();
		
		LookDirection = moveVector.normalized;
	}
	
	protected virtual void OnChasing(Vector2 _offsetWithTarget) {
		// Adds the offset to the current velocity before capping, so the chase builds up over
		// frames.
		moveVector += _offsetWithTarget;
		moveVector = Limit(moveVector, 4.5f);
		LookDirection = moveVector;

		UpdateLocation();
	}

	/// <summary>
	/// 공격할때 쓰이는 함수: 오버라이딩 가능
	/// </summary>
	protected virtual void OnAttack() {
		Vector2 aheadToTarget = targetTransform.position - ownSpriteObject.ownTransform.position;
		
		// A friendly unit in a moving group keeps pace with the group while it attacks.
		if(CompareTag("Friendly") && controller.isMove) {
			float angle = Vector2.Dot(aheadToTarget.normalized, controller.GetMoveDirection(ownSpriteObject.ownTransform.position));
			
			//누적된 힘이 다르기 때문에, 타워와 함선은 각각의 방향을 가진다.
			//각각의 함선이 가진 힘의 방향이 다르지만, 통제된 함선일때는 같게 해준다.
			//사실 각각의 방향을 가지게 해도 통제된 무리 자체의 속도가 매우 빠르기 때문에 적을 추격할만 하지만
			//같은 방향으로 나아가게함으로써 전략성을 부여
			OnMove();
		}

		LookDirection = aheadToTarget.normalized;
		
		Attack();
	}
	
	/// <summary>
	/// 상태가 바뀔때 작동되는 함수
	/// 오버라이딩 가능하지만 base을 해주어서
	/// 기존의 속성(스프라이트, look)을 살려다가 추가해주는 것이 좋음
	/// </summary>
	protected virtual void OnCurStateChange(eUnitState _state) {
		switch (_state) {
			// Entering StandBy stops the unit and restores its resting sprite; the color reset is
			// skipped while control is stopped so the StopControl tint stays.
			case eUnitState.StandBy: {				
				if(isCanControl) {
					ownSpriteObject.ownSpriteRenderer.color = Color.white;
				}
					
				aheadVector = Vector2.zero;
				moveVector = aheadVector;
				ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
			}
			break;
			
			case eUnitState.Move: {
			}
			break;
			
			case eUnitState.Battle: {
			}
			break;
			
			case eUnitState.Die: {
				// Stops UpdateAgent, UpdateCheckAround and UpdateBuff, so the dying unit no longer
				// acts or scans.
				StopAllCoroutines();
				// Removes this unit's size from the group total used by OnStandBy's regroup
				// threshold.
				controller.totalSize -= ownInfo.size;
				//함선 파괴 되었을 시 파워 해제
				if(ownInfo.letter == 'P')
					GameManager.Instance.IsPowerUp = false;
				// The list, score and deactivation work waits for the 0.5 s fade to end.
				spriteRendererTween = ownSpriteObject.ownSpriteRenderer.DOFade(0f, 0.5f).OnComplete(() => {
					//테이블에서 제외 조치
					if(controller.unitList.Contains(this)) 
						controller.unitList.Remove(this);
				
					if(gameObject.CompareTag("Enemy")) {
						GameManager.Instance.Score += UnitInfoTable.enemyScoreTable[ownInfo.letter];
						
						//남아있는 유닛이 없으면 controller를 끔
						if(controller.unitList.Count <= 0) 
							controller.gameObject.SetActive(false);
					}
					else if(gameObject.CompareTag("Friendly") && controller.unitList.Count <= 0) {
						// The last friendly unit dying ends the game.
						GameManager.Instance.CurState = eGameState.GameOver;
					}
					
					ownSpriteObject.ownTransform.gameObject.SetActive(false);		
				});
			}
			break;
		}
	}
	#endregion
	#endregion

	/// <summary>
	/// Die Animation 없이 바로 사라진다.(기간 만료.)
	/// </summary>
	public void Disable() {	
		// Expiry: unlike Die there is no score, no reward and no game-over check, and the
		// controller is switched off when empty whatever the tag.
		StopAllCoroutines();
		CancelInvoke();
		
		EffectManager.Instance.ActivateDieEffect(ownSpriteObject.ownTransform.position + new Vector3(0f, ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.y), 1f);
		controller.totalSize -= ownInfo.size;
		spriteRendererTween = ownSpriteObject.ownSpriteRenderer.DOFade(0f, 0.5f).OnComplete(() => {
			//테이블에서 제외 조치
			if(controller.unitList.Contains(this)) 
				controller.unitList.Remove(this);
			
			//남아있는 유닛이 없으면 controller를 끔.
			if(controller.unitList.Count <= 0) 
				controller.gameObject.SetActive(false);

			ownSpriteObject.ownTransform.gameObject.SetActive(false);
		});
	}
							
	#region 타겟찾기
	private void CheckAround(float _time) {
		FindEnemy(_time);
	}
	
	/// <summary>
	/// 시야 범위 안에서 가장 가까운 대상을 찾아 targetUnit결정
	/// </summary>
	/// <param name="_time">Time.time</param>
	private void FindEnemy(float _time) {
		// Units without an attack never scan, so they keep whatever state they have.
		if(!ownInfo.hasAttack)
			return;
		
		if(_time - enemyCheckOld < 0.2f)
			return;

		enemyCheckOld = _time;

		// Friendly units and all others scan with different layer masks.
		int mask = -1;
		if(CompareTag("Friendly")) {
			mask = 2560;
		} else {
			mask = 256;
		}

		//레이어에 맞는 것만 충돌하도록
		Vector2 extent = new Vector2(ownSpriteObject.ownSpriteRenderer.bounds.extents.x, ownSpriteObject.ownSpriteRenderer.bounds.extents.y);

		// Only colliders within sightRange are considered.
		Collider2D[] colls = Physics2D.OverlapCircleAll(ownSpriteObject.ownTransform.position, ownInfo.sightRange, mask);
			
		float distance = 9999f;

		// The target is cleared on each scan, so the unit keeps no target that has left sight.
		targetTransform = null;
		targetUnit = null;
		for(int i = 0, count = colls.Length; i < count; i++) {
			Collider2D coll = colls[i];

			if(!coll.transform.gameObject.activeSelf)
				continue;

			// Keeps the nearest active collider by squared distance; the first one found seeds the
			// comparison.
			if(targetTransform == null) {
				targetTransform = coll.transform;
				distance = (ownSpriteObject.ownTransform.position - targetTransform.position).sqrMagnitude;
			}
			else {
				float newDistance = (ownSpriteObject.ownTransform.position - colls[i].transform.position).sqrMagnitude;

				if(newDistance < distance) {
					targetTransform = coll.transform;
					distance = newDistance;
				}
			}
		}

		// A static flag shared by all units, so it reflects the most recent scan by any unit.
		Controller.prisonScramble = false;

		if(targetTransform == null) {
			CurState = eUnitState.StandBy;
		}
		else {
			// Rescue targets leave targetUnit null, which sends OnBattle and attacks down the
			// RescueUnit path.
			if(targetTransform.CompareTag("Rescue")) {
				Controller.prisonScramble = true;
			} else {
				targetUnit = targetTransform.GetComponent<Unit>();
			}

			CurState = eUnitState.Battle;
		}
	}
	#endregion
	
	protected Vector2 Limit(Vector2 _vector, float _max) {
		// Caps length while keeping direction; e.g. (6,8) with max 4.5 becomes (2.7,3.6).
		if(_vector.sqrMagnitude >= _max * _max) {
			return _vector.normalized * _max;
		}
		
		return _vector;
	}
}
