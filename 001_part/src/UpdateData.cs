// The launcher's package download (Game.OnRequestApp, on Android/iOS when app info names an update file):
// downloads appInfo.updateFile to persistentDataPath/aname; also lists the files of a folder.
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class UpdateData
{
    private static UpdateData instance;
    public static UpdateData ins
    {
        get
        {
            if (instance == null)
            {
                instance = new UpdateData();
            }
            return instance;
        }
    }

    public static AppInfo appInfo;

    /// <summary>
    /// Starts the download; onComplete gets the saved file's path, onError a message.
    /// </summary>
    public void Start(Action<object> onComplete, Action<string> onError)
    {
        IEnumerator download = Download(onComplete, onError);
        if (CoroutineManager.ins != null)
        {
            CoroutineManager.ins.StartLoader(download);
        }
        else
        {
            Game.ins.StartCoroutine(download); // 启动器阶段还没有 CoroutineManager
        }
    }

    IEnumerator Download(Action<object> onComplete, Action<string> onError)
    {
        string file = Path.Combine(Application.persistentDataPath, appInfo.aname);
        if (appInfo.isNeedClearPath)
        {
            GameUtil.DeleteFile(file);
            GameUtil.DeleteFile(Path.Combine(Application.persistentDataPath, "version"));
        }
        WWW www = new WWW(appInfo.updateFile);
        yield return www;
        if (!string.IsNullOrEmpty(www.error) || www.bytes == null || www.bytes.Length == 0)
        {
            string error = www.error;
            www.Dispose();
            onError("下载失败，请重新下载 " + error);
            yield break;
        }
        try
        {
            File.WriteAllBytes(file, www.bytes);
        }
        catch (Exception e)
        {
            www.Dispose();
            onError("下载失败，请重新下载 " + e.Message);
            yield break;
        }
        www.Dispose();
        onComplete(file);
    }

    /// <summary>
    /// The files under dir (recursive), as paths relative to dir with '/' separators; empty if dir is missing.
    /// </summary>
    public static List<string> GetDirFiles(string dir)
    {
        List<string> files = new List<string>();
        if (!Directory.Exists(dir))
        {
            return files;
        }
        string root = Path.GetFullPath(dir);
        foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
        {
            files.Add(Path.GetRelativePath(root, file).Replace('\\', '/'));
        }
        files.Sort(StringComparer.Ordinal);
        return files;
    }
}
