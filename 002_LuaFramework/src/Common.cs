/*
 * Holds game-wide static state and constants shared by the rest of the program: scene-switch
 * flags, id counter start values, class, monster and instance type codes, platform checks and the
 * UI root object. It also provides small helpers that map class codes to display names, forward
 * asset and CDN path lookups to GameUtil, tear down scene objects before a reload, swap bytes in
 * bundle data and parse number lists from text. The fields are public and mutable, so any caller
 * can change them at any time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using CString;
using MiniJSON;

public class Common{

	public static bool isDraging = false;
	public static bool isPointJoy = false;
    public static bool isSwitching = false; // 是否正在切换场景，不让其他操作
    public static bool isChangeMapIng = false; // 是否正在切换场景

	#region 初始id

	/// <summary>
	/// These counters start ten million apart, so an id from one range stays below the start of the
	/// next range until that counter has advanced ten million times.
	/// </summary>
	public static int GLOBAL_ID = 1; 
	public static int SKILL_GLOBAL_ID = 10000000; 
	public static int MAGIC_GLOBAL_ID = 20000000;
	public static int SCENEMAGIC_GLOBAL_ID= 30000000;
	public static int PROTILE_ID = 40000000;
	public static int NPC_GLOBAL_ID = 50000000;  
	public static int TRANS_GLOBAL_ID = 60000000;

	public static int FIRST_MAP_ID = 11001;
	#endregion

	#region 职业
	public static byte CATEGORY_DEX = 1;
	public static byte CATEGORY_PHY = 2;
	public static byte CATEGORY_MAGIC = 3;
	public static byte CATEGORY_DESTROY = 4;
	
	/// <summary>
	/// 0-全职业
	/// </summary>
	/// <returns>The job name.</returns>
	/// <param name="category">Category.</param>
	public static string GetJobName(byte category){
		// Each class code is compared in turn, and 0 means every class; any other value, for
		// example 5, returns an empty string.
		if (category == CATEGORY_PHY) {
			return "拳手";
		}else if (category == CATEGORY_MAGIC) {
			return "法师";
		}else if (category == CATEGORY_DEX) {
			return "剑士";
		}else if (category == CATEGORY_DESTROY) {
			return "毁灭者";
		}else if (category == 0) {
			return "全职业";
		}
		return string.Empty;
	}

	public static byte PET_DEF = 1;
	public static byte PET_ATT = 2;
	public static byte PET_SUD = 3;

	/// <summary>
	/// Unlike GetJobName, an unknown code here falls back to the every-class label instead of an
	/// empty string, so 0 and 9 both return it.
	/// </summary>
	public static string GetPetJobName(byte category){
		if (category == PET_DEF) {
			return "防御";
		}
		if (category == PET_ATT) {
			return "攻击";
		}
		if (category == PET_SUD) {
			return "突袭";
		}
		return "全职业";
	}

	#endregion

    #region 祭坛
    public static byte ALTAR_TYPE_BUFF = 1;
    public static byte ALTAR_TYPE_MONSTER = 2;
    #endregion


    #region ui缩放
    public const int SCREEN_HEIGHT = 640;

    /// <summary>
    /// Takes only the x scale of the UI root, so it assumes uniform scaling; it returns 1 while
    /// UIGameObject is still unassigned.
    /// </summary>
    public static float UI_SCALE
    {
        get
        {
            if (UIGameObject != null)
            {
                return UIGameObject.transform.localScale.x;
            }
            return 1;
        }
    }

	public static string GetAssetsPath( string path)
	{
		return GameUtil.GetAssetsPath (path);
	}

    public static string GetAssetsPathSuffix(string path)
    {
        return GameUtil.GetAssetsPathSuffix(path);
    }

    public static string GetCDNPath(string path)
    {
        return GameUtil.GetCDNPath(path);
    }

    #endregion

    #region 倍数调节
    private static int slowTime = 1;
    /// <summary>
    /// Values of zero or below are replaced with 1, so the multiplier is always at least 1; setting
    /// -3 stores 1 and setting 4 stores 4.
    /// </summary>
    public static int SLOW_TIMES{
		set{
			if (value <= 0) {
				slowTime = 1;
			}else{
				slowTime = value;
			}
			
		}
		get{
			return slowTime;
		}
	}

	public static int GAME_FRAME = 30;

	#endregion

	public static Font msyh;

	public static Material msyhMt;

	/// <summary>
	/// Find returns only one match, so every object named boxUI is removed in a loop.
	/// DestroyImmediate is needed there because a deferred Destroy would leave the object in place
	/// and Find would keep returning it. The remaining objects are destroyed with the deferred
	/// Destroy and are still present until the end of the frame.
	/// </summary>
	public static void ClearScene(){
		GameObject boxUI = GameObject.Find("boxUI");
		while(boxUI != null)
		{
			GameObject.DestroyImmediate(boxUI);
			boxUI = GameObject.Find("boxUI");
		}

		GameObject eventSystem = GameObject.Find("EventSystem");
		GameObject.Destroy(eventSystem);

		GameObject heartMan = GameObject.Find("HeartMan");
		GameObject.Destroy(heartMan);


        GameObject canvasDebug = GameObject.Find("CanvasDebug");
        GameObject.Destroy(canvasDebug);


		GameObject uiCamera = GameObject.Find("UiCanvas");
		GameObject.Destroy(uiCamera);


		GameObject camera = GameObject.Find("Main Camera");
		GameObject.Destroy(camera);

    }
    #region 系統

    public static bool IS_ANDROID
    {
        get
        {
            return Application.platform == RuntimePlatform.Android;
        }
    }

    public static bool IS_IOS
    {
        get
        {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }
    }

    public static bool IS_MOBILE
    {
        get
        {
            return IS_IOS || IS_ANDROID;
        }
    }

    /// <summary>
    /// Only the Windows player and WebGL count as PC, so macOS, Linux and the editor return false
    /// here and also fail IS_MOBILE.
    /// </summary>
    public static bool IS_PC
    {
        get
        {
            return Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WebGLPlayer;
        }
        
    }

    #endregion
    public static int DEVICE_MOBILE = 1;
    public static int DEVICE_PC = 2;
    public static int DEVICE_WEB = 3;

    #region 挂机类型

    public static int TYPE_ROLE = 1;
    public static int TYPE_MONSTER = 2;
    public static int TYPE_PET = 3;

    #endregion

    public const int MONSTER_NORMAL = 1;
    public const int MONSTER_BOSS = 2;
    public const int MONSTER_ELITE = 3;
    public const int MONSTER_LIVE = 4;
    public const int MONSTER_NPC = 5;
    public const int MONSTER_PET = 6;
    public const int MONSTER_GUARD = 7;
    public const int MONSTER_BODY = 8;
    public const int MONSTER_ALTAR = 9;//祭坛石碑
    public const int MONSTER_ALTAR_CALL = 10;//祭坛召唤石碑
    public const int MONSTER_WORLD_BOSS = 11;//世界boss
    public const int MONSTER_SCENE_MONSTER = 12;//采集怪


    #region 副本类型
    //副本类型
    public const int COPY_TYPE_NON = 0;//非副本
	public const int COPY_TYPE_MAP = 1;//普通区域
	public const int COPY_TYPE_ACTIVITY = 2;//活动副本
	public const int COPY_TYPE_BORN = 3;//幻界副本
	public const int COPY_TYPE_GUARD = 4;//守护副本
	public const int COPY_TYPE_TOWER = 5;//爬塔副本
	public const int COPY_TYPE_RNKM = 6;//无双副本
	public const int COPY_TYPE_FMLBOSS = 7;//家族BOSS副本
	public const int COPY_TYPE_TEAM = 8;//组队副本
	public const int COPY_TYPE_MATCH = 9;//跨服竞技场
    public const int COPY_TYPE_WORLD_BOSS = 10;//世界BOSS
    public const int COPY_TYPE_XUN_LIAN = 11;// 修罗塔
    public const int COPY_TYPE_COMBO_HIT = 12;// 无限连击
    public const int COPY_TYPE_NEST = 13;// 巢穴
    public const int COPY_TYPE_SILVER = 14;// 银币副本
    public const int COPY_TYPE_EXP = 15;// 经验副本
    public const int COPY_TYPE_STONE = 16;// 炽晶材料副本
    public const int COPY_TYPE_UNION_PVP_BOSS = 17;// 帮派混沌战BOSS
    public const int COPY_TYPE_UNION_PVP_NORMAL = 18;// 帮派混沌战主城
    public const int COPY_TYPE_SKILL_AOYI = 19;// 绝世技能的影子副本
    public const int COPY_TYPE_DIG = 20;// 挖宝副本
    public const int COPY_TYPE_TIME_MATCH = 21;// 限时竞技场
    public const int COPY_TYPE_HIDE = 24;// 隐藏副本,怨魔池
    #endregion

    #region 清除缓存
    public static bool IS_RELOGIN = false;
    public static bool IS_RECONNECTING = false;
    public static float PING_TIME;//每隔多少秒通信一次


    #endregion

    /// <summary>
    /// Also read by UI_SCALE; it stays null until some other code assigns the UI root.
    /// </summary>
    public static GameObject UIGameObject;
    /// <summary>
    /// 加密字节数据
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    public static byte[] handleBundleByte(byte[] content)
    {
        byte[] data = new byte[content.Length];
        Array.Copy(content, data, content.Length);
        int mod = 1;
        for (int i = 0; i < 10; i++)
        {
            if (i % 2 == 0)
            {
                mod *= 2;
            }
            byte a = data[i];
            data[i] = data[(i + 10) * mod];
            data[(i + 10) * mod] = a;
        }
        return data;
    }




    /// <summary>
    /// All square and curly brackets are stripped, including nested ones, and the rest is split on
    /// commas, so "[1,[2],3]" gives 1,2,3. An empty piece becomes 0, so "[1,,3]" gives 1,0,3 and an
    /// empty string gives the single value 0. Any other piece that is not an integer makes
    /// int.Parse throw. A null argument throws on the first Replace call.
    /// </summary>
    public static List<int> GetIexArr(string str){
		List<int> r = new List<int> ();
		string _str = str.Replace("[",string.Empty).Replace("]",string.Empty).Replace("{",string.Empty).Replace("}",string.Empty);//这个字符串就不会有任何括号出现了
		string[] strArray = _str.Split(',');
		for (int i=0; i<strArray.Length; i++) {
			if (!string.IsNullOrEmpty(strArray[i])) {
				r.Add(int.Parse(strArray[i]));
			} else {
				r.Add(0);
			}
	
		}
		return r;
	}
}
