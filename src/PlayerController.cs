using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The squad's anchor: while the finger is down it sits under the finger and the squad moves to it;
/// released, the squad stands by around it.
/// </summary>
public class PlayerController : Controller
{
    private void Awake()
    {
        unitList = new List<Unit>();
    }

    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            ownTransform.position = new Vector3(touchPosition.x, touchPosition.y, 0f);
            isMove = true;
        }
        else
        {
            isMove = false;
        }
    }
}
