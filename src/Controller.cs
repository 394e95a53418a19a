/*
 * Shared base for unit-group controllers: holds the group's units and derives group values from
 * them. These are the mean position, the mean look direction, the lowest sprite, and two size
 * measures. Each derived property returns a fixed fallback when the list is null or empty, and
 * recomputes on every read.
 */
using System.Collections.Generic;
using UnityEngine;

public class Controller : MonoBehaviour
{
    public List<Unit> unitList;
    public Transform ownTransform;
    public Vector2 moveDirection;
    public Vector2 aheadDirection;
    protected Vector2 oldDirection;
    public float totalSize;
    public bool isMove;
    public bool isChangeDirectionOver45;

    /// <summary>
    /// Static, so one flag is shared by every controller; EnemyController reads it to narrow its
    /// target jitter.
    /// </summary>
    public static bool prisonScramble = false;
    public Vector2 CenterPosition
    {
        get
        {
            if (unitList == null)
                return Vector2.zero;
            if (unitList.Count <= 0)
                return Vector2.zero;

            Vector2 value;
            Vector2 sumPosition = Vector2.zero;
            for (int i = 0; i < unitList.Count; i++)
            {
                sumPosition += (Vector2)unitList[i].transform.position;
            }
            // Mean of the unit positions; units at (0,0) and (4,2) give (2,1).
            value = sumPosition / unitList.Count;
            return value;
        }
    }
    public Vector2 AverageDirection
    {
        get
        {
            if (unitList == null)
                return Vector2.zero;
            if (unitList.Count <= 0)
                return Vector2.zero;

            Vector2 sumDirection = Vector2.zero;
            for (int i = 0; i < unitList.Count; i++)
            {
                sumDirection += unitList[i].LookDirection;
            }
            return sumDirection / unitList.Count;
        }
    }
    public Vector2 MostDownUnitPos
    {
        get
        {
            if (unitList == null)
                return Vector2.zero;
            if (unitList.Count <= 0)
                return Vector2.zero;

            // Starts at y 999 so any lower unit replaces it; if none is lower, (0,999) is
            // returned.
            Vector2 mostDownUnitPos = new Vector2(0, 999);
            for (int i = 0; i < unitList.Count; i++)
            {
                // Compares the sprite object's transform, not the unit's own transform, so the
                // sprite's offset counts.
                if(mostDownUnitPos.y > unitList[i].ownSpriteObject.ownTransform.position.y)
                    mostDownUnitPos = unitList[i].ownSpriteObject.ownTransform.position;
            }
            return mostDownUnitPos;
        }
    }
    public float TotalRange
    {
        get
        {
            if (unitList == null)
                return 1.0f;
            if (unitList.Count <= 0)
                return 1.0f;

            float totalRange = 0;
            for (int i = 0; i < unitList.Count; i++)
            {
                // Sum of half sizes; sizes 2 and 4 give 3. The fallback for an empty group is 1,
                // not 0.
                totalRange += unitList[i].ownInfo.size * 0.5f;
            }
            return totalRange;
        }
    }

    public float AverageRange
    {
        get 
        {
            if (unitList == null)
                return 1.0f;
            if (unitList.Count <= 0)
                return 1.0f;

            float averageRange = 0;
            for (int i = 0; i < unitList.Count; i++)
            {
                // CenterPosition is recomputed on each pass, so the cost grows with the square of
                // the unit count.
                Vector2 reverseTransform = CenterPosition - (Vector2)unitList[i].transform.position;
                averageRange += reverseTransform.magnitude;
            }
            return averageRange / unitList.Count;
        }
    }

    public Vector2 GetMoveDirection(Vector2 _position)
    {
        // Points from _position toward this controller's transform; this local hides the
        // moveDirection field.
        Vector2 moveDirection = ((Vector2)ownTransform.position) - _position;
        return moveDirection;
    }
}
