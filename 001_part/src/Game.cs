// 游戏 主入口  

using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using System;
using UnityEngine.UI;


/// <summary>
/// Bootstraps the scene: about half a second after start it prepares the Canvas UI, fetches the
/// server list from surl, runs the update download on Android and iPhone when update_file is set,
/// then starts native login per platform or, on non-mobile players, loads the logic DLLs directly.
/// UI children of the object named "Canvas" are looked up by path on each use rather than cached.
/// </summary>
public class Game : MonoBehaviour 
{
    /// <summary>
    /// Only the first Awake sets this; later Game instances leave it unchanged.
    /// </summary>
    static Game instance;    //实例
    public static Game ins 
    {
        get
        {
            return instance;
        }
    }

    private AppInfo _appInfo;
    public AppInfo appInfo 
    {
        get
        {
            return _appInfo;
        }
        set
        {
            _appInfo = value;
        }
    }
    private float interim = 0.5f;
    private bool isInitUi = false;
    /// <summary>
    /// Static, so every Game instance shares it; set from PlatformData on non-mobile players or
    /// from a login callback, and sent to the logic as account_name.
    /// </summary>
    static string accountName = "";
    private PlatView _worngTips;
    private UpdateDataView updateViewScript;

    /// <summary>
    /// Has to run before Update reaches InitGame, because RequestAppInfo reads appInfo.surl.
    /// update_file_size goes through Convert.ToInt64, so non-numeric text there makes Init throw
    /// before appInfo is assigned.
    /// </summary>
    public void Init(JSONNode appJson, string distributor, string platform, string gameName, string gameChName, string version, string encryptKey, bool enableDebugLog, bool enableReflection, Action<Hashtable> gameInit, bool isNeedClearPath)
    {

        AppInfo appInfo = new AppInfo
        {
            uurl = appJson["uurl"],//备用连接
            surl = appJson["surl"],
            zurl = appJson["zurl"],//最高下载优先级
            updateFile = appJson["update_file"],//下载apk链接、ios直接跳转appstore
            updateFileSize = Convert.ToInt64((string)appJson["update_file_size"]),//下载包的大小
            reinstall = appJson["reinstall"].AsInt,
            useRemoteDll = appJson["use_remote_dll"].AsInt,
            lastVersion = appJson["version"],//最新版本号
            version = version,
            aname = appJson["aname"],//下载的apk文件名
            serverStatus = appJson["server_status"].AsInt,
            serverTips = appJson["server_tips"],
            qrLoginForwardUrl = appJson["qr_login_forward_url"],
            staticUrl = appJson["static_url"],//采集静态域名
            ext = appJson["ext"],//下载apk显示文字
            isNeedClearPath = isNeedClearPath,//清除persistentDataPath 路径下版本号及apk包；

            persistentDataPath = Application.persistentDataPath,
            distributor = distributor,
            platform = platform,
            gameName = gameName,
            gameChName = gameChName,
            encryptKey = encryptKey,
            enableDebugLog = enableDebugLog,
            enableReflection = enableReflection,
            gameInit = gameInit
        };
        this.appInfo = appInfo;
    }

    void Start()
    {
     
    }

    /// <summary>
    /// A "gameInit" child of Canvas acts as a switch: without it, an InitGame component on tipDesc
    /// receives OnInterimEnd as its end callback; with it, that child is hidden and OnInterimEnd
    /// runs at once.
    /// </summary>
    public void InitGame()
    {
        GameObject ui = GameObject.Find("Canvas");
        //----阻挡界面---
        GameObject blockObj = ui.transform.Find("tipDesc").gameObject;


        Transform trans = ui.transform.Find("gameInit");
        if (trans == null)
        {
            InitGame ig = blockObj.GetComponent<InitGame>();
            if (ig == null)
            {
                ig = blockObj.AddComponent<InitGame>();
            }
            ig.onInterimEnd = OnInterimEnd;
        }
        else
        {
            trans.gameObject.SetActive(false);
            OnInterimEnd();
        }
    }

    /// <summary>
    /// The coroutine yields on its request before touching any result, so the loading text,
    /// GameAlert and PlatView set up below are in place before the response is handled.
    /// </summary>
    void OnInterimEnd()
    {
        StartCoroutine(RequestAppInfo(OnRequestApp));

        GameObject ui = GameObject.Find("Canvas");
        GameObject loadingPanle = GetLoading();
        LoadingEffect loadingGameobject = loadingPanle.GetComponent<LoadingEffect>();
        if (loadingGameobject == null)
        {
            loadingGameobject = loadingPanle.AddComponent<LoadingEffect>();
        }
        loadingGameobject.SetTxt("正在加载服务器列表...");

        GameObject alertScript = ui.transform.Find("alert").gameObject;
        // Alerts shown later, including the retry prompt in RequestAppInfo, use the component
        // added here.
        alertScript.AddComponent<GameAlert>();

        GameObject platScript = ui.transform.Find("platView").gameObject;
        _worngTips = platScript.AddComponent<PlatView>();
        // Both PlatView controls start hidden; GameInit, PlatformLogout and createLoginView turn
        // them on per platform.
        _worngTips.SetEnterVisible(false);
        _worngTips.SetchangeplatVisible(false);
    }

    /// <summary>
    /// Expects a JSON array of server objects; a network error, unparsable text or a non-array
    /// reply shows an alert whose button restarts this coroutine with the same callback, and each
    /// press retries again.
    /// </summary>
    IEnumerator RequestAppInfo(Action<AppInfo> onRequestApp)
    {
        //向服务器请求服务器列表
        WWW www = new WWW(appInfo.surl);
        yield return www;

        SimpleJson.JSONNode appJson = string.IsNullOrEmpty(www.error) ? SimpleJson.JSON.Parse(www.text) : null;
        www.Dispose();
        SimpleJson.JSONArray arrServer = appJson == null ? null : appJson.AsArray;
        if (arrServer == null)
        {
            GetAlert().showAlert("服务器列表加载失败", "提示", () =>
            {
                StartCoroutine(RequestAppInfo(onRequestApp));
            }, "重新加载");
            yield break;
        }
        for (int i = 0; i < arrServer.Count; i++)
        {
            SimpleJson.JSONNode server = SimpleJson.JSON.Parse(arrServer[i].ToString());
            Hashtable table = new Hashtable();
            table["id"] = (int)server["id"].AsInt;
            table["name"] = (string)server["name"];
            table["status"] = (int)server["status"].AsInt;
            table["ip"] = (string)server["ip"];
            table["port"] = (int)server["port"].AsInt;
            // The first array element becomes serverList[1]; a repeated request overwrites those
            // keys but leaves any higher keys from a longer earlier list.
            appInfo.serverList[i + 1] = table;
        }

        string channel = "";
        // An exception from the native channel query is swallowed and the bundled "channel" file
        // is read instead.
        try
        {
            channel = CallStatic<string>("getChannel");
        }
        catch
        {

        }
        if (string.IsNullOrEmpty(channel))
        {
			www = new WWW (GameUtil.GetStreamingAssetsPath ("channel"));
            yield return www;
            channel = www.text.Trim();
            www.Dispose();
        }

        appInfo.channel = channel;
        //通知 StartLoader.cs 有这么个东西给你们。通过参数传了。结束了
        onRequestApp(appInfo);
    }

    /// <summary>
    /// Only Android and iPhone players with a non-empty update_file go through the update download;
    /// every other case goes straight to GameInit.
    /// </summary>
    void OnRequestApp(AppInfo appInfo)
    {
        this.appInfo = appInfo;
        UpdateData.appInfo = appInfo;
        if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && !string.IsNullOrEmpty(appInfo.updateFile))
        {

            // The callbacks are the completion handler below and ShowDownLoadAlert, whose retry
            // button calls this same Start again with both.
            UpdateData.ins.Start(LoadCompleteUpdateFile, ShowDownLoadAlert); //开始下载

            GameObject ui = GameObject.Find("Canvas");
            GameObject updateData = ui.transform.Find("updateData").gameObject;
            updateViewScript = updateData.AddComponent<UpdateDataView>();
            updateViewScript.UpdateVersionInfo(appInfo.version, appInfo.lastVersion);
            updateData.gameObject.SetActive(true);

            GetPlatView().gameObject.SetActive(false); //下载就先隐藏平台登录层怕安上了又回退

        }
        else
        {
            GameInit();
        }
    }
    /// <summary>
    /// With reinstall equal to 1 the native side is asked to install persistentDataPath/aname and
    /// ExitApp runs one second later; otherwise the update view closes, lastVersion is written to
    /// the version file and login continues.
    /// </summary>
    void LoadCompleteUpdateFile(System.Object obj = null)
    {
		
        if (appInfo.reinstall == 1)
        { //这里特殊处理。下载安装完成后。必须要删掉版本号文件否则会循环在更新页
            GameUtil.DeleteFile(GetVerFilePath());
            CallStatic("installApp", Path.Combine(Application.persistentDataPath, appInfo.aname));
            // Invoked by method name, so renaming ExitApp stops the delayed exit.
            Invoke("ExitApp", 1f);
        }
        else
        {
            updateViewScript.gameObject.SetActive(false);
            
            GameUtil.WriteFile(GetVerFilePath(), appInfo.lastVersion);
            GameInit();
        }  
    }
    void ExitApp()
    {
        CallStatic("exitApp");
    }

    //退回登录页面
    //手机平台-----------tips:通过子线程调手机接口所以不会走后面的LoadDlls()
    public void GameInit()
    {
        // Platform values are checked only on mobile players and the first match wins; a mobile
        // platform not named in an earlier branch takes the generic mobile branch, while
        // non-mobile players make no native call and load the DLLs.
        PlatView platView = GetPlatView();
        if (Application.isMobilePlatform && appInfo.platform == "ios")
        {
            // FusionSDKVer "1" or "2" sends platformInit with a fixed argument; any other value
            // sends gameInit.
            if(PlatformData.FusionSDKVer() == "1" || PlatformData.FusionSDKVer() == "2")
            {
                CallStatic("platformInit", "kkuu");

            }
            else
            {
                CallStatic("gameInit");

            }

            GetLoading().SetActive(false);
            platView.gameObject.SetActive(true);
            platView.SetchangeplatVisible(true);

        }
        else if (Application.isMobilePlatform && appInfo.platform == "iosanqu")
        {
            if (PlatformData.FusionSDKVer() == "1" || PlatformData.FusionSDKVer() == "2")
            {
                CallStatic("platformInit", "kkuu");

            }
            else
            {
                CallStatic("gameInit");

            }

            GetLoading().SetActive(false);
            platView.gameObject.SetActive(true);
            platView.SetchangeplatVisible(true);
        }
        else if (Application.isMobilePlatform && appInfo.platform == "iosheitao")// 苹果运营有专用的登录界面
        {
			Debug.Log("运营甲这边的登录,直接初始化InitSDK");
			CallStatic("gameInit");
			GetLoading().SetActive(false);
			platView.gameObject.SetActive(true);
			platView.SetchangeplatVisible(true);
        }
		else if (Application.isMobilePlatform && appInfo.platform == "ioswelbevia")// 苹果运营有专用的登录界面,需要单独拉SDK的初始化然后弹出登陆界面
		{
			Debug.Log("运营乙InitSDK");
			CallStatic("gameInit");
			GetLoading().SetActive(false);
			platView.gameObject.SetActive(true);
			platView.SetchangeplatVisible(true);
		}
        else if (Application.isMobilePlatform && (appInfo.platform == "qq" || appInfo.platform == "wx"))
        {
            // Both PlayerPrefs keys end with the runtime platform name, so values saved under one
            // platform are not read under another.
            String udid = PlayerPrefs.GetString("Login_ServerName"+Application.platform);
            String login = PlayerPrefs.GetString("LoginController_LoginName"+Application.platform);
            // Native init runs here only when the saved server name is qq or wx, a login name is
            // saved and FusionSDKVer is "2"; in every case the enter control is shown.
            if ((udid == "qq" || udid == "wx") && login != "")
            {
                if (PlatformData.FusionSDKVer() == "2")
                {
                    QQPlatformInit(udid); //各平台通用
                }
            }
            platView.SetEnterVisible(true);
            GetLoading().SetActive(false);
        }
        else if (Application.isMobilePlatform)
        {
            if (PlatformData.FusionSDKVer() == "2")
            {
                //聚合sdk安卓转IOS方法
                FusionSdkLogin(appInfo.platform);
            }
            else
            {
                CallStatic("gameInit");
            }

            GetLoading().SetActive(false);
            platView.gameObject.SetActive(true);
            platView.SetchangeplatVisible(true);
        }
        else
        {//这段是模拟玩家输入账号的情况，我用WINDOW兼容读listserver
            accountName = PlatformData.accountName;
            platView.gameObject.SetActive(false);
            LoadDlls();
        }
    }

    /// <summary>
    /// With reflection on, the first call adds a DllLoader, which downloads and initialises the
    /// logic in its Start; later calls reuse the loaded assembly and only call ChangePlatform with
    /// the current platform and account. With reflection off, the gameInit delegate from Init
    /// receives the InitArgs table.
    /// </summary>
    public void LoadDlls()
    {
        if (appInfo.enableReflection)
        {
            if (DllLoader.logicAssembly == null)
            {
                GetLoading().SetActive(true);//展示loding
                											
                if(Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    // The list is cached in GameUtil.persistentFiles, which InitArgs passes on
                    // Windows and WebGL as persistent_files.
                    GameUtil.persistentFiles = UpdateData.GetDirFiles(Application.dataPath + "/StreamingAssets/");
                }
                gameObject.AddComponent<DllLoader>(); //查看这个类的start

            }
            else
            {
                object[] areg = new object[] { appInfo.platform, accountName };
                DllLoader.InvokeAssembly("LogicInitManager", "ins", "ChangePlatform", areg);
            }
        }
        else
        {
            appInfo.gameInit(InitArgs(appInfo));
        }
    }

    /// <summary>
    /// Every key is snake_case except isNeedClearPath, and the logic side reads values by these
    /// exact names.
    /// </summary>
    public Hashtable InitArgs(AppInfo appInfo)
    {
        Hashtable areg = new Hashtable();
        areg["account_name"] = accountName;
        // The dictionary is passed by reference, so later changes to appInfo.serverList are
        // visible through this table.
        areg["server_list"] = appInfo.serverList;
        areg["enable_debug_log"] = appInfo.enableDebugLog;
        // LoadDlls fills the cached list only on Windows; other platforms list persistentDataPath
        // afresh on each call.
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            areg["persistent_files"] = GameUtil.persistentFiles;
        }
        else if(Application.platform == RuntimePlatform.WebGLPlayer)
        {
            areg["persistent_files"] = GameUtil.persistentFiles;
        }
        else
        {
            areg["persistent_files"] = UpdateData.GetDirFiles(Application.persistentDataPath);
        }
        areg["distributor"] = appInfo.distributor;
        areg["platform"] = appInfo.platform;
        areg["last_version"] = appInfo.lastVersion;
        areg["channel"] = appInfo.channel;
        areg["reinstall"] = appInfo.reinstall;
        areg["server_status"] = appInfo.serverStatus;
        areg["server_tips"] = appInfo.serverTips;
        areg["qr_login_forward_url"] = appInfo.qrLoginForwardUrl;
        areg["static_url"] = appInfo.staticUrl;
        areg["game_name"] = appInfo.gameName;
        areg["game_chname"] = appInfo.gameChName;
        areg["ext"] = appInfo.ext;
        areg["update_file_size"] = appInfo.updateFileSize;  //包的大小
        areg["uurl"] = appInfo.uurl;
        areg["zurl"] = appInfo.zurl;
        areg["isNeedClearPath"] = appInfo.isNeedClearPath;//清除persistentDataPath 路径；
        return areg;
    }

    /// <summary>
    /// Deleted before a reinstall and rewritten with lastVersion after a normal update.
    /// </summary>
    public string GetVerFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "version");

    }

    /// <summary>
    /// Back and Home keys are checked every frame; InitGame runs once, on the first frame the 0.5 s
    /// countdown reaches zero, e.g. after about 30 frames at 60 fps.
    /// </summary>
    void Update()
    {
        HandleBackOrHome();

        if (isInitUi) return;
        interim -= Time.deltaTime;
        if (!isInitUi && interim <= 0)
        {
            isInitUi = true;
            InitGame();
        }

    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void SetChannel(string channel)
    {
        try
        {
            CallStatic("setChannel", channel);
        }
        catch
        {

        }
    }

    /// <summary>
    /// The platform is changed before the native call, so InitArgs and PlatformLogout see the new
    /// value even when that call throws, since its exception is swallowed.
    /// </summary>
    public void QQPlatformInit(string pf)
    {
        appInfo.platform = pf;
        try
        {
            if (PlatformData.FusionSDKVer() == "2")
            {
                //聚合sdk安卓转IOS方法
                FusionSdkLogin(pf);
            }
            else
            {
                Android2Java.CallStatic("platformInit", pf);
            }
        }
        catch
        {
            
        }
    }

    /// <summary>
    /// "ios" always calls gameLogout; qq and wx show the enter control and call fusionLogout only
    /// when that SDK parameter is "1", with no native logout otherwise; any other platform chooses
    /// fusionLogout or gameLogout by the same parameter.
    /// </summary>
    public void PlatformLogout()
    {
        if (appInfo.platform == "ios")
        {
            CallStatic("gameLogout");
        }
        else if (appInfo.platform == "qq" || appInfo.platform == "wx")
        {
            PlatView platView = GetPlatView();
            platView.SetEnterVisible(true);
            if (PlatformData.GetSDKParam("fusionLogout") == "1")
            {//同意sdk切换账户走fusionLogout，否则走gameLogout
                CallStatic("fusionLogout");
            }
        }
        else
        {
            if (PlatformData.GetSDKParam("fusionLogout") == "1")
            {//同意sdk切换账户走fusionLogout，否则走gameLogout
                CallStatic("fusionLogout");
            }
            else
            {
                CallStatic("gameLogout");
            }
        }
        HideLoginPanel(false);
    }

    /// <summary>
    /// The argument is the active state to set: createLoginView passes true to show
    /// panel/LoginPanel and PlatformLogout passes false; a missing panel is ignored.
    /// </summary>
    void HideLoginPanel(bool isShow = false)
    {
        GameObject ui = GameObject.Find("Canvas");
        Transform trans = ui.transform.Find("panel/LoginPanel");
        if (trans!=null)
            trans.gameObject.SetActive(isShow);
    }

    //手机平台QQ登陆
    public void createLoginView(string userId)
    {
        // On qq and wx a blank userId is replaced by the native open-id query, and if that is
        // still blank an alert appears and nothing loads; other platforms take the id as given.
        if (appInfo.platform == "qq" || appInfo.platform == "wx")
        {
            GetPlatView().SetEnterVisible(false);
            if (userId == null || userId.Trim() == "")
            {
                using (AndroidJavaClass mLog = new AndroidJavaClass("com.calvotix.TencentUtil"))
                {
                    userId = mLog.CallStatic<string>("getTencentOpenId");
                }
            }
            if (userId == null || userId.Trim() == "")
            {
                GetAlert().showAlert("登录失败，请点击切换账号重新登录");
                return;
            }
        }
        // Stored in the static accountName, which InitArgs sends as account_name and
        // ChangePlatform receives on later calls.
        accountName = userId;
        LoadDlls();
        HideLoginPanel(true);
    }

    #region 聚合sdk安卓转IOS方法
    /*聚合sdk安卓转IOS方法*/
    public void FusionSdkLogin(string pf)
    {
        // The platform goes to native code as a one-field JSON object string whose platform_name
        // holds pf.
        JSONClass json = new JSONClass();
        json["platform_name"] = pf;
        CallStatic("fusionLogin", json.ToString());
    }
    #endregion
    #region callback
    public void onAutoLoginSucc(string userId)
    {
        createLoginView(userId);
    }


    /// <summary>
    /// Any pf other than "qq" gets the "wx" name in the message.
    /// </summary>
    public void tencentInstallTip(string pf)
    {
        String errorStr = "抱歉，你未安装";
        if (pf == "qq")
            errorStr += "QQ";
        else
            errorStr += "wx";
        errorStr += "客户端";
        GameAlert alert = GetAlert();
		alert.showAlert (errorStr);
		alert.showOneButton ();
    }

    /// <summary>
    /// Only switches the alert to its one-button layout; no text is set and the panel is not
    /// activated.
    /// </summary>
    public void onAutoLoginFailed(string args)
    {
        GameAlert alert = GetAlert();
		alert.showOneButton ();
    }

    public void tencentLoginFail(string pf)
    {
        GameAlert alert = GetAlert();
        alert.showOneButton();
    }
	public void scanQrCodeSucc(string msg){
	}
	public void scanQrCodeErr(string msg){
	}
    #endregion

    /// <summary>
    /// On Android, Escape first hands exit to native code; the quit confirmation, whose button
    /// calls Application.Quit, appears only when that call throws. Home quits at once.
    /// </summary>
    void HandleBackOrHome()
    {
        //监听安卓返回键 
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            try
            {
                CallStatic("gameExit");
            }
            catch
            {
                GameAlert alert = GetAlert();
                alert.showAlert("是否退出游戏？", "提示", OnOutHandler, "确定");
            }
        }
        //Home键
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Home))
        {
            OnOutHandler();
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer) 
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                
                Resolution resolution = Screen.currentResolution;

            }     
        }

    }

    public void OnOutHandler()
    {
        Application.Quit();
    }

    private PlatView GetPlatView()
    {
        GameObject ui = GameObject.Find("Canvas");
        GameObject platScript = ui.transform.Find("platView").gameObject;
        return platScript.GetComponent<PlatView>();
    }
    
    /// <summary>
    /// Static so other classes can raise alerts, e.g. the download failure in DllLoader.
    /// </summary>
    public static GameAlert GetAlert()
    {
        GameObject ui = GameObject.Find("Canvas");
        GameObject alertScript = ui.transform.Find("alert").gameObject;
        GameAlert alert = alertScript.GetComponent<GameAlert>();
        return alert;
    }
    public GameObject GetLoading()
    {
        GameObject ui = GameObject.Find("Canvas");
        GameObject loadingObj= ui.transform.Find("loading").gameObject;
        return loadingObj;
    }
    void ShowAlert(string str)
    {
        GameObject ui = GameObject.Find("Canvas");
        GameObject alertScript = ui.transform.Find("alert").gameObject;
        GameAlert alert = alertScript.GetComponent<GameAlert>();
        alert.showAlert(str);
        alert.showOneButton();
    }
    /// <summary>
    /// The retry passes the same handlers, this one included, back to UpdateData.ins.Start.
    /// </summary>
    void ShowDownLoadAlert(string str)
    {
        GameObject ui = GameObject.Find("Canvas");
        GameObject alertScript = ui.transform.Find("alert").gameObject;
        GameAlert alert = alertScript.GetComponent<GameAlert>();
        alert.showAlert(str, "提示", () =>
        {
            UpdateData.ins.Start(LoadCompleteUpdateFile, ShowDownLoadAlert);
        }, "重新下载");
    }

    /// <summary>
    /// 简单安卓数据交互 ？
    /// </summary>
    public void CallStatic(string methodName, params object[] args)
    {
        // Exceptions from the Java side reach the caller; RequestAppInfo, SetChannel,
        // QQPlatformInit and HandleBackOrHome catch them.
        Android2Java.CallStatic(methodName, args);
    }

    public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
    {
        return Android2Java.CallStatic<ReturnType>(methodName, args);
    }


}
