/*
 * Fetches five encrypted, compressed assemblies one after another, loads each into the running
 * domain and starts the game logic from the last one. Each file comes from a platform-dependent
 * URL, is handed to GameUtil.WriteDownLoadedFile, then unzipped, decrypted with the key in Game's
 * AppInfo and passed to Assembly.Load. A download error shows an alert and ends the whole
 * sequence. When GameLogic loads, its assembly goes into a static field and
 * LogicInitManager.ins.Init receives the table from Game.InitArgs; Game adds this component to
 * start loading and calls InvokeAssembly directly once that field is set.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using System.Collections.Generic;
using System.Text;

public class DllLoader : MonoBehaviour
{
    public static Assembly logicAssembly = null;

    void Start()
    {
        StartCoroutine(LoadAllDll());
    }

    IEnumerator LoadAllDll()
    {	
        // GameLogic is last, so the other four assemblies are already loaded when its Init is
        // invoked.
        string[] list = {"Config", "GameCore", "Connection", "Engine", "GameLogic"};

        foreach (string dll in list)
        {
            WWW www = new WWW(DllPath(dll));
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Game.GetAlert().showAlert("下载失败 " + www.error);
                www.Dispose();
                yield break;
            }

            GameUtil.WriteDownLoadedFile (www.url, www.bytes);

            byte[] dllByte = DecryptDll(GameUtil.UnZipData(www.bytes));
            www.Dispose();

            Assembly assembly = Assembly.Load(dllByte);

            if (dll == "GameLogic")
            {
                logicAssembly = assembly;

                GameInit(dllByte);
            }
        }
    }

    void GameInit(byte[] bytes)
    {
        object [] areg = { Game.ins.InitArgs(Game.ins.appInfo) };
        InvokeAssembly("LogicInitManager","ins","Init",areg);
    }

    public static void InvokeAssembly(string className, string propName, string methodName, object[] args)
    {
        if (logicAssembly != null)
        {	
            System.Type it = logicAssembly.GetType(className);
            PropertyInfo prop = it.GetProperty(propName);
            // The static property (such as "ins") is read with a null target; the method is then
            // looked up on the returned object's runtime type and invoked as an instance method.
            object obj = prop.GetGetMethod().Invoke(null, null);
            MethodInfo method = obj.GetType().GetMethod(methodName);

            method.Invoke(obj, args);

        }
    }


    public static byte[] DecryptDll(byte[] bytes)
    {
        return GameUtil.Decrypt(bytes, Encoding.UTF8.GetBytes(Game.ins.appInfo.encryptKey));
    }

    public static string DllPath(string dllName)
    {
        AppInfo appInfo = Game.ins.appInfo;
        string dllPath = "bytes/" + dllName + ".bytes";
		// Windows and WebGL players always take the local asset path from GameUtil; other
		// platforms use uurl only when use_remote_dll was 1, otherwise the local path built below.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WebGLPlayer)
        {
            return GameUtil.GetAssetsPath(dllPath);
        }
        else
        {
            if (appInfo.useRemoteDll == 1)
            {
                return appInfo.uurl + dllPath;
            }
            else
            {
                return GetAssetsPath(dllPath);
            }
        }
    }

    public static string GetAssetsPath(string path)
    {
		if(Application.platform == RuntimePlatform.Android) 
        {
            if (File.Exists(Application.persistentDataPath + "/" + path))
                return "file:///" + Application.persistentDataPath + "/" + path;
			return "jar:file://" + Application.dataPath + "!/assets/" + path;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			return "file://" +  Application.dataPath + "/Raw/" + path;
		}
        return "file://" + Application.dataPath + "/StreamingAssets/" + path;
	}

}
