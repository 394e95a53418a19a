/*
 * Scatters the grass and ground-pattern sprites that already sit under two parent transforms
 * across the level at start-up. Awake wraps every child of each parent in a SpriteObject and
 * queues it. Start then dequeues one entry per child, draws a random position with bounds
 * -120..120 by -60..60, and records it in a list that later draws are checked against for spacing.
 * Awake must run first so the queues are full when Start empties them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundManager : MonoBehaviour
{
    public Transform grassTransform;
    /// <summary>
    /// Grass already placed; each new grass candidate is tested against these.
    /// </summary>
    private List<SpriteObject> grassList;
    private Queue<SpriteObject> grassQueue;

    public Transform groundPatternTransform;
    /// <summary>
    /// Filled in Awake and drained in Start, one entry per child of groundPatternTransform.
    /// </summary>
    private Queue<SpriteObject> groundPatternQueue;
    private List<SpriteObject> groundPatternList;

    private void Awake()
    {
        grassList = new List<SpriteObject>();
        grassQueue = new Queue<SpriteObject>();
        groundPatternList = new List<SpriteObject>();
        groundPatternQueue = new Queue<SpriteObject>();

        for (int i = 0; i < grassTransform.childCount; i++)
        {
            Transform grassTr = grassTransform.GetChild(i);

            grassQueue.Enqueue(new SpriteObject(grassTr.GetComponent<SpriteRenderer>(), grassTr));
        }

        for (int i = 0; i < groundPatternTransform.childCount; i++)
        {
            Transform patternTr = groundPatternTransform.GetChild(i);

            groundPatternQueue.Enqueue(new SpriteObject
                (patternTr.GetComponent<SpriteRenderer>(), patternTr)
                );
        }
    }

    private void Start()
    {
        for (int i = 0; i < grassTransform.childCount; i++)
        {
            SpriteObject grass = grassQueue.Dequeue();
            bool pass = false;
            Vector2 vec = new Vector2(Util.GetRand(-120f, 120f), Util.GetRand(-60f, 60f));

            // A position within 1 unit of an earlier grass sprite is drawn again.
            while (!pass)
            {
                pass = true;
                for (int j = 0; j < grassList.Count; j++)
                {
                    if (Vector2.Distance(grassList[j].ownTransform.position, vec) < 1f)
                    {
                        pass = false;
                        break;
                    }
                }
                if (!pass)
                    vec = new Vector2(Util.GetRand(-120f, 120f), Util.GetRand(-60f, 60f));
            }

            // Grass sits at z 1 and patterns at z 0, so the two layers stay at separate depths.
            grass.ownTransform.position = new Vector3(vec.x, vec.y, 1f);
            grassList.Add(grass);
        }

        for (int i = 0; i < groundPatternTransform.childCount; i++)
        {
            Vector2 vec;
            int count = 0;
            float scale = 0f;

            while (true)
            {
                vec = new Vector2(Util.GetRand(-120f, 120f), Util.GetRand(-60f, 60f));
                // The scale is drawn in 1..3.5 and sets this draw's required spacing of 10 * scale
                // * 0.25; for example, scale 2 needs 5 units of clearance from every placed
                // pattern.
                scale = Util.GetRand(1f, 3.5f);

                if (!IsNearLocatePattern(vec, 10f * (scale * 0.25f)))
                {
                    break;
                }
                else
                {
                    count++;

                    // After 11 rejected draws the last candidate is kept even if it is too close,
                    // so this loop always ends.
                    if (count > 10)
                    {
                        break;
                    }
                }
            }

            SpriteObject groundPattern = groundPatternQueue.Dequeue();
            groundPattern.ownTransform.position = new Vector3(vec.x, vec.y, 0f);
            groundPattern.ownTransform.localScale = Vector3.one * scale;
            groundPatternList.Add(groundPattern);
        }

    }

    /// <summary>
    /// True when any placed pattern lies closer than _distance to _vec. The Vector3 positions
    /// convert to Vector2, so z is ignored.
    /// </summary>
    private bool IsNearLocatePattern(Vector2 _vec, float _distance)
    {
        for (int i = 0; i < groundPatternList.Count; i++)
        {
            if (Vector2.Distance(groundPatternList[i].ownTransform.position, _vec) < _distance)
            {
                return true;
            }
        }

        return false;
    }
}
