/*
 * Registers every wrap with the Lua state, inside nested modules that must be opened and closed in
 * pairs.
 */
using LuaInterface;

/// <summary>
/// Registers the C# classes that Lua scripts call.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        // null opens the global module; the last EndModule closes it.
        L.BeginModule(null);
        Singleton_ResourceManagerWrap.Register(L);
        ResourceManagerWrap.Register(L);
        DoTweenPathLuaUtilWrap.Register(L);
        MainWrap.Register(L);
        // TelleTix classes are reached in Lua as TelleTix.<class>.
        L.BeginModule("TelleTix");
        TelleTix_APKUpdateSystemWrap.Register(L);
        TelleTix_ReleaseFileSystemWrap.Register(L);
        TelleTix_HotUpdateSystemWrap.Register(L);
        L.EndModule();
        L.BeginModule("SuperSpine");
        SuperSpine_SpineOperateWrap.Register(L);
        L.EndModule();
        L.EndModule();
    }
}
