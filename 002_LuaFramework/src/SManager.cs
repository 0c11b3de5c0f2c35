/*
 * Wraps Unity scene loading for Lua callers. Init stores an optional Lua callback and hooks
 * SceneManager.sceneLoaded, so each scene that finishes loading is passed to that callback.
 * Loading the scene named "main" sets a start flag the first time. SwitchSceneAsync starts a load
 * that is held back from activation, and SetallowSceneActivation releases it, so the two must be
 * called in that order.
 */
using LuaFramework;
using LuaInterface;
using UnityEngine.SceneManagement;

using UnityEngine;
using UnityEngine.Events;

public class SManager : Singleton<SManager>
{

    private LuaFunction luafunc = null;
    bool isGameStart = false;
    public void Init(LuaFunction luaf =null)
    {
        luafunc = luaf;
        // Every later scene load, single or additive, reaches HandleSceneSwitched through this
        // subscription.
        SceneManager.sceneLoaded += HandleSceneSwitched;
    }

    void HandleSceneSwitched(Scene scene, LoadSceneMode lsm)
    {
        if (scene.name == "main")
        {
            if (isGameStart == false)
            {
                isGameStart = true;   
            }
        }

        if (luafunc != null)
        {
            luafunc.Call(scene);
        }
    }

    public void SwitchScene(string name)
    {
        SceneManager.LoadScene(name);

    }
    public AsyncOperation asopen;
    public void SwitchSceneAsync(string name)
    {
        asopen = SceneManager.LoadSceneAsync(name);
        // With activation held, Unity stops the load at 0.9 progress and waits, and the new scene
        // stays hidden.
        asopen.allowSceneActivation = false;
    }
    public void SetallowSceneActivation()
    {
        // Needs a prior SwitchSceneAsync; until then asopen is null.
        asopen.allowSceneActivation = true;
    }
    public string GetSceneName()
    {
        Scene scene = SceneManager.GetActiveScene();
        return scene.name;
    }
}
