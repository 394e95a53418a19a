using UnityEngine;

/// <summary>
/// Random helpers over UnityEngine.Random.
/// </summary>
public static class Util
{
    /// <summary>
    /// Float range: both ends can be drawn.
    /// </summary>
    public static float GetRand(float _min, float _max)
    {
        return Random.Range(_min, _max);
    }

    /// <summary>
    /// Int range: the upper end is excluded, so GetRand(0, list.Count) is a valid index.
    /// </summary>
    public static int GetRand(int _min, int _max)
    {
        return Random.Range(_min, _max);
    }

    public static bool GetRandomBool()
    {
        return Random.Range(0, 2) == 0;
    }
}
