/*
 * Holds one tagged sprite's id, tag, size, and position and UV arrays.
 */
using LitJson;
using UnityEngine;

public class SpriteTagInfo
{
    public int _ID;
    public string _Tag;
    public Vector2 _Size;
    public Vector3[] _Pos;
    public Vector2[] _UV;
}
