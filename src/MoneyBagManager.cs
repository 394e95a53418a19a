/*
 * Pools ten money bags made from one prefab and places them on request. Activate first reclaims
 * any bag whose GameObject has been deactivated, then reuses the next free one. When all ten are
 * still active, the request is dropped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoneyBagManager : MonoBehaviour
{
    public MoneyBag prMoneyBag;

    public Queue<MoneyBag> moneyBagQueue;
    public List<MoneyBag> moneyBagList;

    public Transform moneyBagTransform;

    void Awake()
    {
        moneyBagQueue = new Queue<MoneyBag>();
        moneyBagList = new List<MoneyBag>();

        // The pool size is fixed at ten; the bags start hidden under moneyBagTransform and are
        // named MoneyBag_0 to MoneyBag_9.
        for (int i = 0; i < 10; i++)
        {
            MoneyBag moneyBag = Instantiate(prMoneyBag);
            moneyBag.name = "MoneyBag_" + i.ToString();
            moneyBag.transform.SetParent(moneyBagTransform);
            moneyBag.gameObject.SetActive(false);
            moneyBagQueue.Enqueue(moneyBag);
        }
    }

    public void Activate(Vector2 _position, int _money)
    {
        Refresh();

        if (moneyBagQueue.Count <= 0)
        {
            return;
        }

        MoneyBag moneyBag = moneyBagQueue.Dequeue();

        moneyBag.gameObject.SetActive(true);
        moneyBag.Activate(_position, _money);
        moneyBagList.Add(moneyBag);
    }

    /// <summary>
    /// Inactive bags are gathered in a first pass so moneyBagList is not edited while it is
    /// scanned. The Contains checks keep a bag from being queued twice.
    /// </summary>
    private void Refresh()
    {
        List<MoneyBag> inactiveList = new List<MoneyBag>();

        for (int i = 0; i < moneyBagList.Count; i++)
        {
            if (!moneyBagList[i].gameObject.activeSelf)
                inactiveList.Add(moneyBagList[i]);
        }

        for (int i = 0; i < inactiveList.Count; i++)
        {
            if (moneyBagList.Contains(inactiveList[i]))
                moneyBagList.Remove(inactiveList[i]);

            if (!moneyBagQueue.Contains(inactiveList[i]))
                moneyBagQueue.Enqueue(inactiveList[i]);
        }
    }
}
