/*
 * Pools enemy controllers and tracks the ones currently in use. Awake builds 30 inactive copies of
 * the prefab under a parent transform and queues them. Activate first returns any in-use
 * controller whose GameObject has since been deactivated to the queue, then dequeues one, enables
 * it and adds it to enemyList. When all 30 are in use it returns null. The count properties read
 * only enemyList, so they reflect in-use controllers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControllerManager : MonoBehaviour 
{
	[SerializeField] private EnemyController prEnemyController;
	public PlayerController playerController;
	private Queue<EnemyController> enemyQueue;
	public List<EnemyController> enemyList;

	public Transform enemyControllerParentTransform;
    

    // 유닛 갯수 
    public int EnemyCount
    {
        get
        {
            int enemyCount = 0;
            for (int i = 0; i < enemyList.Count; i++)
            {
                enemyCount += enemyList[i].unitList.Count;
            }
            return enemyCount;
        }
    }


    // 유닛 갯수 max
    public int EnemyMax { get { return enemyList.Count * 12; } }

    /// <summary>
    /// With no controllers in use, EnemyMax is 0 and the float division 0 / 0f yields NaN rather
    /// than throwing.
    /// </summary>
    public float EnemyCurCountPercentage { get { return EnemyCount / (float)EnemyMax;  } }

    private void Awake()
	{
		enemyQueue = new Queue<EnemyController>();
		enemyList = new List<EnemyController>();

		for (int i = 0; i < 30; i++)
		{
			EnemyController _enemy = Instantiate(prEnemyController);
			_enemy.name = "EnemyController_" + i;

			_enemy.transform.SetParent(enemyControllerParentTransform);
			_enemy.gameObject.SetActive (false);

			enemyQueue.Enqueue (_enemy);
		}
	}

	public EnemyController Activate(Vector2 _pos, List<UnitInfo> _unitInfoList, bool _isControl = true)
	{		
		// Reclaims deactivated controllers before checking the queue, so a controller hidden since
		// the last call can be reused at once.
		Refresh();

		if (enemyQueue.Count <= 0)
		{
			return null;
		}

		EnemyController _controller = enemyQueue.Dequeue();
		_controller.gameObject.SetActive (true);

		_controller.Activate (_pos, _unitInfoList, _isControl);

		enemyList.Add (_controller);

		return _controller;
	}

	private void Refresh()
	{
		// Inactive entries are gathered first and removed afterwards, because removing from
		// enemyList inside the index loop would shift the following element into the current slot
		// and skip it.
		List<EnemyController> _refreshList = new List<EnemyController> ();

		for (int i = 0; i < enemyList.Count; i++)
		{
			if (!enemyList[i].gameObject.activeSelf)
			{
				_refreshList.Add (enemyList [i]);
			}
		}

		for (int i = 0; i < _refreshList.Count; i++)
		{
			enemyQueue.Enqueue (_refreshList [i]);
			enemyList.Remove (_refreshList [i]);
		}
	}
}
