/*
 * Shared game definitions: the game and main-screen states, the unit lifecycle states, the unit
 * kinds from player types through bosses, and parameterless callback delegates.
 * SpriteObjectWithTag pairs a SpriteObject with a tag string. It is marked System.Serializable so
 * Unity can serialize it as a field.
 */
using System.Collections.Generic;
using UnityEngine;


#region ## 시스템 ##
public enum eGameState
{
    Game,
    GameOver
}
public enum eMainState
{
    Main,
    Start
}
#endregion

#region ## 유닛 ##
public enum eUnitState
{
    StandBy,
    Move,
    Battle,
    Die
}
public enum eUnitType
{
    Short,
    Long,
    Devil,
    ShortRange,
    LongRange,
    AttackUp,
    ShortStun,
    LongStun,
    ShortRangeStun,
    Defender,
    Enemy,
    LongEnemy,
    EnemyMiniBoss,
    StrongEnemy,
    StrongLongEnemy,
    StrongMiniBoss,
    EnemyBoss,
    Dictionary,
    EnemyFinalBoss,
}
#endregion



#region ## CallBack ##
public delegate void VoidCallBack();

public delegate void onVoid();
#endregion

[System.Serializable]
public class SpriteObjectWithTag
{
    public SpriteObject ownSpriteObject;
    public string tag;
    
    public SpriteObjectWithTag(SpriteRenderer _spriteRenderer, Transform _transform, string _tag)
    {
        ownSpriteObject = new SpriteObject(_spriteRenderer, _transform);
        tag = _tag;
    }

    /// <summary>
    /// Stores the given SpriteObject as passed rather than building a new one.
    /// </summary>
    public SpriteObjectWithTag(SpriteObject _spriteObject, string _tag)
    {
        ownSpriteObject = _spriteObject;
        tag = _tag;
    }


    /// <summary>
    /// Gives a usable default: a new SpriteObject and an empty tag, so neither field starts null.
    /// </summary>
    public SpriteObjectWithTag()
    {
        ownSpriteObject = new SpriteObject();
        tag = string.Empty;
    }

}
