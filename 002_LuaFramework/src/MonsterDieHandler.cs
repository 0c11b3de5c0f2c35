/*
 * Plain data message implementing IECMessage, holding a position, offsetY, typeId and id.
 */
using UnityEngine;

public class MonsterDieHandler : IECMessage
{
    public float x;

    public float y;

    public int offsetY;

    public int typeId;

    public long id;

    public MonsterDieHandler()
    {
        
    }

}
