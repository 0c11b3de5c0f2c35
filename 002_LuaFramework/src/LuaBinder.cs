using LuaInterface;

/// <summary>
/// Registers the C# classes that Lua scripts use. BeginClass puts each class at the global path
/// of its full name (GameNet, LuaFramework.PanelManager, DragonBones.UnityDragonBonesData).
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        GameNetWrap.Register(L);
        ByteArrayWrap.Register(L);
        System_Collections_Generic_Queue_ByteArrayWrap.Register(L);
        LuaFramework_PanelManagerWrap.Register(L);
        DragonBones_UnityDragonBonesDataWrap.Register(L);
    }
}
