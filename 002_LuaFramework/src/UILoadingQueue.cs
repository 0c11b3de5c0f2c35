using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

/// <summary>
/// The open requests for one panel path that wait for its bundle to load. The object is both the
/// container (uidatas) and an item (pathName, luaFunc, sharpFunc, parent); PanelManager creates
/// one panel per item once the load completes.
/// </summary>
public class UILoadingQueue
{
    public string pathName;
    public LuaFunction luaFunc;
    public Action<object[]> sharpFunc;
    public Transform parent;
    public List<UILoadingQueue> uidatas = new List<UILoadingQueue>();

    /// <summary>
    /// Adds one more request: one more panel is created when the load completes.
    /// </summary>
    public void AddData(string pathName, LuaFunction luaFunc, Action<object[]> sharpFunc, Transform parent)
    {
        UILoadingQueue item = new UILoadingQueue();
        item.pathName = pathName;
        item.luaFunc = luaFunc;
        item.sharpFunc = sharpFunc;
        item.parent = parent;
        uidatas.Add(item);
    }

    /// <summary>
    /// For a single-instance panel: the pending requests are replaced by this one, so only one
    /// panel is created and the latest request gets it.
    /// </summary>
    public void OnlyData(string pathName, LuaFunction luaFunc, Action<object[]> sharpFunc, Transform parent)
    {
        uidatas.Clear();
        AddData(pathName, luaFunc, sharpFunc, parent);
    }
}
