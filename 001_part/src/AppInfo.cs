/*
 * Holds the launch settings that Game.Init copies from the remote app JSON and its own arguments,
 * plus the server list that Game.RequestAppInfo fills in; Game and DllLoader read these fields to
 * pick download URLs, decrypt the logic DLLs and build the table passed to the game logic.
 */
using UnityEngine;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;

public class AppInfo
{
    public string uurl;//下载连接1
    public string surl;//服务器列表连接
    public string zurl;//下载链接2
    public string updateFile;//安装包下载连接
    public string ext;//下载apk显示文字
    public string version;//当前使用的版本号
    public string lastVersion;//最新版本号
    public string channel;//渠道号
    public string distributor;
    public string platform;
    public string gameName;
    public string gameChName;
    public string persistentDataPath = ""; //代码中赋值了
    public string aname;//下载的apk文件名
    public string encryptKey;//dll加密key
    public string serverTips;
	public string qrLoginForwardUrl;//请求二维码连接
    public string staticUrl;//静态资源
    public long updateFileSize;

    public int reinstall;//是否提示卸载apk 强制重新安装
    public int serverStatus;//某些渠道审核包需要去除对外充值入口
    public int useRemoteDll;//是否从服务器读取dll文件
    public bool enableReflection; // 是否开启反射调用
    public bool enableDebugLog;//是否显示debug信息
    public bool isNeedClearPath = false;//是否清除
    public Action<Hashtable> gameInit;
    /// <summary>
    /// Keys start at 1 and follow the order of the server list response; each Hashtable holds id,
    /// name, status, ip and port.
    /// </summary>
    public Dictionary<int, Hashtable> serverList = new Dictionary<int, Hashtable>();
}
