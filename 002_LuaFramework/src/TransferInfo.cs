using UnityEngine;

/// <summary>
/// Not an IECMessage, unlike the other records here; fields default to 0.
/// </summary>
public class TransferInfo {
    public long id;
    public float x, y;
    public int type;

    public int desScene;        // 目的地场景
    public float desX, desY;    // 目标坐标

    public int resID;
}
