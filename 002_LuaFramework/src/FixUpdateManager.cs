/*
 * Calls the Lua timer manager's FixedUpdate function from Unity's per-frame Update.
 */
using LuaFramework;
using UnityEngine;

public class FixUpdateManager : MonoBehaviour { 
	public FixUpdateManager() {
	}
	private void Update() {
		Util.CallMethod("LuaTimerManager", "FixedUpdate", new object[0]);
	}
}
