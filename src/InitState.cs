/*
 * Once ResourceManager finishes initializing, its callback starts the Lua manager, runs Main.lua
 * and calls its UpdateVersion function.
 */
using UnityEngine;

public class InitState : StateMachine {

	public override void Enter()
	{
		base.Enter();
		ResourceManager.Instance.Initialize(()=>{
            MDebug.Log("InitState LuaFramework InitStart");
			MonoSingleton<LuaFramework.LuaManager>.Instance.InitStart();
            MonoSingleton<LuaFramework.LuaManager>.Instance.DoFile("Main.lua");
            MonoSingleton<LuaFramework.LuaManager>.Instance.CallFunction("UpdateVersion");
            });
    }

    public override void Exit()
    {
        base.Exit();
    }
}
