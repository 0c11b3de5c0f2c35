// The launcher's start (named in Game.RequestAppInfo): on the object that holds Game, it reads
// StreamingAssets/app.json, fills PlatformData and calls Game.Init before Game's interim ends.
// Its gameInit hands over to the Lua framework by adding LuaFramework.Main to "GameManager".
using UnityEngine;
using System.IO;
using System.Collections;
using SimpleJson;

public class StartLoader : MonoBehaviour
{
    void Start()
    {
        Game game = Game.ins != null ? Game.ins : GetComponent<Game>();
        if (game == null)
        {
            Debug.LogError("StartLoader: no Game component");
            return;
        }
        string path = Application.dataPath + "/StreamingAssets/app.json";
        if (!File.Exists(path))
        {
            Debug.LogError("StartLoader: missing " + path);
            return;
        }
        JSONNode json = JSON.Parse(File.ReadAllText(path));

        PlatformData.accountName = (string)json["accountName"] ?? "";
        PlatformData.fusionSDKVer = (string)json["fusionSDKVer"] ?? "0";
        PlatformData.sdkParams = json["sdkParams"];

        game.Init(json["app"], json["distributor"], json["platform"], json["gameName"], json["gameChName"],
            json["version"], (string)json["encryptKey"] ?? "", IsTrue(json["enableDebugLog"]), IsTrue(json["enableReflection"]),
            OnGameInit, IsTrue(json["isNeedClearPath"]));
    }

    private static bool IsTrue(JSONNode node)
    {
        string value = node;
        return value == "true" || value == "True" || value == "1";
    }

    // 进入游戏：交给 Lua 框架（LuaFramework.Main 在它的 Start 里启动 AppFacade）
    void OnGameInit(Hashtable args)
    {
        Debug.Log("StartLoader: handing over to the Lua framework");
        GameObject manager = GameObject.Find("GameManager");
        if (manager == null)
        {
            manager = new GameObject("GameManager");
        }
        if (manager.GetComponent<LuaFramework.Main>() == null)
        {
            manager.AddComponent<LuaFramework.Main>();
        }
    }
}
