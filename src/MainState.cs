/*
 * On entry it closes the Lua manager and uninitializes ResourceManager, then initializes resources
 * again; their callback restarts Lua, reruns Main.lua and calls Main. Exit only runs the base
 * hook.
 */
using UnityEngine;

public class MainState : StateMachine {

	public override void Enter (){
        base.Enter();
        MonoSingleton<LuaFramework.LuaManager>.Instance.Close();
        ResourceManager.Instance.Uninitialize();

        ResourceManager.Instance.Initialize(
            () =>{
            MDebug.Log("MainState LuaFramework MainState");
			MonoSingleton<LuaFramework.LuaManager>.Instance.InitStart();
            MonoSingleton<LuaFramework.LuaManager>.Instance.DoFile("Main.lua");	
			MonoSingleton<LuaFramework.LuaManager>.Instance.CallFunction("Main");
			});
	}

	public override void Exit (){
        base.Exit();
    }
}
