using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fixed pool of prefab copies, as ControllerManager and MoneyBagManager keep theirs: made inactive
/// up front, taken from a queue, and returned by Refresh once they have hidden themselves.
/// </summary>
public class ObjectPool<T> where T : Component
{
    private Queue<T> queue;
    private List<T> list;

    public ObjectPool(T _prefab, int _count, Transform _parentTransform)
    {
        queue = new Queue<T>();
        list = new List<T>();

        for (int i = 0; i < _count; i++)
        {
            T obj = Object.Instantiate(_prefab);
            obj.name = _prefab.name;
            obj.transform.SetParent(_parentTransform);
            obj.gameObject.SetActive(false);
            queue.Enqueue(obj);
        }
    }

    /// <summary>
    /// Activates and returns a free copy, or null when all are in use.
    /// </summary>
    public T Take()
    {
        Refresh();

        if (queue.Count <= 0)
            return null;

        T obj = queue.Dequeue();
        obj.gameObject.SetActive(true);
        list.Add(obj);
        return obj;
    }

    private void Refresh()
    {
        List<T> inactiveList = new List<T>();

        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].gameObject.activeSelf)
                inactiveList.Add(list[i]);
        }

        for (int i = 0; i < inactiveList.Count; i++)
        {
            list.Remove(inactiveList[i]);
            queue.Enqueue(inactiveList[i]);
        }
    }
}
