// The launcher's file and path helpers (used by DllLoader, Game, Common and AudioManager):
// asset URLs (downloaded copy in persistentDataPath first, else StreamingAssets), the CDN fallback,
// storing downloaded bytes, gzip, and the version file.
using UnityEngine;
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;

public class GameUtil
{
    // 本地文件列表（Windows 下由 Game.LoadDlls 填写，传给逻辑 DLL 的 persistent_files）
    public static List<string> persistentFiles;

    // Bundle file suffix, as in "audio/" + name + ".assetbundle" (AudioManager)
    private const string BundleSuffix = ".assetbundle";

    /// <summary>
    /// A WWW URL for a packaged or downloaded asset: the copy in persistentDataPath if it exists,
    /// else the one in StreamingAssets.
    /// </summary>
    public static string GetAssetsPath(string path)
    {
        string local = Application.persistentDataPath + "/" + path;
        if (File.Exists(local))
        {
            return "file://" + local;
        }
        return GetStreamingAssetsPath(path);
    }

    /// <summary>
    /// GetAssetsPath for a bundle named without its suffix: path + ".assetbundle".
    /// </summary>
    public static string GetAssetsPathSuffix(string path)
    {
        return GetAssetsPath(path + BundleSuffix);
    }

    /// <summary>
    /// The remote copy of an asset: AppInfo.staticUrl (static resources) + path.
    /// </summary>
    public static string GetCDNPath(string path)
    {
        string root = "";
        if (Game.ins != null && Game.ins.appInfo != null && Game.ins.appInfo.staticUrl != null)
        {
            root = Game.ins.appInfo.staticUrl;
        }
        return root + path;
    }

    public static string GetStreamingAssetsPath(string name)
    {
        return "file://" + Application.dataPath + "/StreamingAssets/" + name;
    }

    /// <summary>
    /// Stores the bytes of a remote download in persistentDataPath under the asset's relative path,
    /// so that GetAssetsPath finds them next time. Local (file://, jar:) URLs and empty data are skipped.
    /// </summary>
    public static void WriteDownLoadedFile(string url, byte[] bytes)
    {
        if (string.IsNullOrEmpty(url) || bytes == null || bytes.Length == 0)
        {
            return;
        }
        if (!url.StartsWith("http://") && !url.StartsWith("https://"))
        {
            return; // 本地文件（persistentDataPath / StreamingAssets）不用再写
        }
        string relative = RelativePath(url);
        if (string.IsNullOrEmpty(relative))
        {
            return;
        }
        string file = Path.Combine(Application.persistentDataPath, relative);
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, bytes);
        }
        catch (Exception e)
        {
            Debug.LogWarning("GameUtil.WriteDownLoadedFile " + url + ": " + e.Message);
        }
    }

    // The asset's path relative to the download root it came from (static_url, zurl, uurl), else the URL's path.
    private static string RelativePath(string url)
    {
        int query = url.IndexOf('?');
        if (query >= 0)
        {
            url = url.Substring(0, query);
        }
        if (Game.ins != null && Game.ins.appInfo != null)
        {
            AppInfo appInfo = Game.ins.appInfo;
            foreach (string root in new string[] { appInfo.staticUrl, appInfo.zurl, appInfo.uurl })
            {
                if (!string.IsNullOrEmpty(root) && url.StartsWith(root))
                {
                    return Uri.UnescapeDataString(url.Substring(root.Length)).TrimStart('/');
                }
            }
        }
        return Uri.UnescapeDataString(new Uri(url).AbsolutePath).TrimStart('/');
    }

    /// <summary>
    /// Plain gzip.
    /// </summary>
    public static byte[] UnZipData(byte[] data)
    {
        using (MemoryStream input = new MemoryStream(data))
        using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
        using (MemoryStream output = new MemoryStream())
        {
            gzip.CopyTo(output);
            return output.ToArray();
        }
    }

    /// <summary>
    /// Would decrypt the logic DLLs; this build has no decoder for them.
    /// </summary>
    public static byte[] Decrypt(byte[] data, byte[] key)
    {
        throw new NotSupportedException("The logic DLLs can't be decrypted in this build");
    }

    public static void DeleteFile(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    public static void WriteFile(string path, string text)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllText(path, text);
    }
}
