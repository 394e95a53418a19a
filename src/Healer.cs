/*
 * On Buff, an active healer adds its buff value to the HP of every other unit in its controller's
 * list, skipping itself by comparing transforms.
 */
using UnityEngine;
using DG.Tweening;

public class Healer : Unit {
    public override void Attack() {
    }

    public override void Buff() {
        if(!gameObject.activeSelf) {
            return;
        }

        var rangeUnitList = controller.unitList;
        for(int i = 0; i < rangeUnitList.Count; i++) {
            if(rangeUnitList[i].transform != transform) {
                rangeUnitList[i].GetComponent<Unit>().CurHP += ownInfo.buff;
            }
        }
    }
}
