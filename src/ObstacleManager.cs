/*
 * Builds the level's boundary walls and a random field of lock obstacles at start-up. Start sizes
 * and places the four walls from wallList and registers them. It then tries 130 random lock
 * positions and rejects any within 5 units of an obstacle already registered, so both the walls
 * and earlier locks push later locks apart.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    public Obstacle             prObstacle;
    public Transform            obstacleTransform;

    public List<Sprite>         lockSpriteList;

    public List<Obstacle>       wallList;
    private List<Obstacle>      obstacleList;

    private void Awake()
    {
        obstacleList = new List<Obstacle>();
    }

    private void Start()
    {
        // The collider and the sprite get the same size so the drawn wall matches its collider:
        // 163 by 3 for the first two walls and 80 by 3 for the other two.
        wallList[0].ownSpriteObject.ownTransform.GetComponent<BoxCollider2D>().size = new Vector2(163f, 3f);
        wallList[1].ownSpriteObject.ownTransform.GetComponent<BoxCollider2D>().size = new Vector2(163f, 3f);
        wallList[2].ownSpriteObject.ownTransform.GetComponent<BoxCollider2D>().size = new Vector2(80f, 3f);
        wallList[3].ownSpriteObject.ownTransform.GetComponent<BoxCollider2D>().size = new Vector2(80f, 3f);

        wallList[0].ownSpriteObject.ownSpriteRenderer.size = new Vector2(163f, 3f);
        wallList[1].ownSpriteObject.ownSpriteRenderer.size = new Vector2(163f, 3f);
        wallList[2].ownSpriteObject.ownSpriteRenderer.size = new Vector2(80f, 3f);
        wallList[3].ownSpriteObject.ownSpriteRenderer.size = new Vector2(80f, 3f);

        // The first two walls sit at y 41.5 and -41.5, and the other two at x -80 and 80.
        wallList[0].ownSpriteObject.ownTransform.position = new Vector3(0f, 41.5f);
        wallList[1].ownSpriteObject.ownTransform.position = new Vector3(0f, -41.5f);
        wallList[2].ownSpriteObject.ownTransform.position = new Vector3(-80f, 0f);
        wallList[3].ownSpriteObject.ownTransform.position = new Vector3(80f, 0f);

        obstacleList.Add(wallList[0]);
        obstacleList.Add(wallList[1]);
        obstacleList.Add(wallList[2]);
        obstacleList.Add(wallList[3]);

        // 130 is a number of attempts, not of locks. Skipped candidates are not retried, so fewer
        // locks may be placed.
        for (int i = 0; i < 130; i++)
        {
            float fTemp = Util.GetRand(-78f, 78f);
            float fTemp2 = Util.GetRand(-38f, 38f);

            if (HasNearObstacle(new Vector2(fTemp, fTemp2)))
            {
                continue;
            }

            Obstacle obj = Instantiate(prObstacle);
            // A true coin flip picks from GetRand(0, 2), while a false one always uses entry 2, so
            // lockSpriteList needs at least three entries.
            obj.ownSpriteObject.ownSpriteRenderer.sprite = lockSpriteList[(Util.GetRandomBool() ? Util.GetRand(0, 2) : 2)];
            obj.AddCollider();
            obj.transform.SetParent(obstacleTransform);
            // z is set equal to y, so lower locks get a smaller z.
            obj.transform.position = new Vector3(fTemp, fTemp2, fTemp2);

            obstacleList.Add(obj);
        }
    }

    /// <summary>
    /// Compares against obstacle centres only, so a long wall keeps locks 5 units from its centre
    /// point, not along its whole length.
    /// </summary>
    bool HasNearObstacle(Vector2 _position)
    {
        for (int i = 0; i < obstacleList.Count; i++)
        {
            float distance = Vector2.Distance(_position, obstacleList[i].ownSpriteObject.ownTransform.position);

            if (distance < 5f)
            {
                return true;
            }
        }
        return false;
    }
}
