/*
 * Pairs a sprite with one character tag; serializable for Unity.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteWithTag
{
    public char tag;
    public Sprite sprite;
}
