/*
 * Spawns and steers one enemy group. Activate places the units on a tightening spiral around a
 * point and, when controlled, starts CheckAgents. That coroutine keeps pointing the group at a
 * jittered spot near the player and turning movement on and off at random intervals. Setting
 * IsControl restarts or stops that loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : Controller
{
    bool isControl;

    public bool IsControl
    {
        get
        {
            return isControl;
        }
		set 
        {
            isControl = value;
            OnIsControlChange(value);
        }
    }

    float time;

	private void Awake()
	{
        // The list must exist before Activate appends units to it.
        unitList = new List<Unit>();
    }
	public void Activate(Vector2 _pos, List<UnitInfo> _unitInfoList, bool _isControl)
    {     
        totalSize = 0;

        // Sets the field directly, so the setter's coroutine restart does not run here; only the
        // check below starts the loop.
        isControl = _isControl;

        float angle = 30.0f;
        float base_distance = 0;

        ownTransform.position = _pos;
        for (int i = 0; i < _unitInfoList.Count; i++)
        {       
            UnitInfo unitInfo = new UnitInfo(_unitInfoList[i]);
            eUnitType eUnitType;
            switch(unitInfo.letter)
			{
                case 'e': eUnitType = eUnitType.Enemy; break;
                case '1': eUnitType = eUnitType.StrongEnemy; break;
                case 'l': eUnitType = eUnitType.LongEnemy; break;
                case '2': eUnitType = eUnitType.StrongLongEnemy; break;
                case 'm': eUnitType = eUnitType.EnemyMiniBoss; break;
                case '3': eUnitType = eUnitType.StrongMiniBoss; break;
                case 'b': eUnitType = eUnitType.EnemyBoss; break;
                case 't': eUnitType = eUnitType.EnemyFinalBoss; break;
                default: eUnitType = eUnitType.Enemy; break;
            }
            // The first unit sits at distance 0. Each later one sits farther out, by size/(i+1),
            // at i times an angle that halves each pass; the second is at 15° and at the first
            // unit's size.
            Vector2 route = new Vector2(base_distance * Mathf.Cos(i * angle * Mathf.Deg2Rad), base_distance * Mathf.Sin(i * angle * Mathf.Deg2Rad));
            Unit unit = UnitManager.Instance.Activate(unitInfo, this, eUnitType, _pos + route, "Enemy", false);
            if (unit == null)
            {
                // A null unit is skipped without changing the spacing or angle, but i still
                // advances.
                continue;
			}           
            totalSize += unitInfo.size;
            unitList.Add(unit);
            base_distance += unitInfo.size / (i + 1);
            angle *= 0.5f;
        }   

        if(_isControl)
            StartCoroutine("CheckAgents");
    }

    void OnIsControlChange(bool _isControl)
	{
        if (_isControl)
        {
            // Stopping before starting keeps a single loop running when control is set twice.
            StopCoroutine("CheckAgents");
            StartCoroutine("CheckAgents");
        }
        else
        {
            StopCoroutine("CheckAgents");
        }
    }

    IEnumerator CheckAgents()
    {
        while (true)
        {
            yield return new WaitForSeconds(Util.GetRand(1f, 3f));
            UpdateAgents();
            // Movement lasts 1 to 3 seconds after each update, then isMove is cleared until the
            // next one.
            yield return new WaitForSeconds(Util.GetRand(1f, 3f));
            isMove = false;
        }        
	}

    public void UpdateAgents()
    {
        float offset = prisonScramble ? 0.1f : 0.5f;
        // The y jitter is one unit wider on each side than the x jitter; prisonScramble shrinks
        // both.
        Vector3 aheadPosition = GameManager.Instance.controllerManager.playerController.transform.position + new Vector3(Util.GetRand(-offset, offset), Util.GetRand(-offset - 1, offset + 1), 0);

        aheadDirection = aheadPosition - ownTransform.position;
        moveDirection = aheadDirection.normalized;

        // Puts the controller at the units' center shifted by the ahead vector, which was measured
        // from the old controller position.
        ownTransform.position = CenterPosition + aheadDirection;

        isMove = true;
    }
}
