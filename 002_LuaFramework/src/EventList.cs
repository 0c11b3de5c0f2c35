/*
 * Defines one shared catalog of string keys, each a public static field whose text names an event
 * or notice, grouped by game feature only through their order and the comments between them. The
 * fields near the top are const and are copied into callers at compile time. The rest are static
 * but not readonly, so their text is read, and can be changed, at run time. A run of role-data
 * keys is computed when the class initializes, by appending a UserData.RoleEnum member to a shared
 * prefix. The class holds no logic. Several values differ from their field names, and for matching
 * only the text counts.
 */
using UnityEngine;

/// <summary>
/// 事件列表
/// </summary>
public class EventList {
    /// <summary>
    /// Static but not readonly, like most fields below, so any caller can reassign it. A later read
    /// returns the new text, but anything already registered with the old string keeps the old
    /// string. Reassigning after setup therefore leaves senders and receivers on different keys.
    /// </summary>
    public static string TEST_EVENT_CENTER = "TEST_EVENT_CENTER";
    /// <summary>
    /// The text equals the field name, so a literal "GAME_HEART_BEAT" written elsewhere matches a
    /// sender that uses this field. No payload type is bound to the key; whatever travels with it
    /// is set by the code that raises it.
    /// </summary>
    public static string GAME_HEART_BEAT = "GAME_HEART_BEAT";//心跳

   
    public static string GAME_EXIT_BUTTON = "GAME_EXIT_BUTTON";

    /// <summary>
    /// ENTER_SCENE and MAP_CHANGE further down are unrelated strings. A handler registered on one
    /// is not reached when the other is raised.
    /// </summary>
    public static string ENTER_SCENE = "ENTER_SCENE";//进入地图
    /// <summary>
    /// GAME_INIT_COMPLETE and ALL_CONFIG_LOADED further down are separate literals, neither built
    /// from the other. Nothing in this class makes one follow the other.
    /// </summary>
    public static string GAME_INIT_COMPLETE = "GAME_INIT_COMPLETE";//游戏初始化
    /// <summary>
    /// This key and the next differ only in OPEN versus CLOSE. Code that refers to these fields
    /// instead of copying the literal lets the compiler catch a misspelled name.
    /// </summary>
    public static string TIP_UI_OPEN_PANEL = "TIP_UI_OPEN_PANEL";//TIP打开panel
    public static string TIP_UI_CLOSE_PANEL = "TIP_UI_CLOSE_PANEL";//TIP关闭panel

    /// <summary>
    /// The fields from here to OPEN_RIGHT_UP are const, so the compiler copies their text into
    /// every site that uses them. They can serve as switch case labels and attribute arguments, and
    /// reading them never starts this class's static initialization. After an edit, every assembly
    /// that uses them must be rebuilt, because already compiled callers keep the old text.
    /// </summary>
    public const string FULL_SCREEN = "FULL_SCREEN";
    public const string FULL_EXIT_SCREEN = "FULL_EXIT_SCREEN";
    public const string NO_PARAM_TEST = "NO_PARAM_TEST";
    public const string ONE_PARAM_TEST = "ONE_PARAM_TEST";
    /// <summary>
    /// As const strings, LOGIN_SUCCESSFUL and WEB_AUTO_LOGIN can be case labels in a switch over a
    /// received key. The static string fields further down cannot be used that way.
    /// </summary>
    public const string LOGIN_SUCCESSFUL = "LOGIN_SUCCESSFUL";
    public const string WEB_AUTO_LOGIN = "WEB_AUTO_LOGIN";
    public const string OPEN_SYSTEM = "OPEN_SYSTEM";
    public const string CLOSE_SYSTEM = "CLOSE_SYSTEM";
    /// <summary>
    /// The three OPEN_RIGHT_* constants share a prefix and differ only in the last word. Equality
    /// matches exactly one of them.
    /// </summary>
    public const string OPEN_RIGHT_BOTTOM = "OPEN_RIGHT_BOTTOM";
    public const string OPEN_RIGHT_CENTER = "OPEN_RIGHT_CENTER";
    public const string OPEN_RIGHT_UP = "OPEN_RIGHT_UP";

    /// ///////////////////////////
    /// 战斗模块需要注册的EVENT //
    /// /////////////////////////
    public static string WORLD_START_FIGHT = "WORLD_START_FIGHT";
    /// <summary>
    /// From here the fields are static strings again, not const. Callers read them on each use, so
    /// the text held at that moment is what gets matched.
    /// </summary>
    public static string SHOW_COMBO_NUMBER = "SHOW_COMBO_NUMBER";  //通过打击连击技能的时候显示连击数;



    /// <summary>
    /// Nothing in this class links the scene-loading keys from here through LOADING_MAP_ERROR into
    /// a sequence. Any order between them is kept only by the code that raises and handles them.
    /// </summary>
    public static string SCENE_CONFIG_LOADED = "SCENE_CONFIG_LOADED";
    public static string BACKGROUND_UPDATES = "BACKGROUND_UPDATES";
    public static string SHOW_SCENE_LOADING = "SHOW_SCENE_LOADING";
    public static string ANALYZE_SCENE_LOADING = "ANALYZE_SCENE_LOADING";
    public static string ADD_SCENE_LOADING_ITEM = "ADD_SCENE_LOADING_ITEM";
    public static string LOADING_MAP_COMPLETE = "LOADING_MAP_COMPLETE";
    public static string LOADING_MAP_LOADED = "LOADING_MAP_LOADED";
    /// <summary>
    /// LOADING_MAP_ERROR is its own key. A listener registered only for LOADING_MAP_COMPLETE or
    /// LOADING_MAP_LOADED gets no call when this one is raised.
    /// </summary>
    public static string LOADING_MAP_ERROR = "LOADING_MAP_ERROR";

    public static string ACTION_CONFIG_LOADED = "ACTION_CONFIG_LOADED";
    public static string SKILL_CONFIG_LOADED = "SKILL_CONFIG_LOADED";
    public static string ROLE_BODY_LOAD_COMPLETE = "ROLE_BODY_LOAD_COMPLETE";
    public static string MY_ROLE_LOAD_COMPLETE = "MY_ROLE_LOAD_COMPLETE";
    public static string ENGINE_RES_LOAD_COMPLETE = "ENGINE_RES_LOAD_COMPLETE";

    /// <summary>
    /// Neither this key nor MY_ROLE_LOAD_COMPLETE above is derived from the other. They are matched
    /// independently.
    /// </summary>
    public static string MY_ROLE_DISPOSE = "MY_ROLE_DISPOSE";        // 查看其他玩家角色释放当前角色
    public static string NPC_BODY_LOAD_COMPLETE = "NPC_BODY_LOAD_COMPLETE";
    public static string ALTAR_BODY_LOAD_COMPLETE = "ALTAR_BODY_LOAD_COMPLETE";
    public static string TRANS_LOAD_COMPLETE = "TRANS_LOAD_COMPLETE";
    public static string MONSTER_LOAD_COMPLETE = "MONSTER_LOAD_COMPLETE";
    public static string MONSTER_ENTER_SCENE_COMPLETE = "MONSTER_ENTER_SCENE_COMPLETE";
    public static string ANALYZE_PVP_RES = "ANALYZE_PVP_RES";

    /// <summary>
    /// Each *_LIST_CHANGE key for roles, monsters, NPCs, altars and transfers has its own text. A
    /// handler that wants every list change must register each of the five.
    /// </summary>
    public static string ROLE_LIST_CHANGE = "ROLE_LIST_CHANGE";
    public static string MONSTER_LIST_CHANGE = "MONSTER_LIST_CHANGE";
    public static string NPC_LIST_CHANGE = "NPC_LIST_CHANGE";
    public static string ALTAR_LIST_CHANGE = "ALTAR_LIST_CHANGE";
    public static string TRANSFER_LIST_CHANGE = "TRANSFER_LIST_CHANGE";
	/// <summary>
	/// Name and value both spell NORAML. A literal written elsewhere must use that spelling to
	/// equal this key.
	/// </summary>
	public static string MONSTER_NORAML_BUBBLE = "MONSTER_NORAML_BUBBLE";
	public static string MONSTER_START_BUBBLE = "MONSTER_START_BUBBLE";	
    public static string START_EXTREME_MODE = "START_EXTREME_MODE";
    public static string END_EXTREME_MODE = "END_EXTREME_MODE";
    public static string USE_EXTREME_SKILL = "USE_EXTREME_SKILL";
    public static string START_EXTREME_SKILL = "START_EXTREME_SKILL";
    public static string GET_ALL_ROLE_IN_LIST = "GET_ALL_ROLE_IN_LIST";//获取全部的角色
    public static string GET_ALL_MONSTER_IN_LIST = "GET_ALL_MONSTER_IN_LIST";//获取全部的怪物
    public static string GET_ALL_TRANSFER_IN_LIST = "GET_ALL_TRANSFER_IN_LIST";//获取全部的传送阵
    public static string ALL_CONFIG_LOADED = "ALL_CONFIG_LOADED";

    public static string USE_SKILL = "USE_SKILL";//使用技能
    /// <summary>
    /// USE_PET_SKILL and PET_USE_SKILL below differ only in word order. USE_SKILL and
    /// OTHER_USE_SKILL are two more distinct strings. A handler must name the exact key it expects,
    /// since none of the four matches another.
    /// </summary>
    public static string USE_PET_SKILL = "USE_PET_SKILL";//使用宠物技能
    public static string SKILL_CD_COMPLETE = "SKILL_CD_COMPLETE";//技能CD时间到

    public static string RANK_START_FIGHT = "RANK_START_FIGHT";//进入排行榜演武
    public static string SKILL_UN_SHOW = "SKILL_UN_SHOW";
    public static string SKILL_SHOW = "SKILL_SHOW";
    public static string PET_USE_SKILL = "PET_USE_SKILL";//宠物使用技能

    public static string OTHER_USE_SKILL = "OTHER_USE_SKILL";//使用技能
    /// <summary>
    /// "SKILL_CD" is a prefix of "SKILL_CD_COMPLETE" above. Equality keeps the two apart, but a
    /// StartsWith test on this value is true for both.
    /// </summary>
    public static string SKILL_CD = "SKILL_CD";
    public static string GET_CAN_USE_EXTREME = "GET_CAN_USE_EXTREME";
    public static string GET_CAN_USE_OPENPANEL = "GET_CAN_USE_OPENPANEL";
    public static string ADD_NAME_LABEL = "ADD_NAME_LABEL";
    public static string ALTAR_TOUCH = "ALTAR_TOUCH";
    public static string ALTAR_TIMER = "ALTAR_TIMER";
    public static string MOUSE_DOWN = "MOUSE_DOWN";
    /// <summary>
    /// The field name reads SMIUL, but the value reads SIMUL, matching the two keys that follow. A
    /// literal written elsewhere must be "KEYBOARD_SIMUL_DOWN" to equal this key.
    /// </summary>
    public static string KEYBOARD_SMIUL_DOWN = "KEYBOARD_SIMUL_DOWN";
    /// <summary>
    /// This value has no suffix, so a StartsWith test on it is true for all three keyboard keys:
    /// "KEYBOARD_SIMUL", "KEYBOARD_SIMUL_DOWN" and "KEYBOARD_SIMUL_UP".
    /// </summary>
    public static string KEYBOARD_SIMUL = "KEYBOARD_SIMUL";
    public static string KEYBOARD_SIMUL_UP = "KEYBOARD_SIMUL_UP";
    public static string ROLE_MOVE_INFO = "ROLE_MOVE_INFO";
    public static string SYN_ROLE_STATUS = "SYN_ROLE_STATUS";
    public static string SIMUL_MONSTER_MOVE = "SIMUL_MONSTER_MOVE";
    public static string SIMUL_MONSTER_USESKILL = "SIMUL_MONSTER_USESKILL";
    public static string DEDUCT_BLOOD_INFO = "DEDUCT_BLOOD_INFO";
    /// <summary>
    /// ROLE_MON_DIE, ROLE_DIE and MONSTER_DIE further down are three separate strings. Raising one
    /// does not reach listeners of the others.
    /// </summary>
    public static string ROLE_MON_DIE = "ROLE_MON_DIE";
    public static string ROLE_LEVEL_UP = "ROLE_LEVEL_UP";
    public static string OPEN_ROLE_PANEL = "OPEN_ROLE_PANEL";
    public static string OPEN_BAG_PANEL = "OPEN_BAG_PANEL";
    public static string ROLE_UPDATE = "ROLE_UPDATE";
    public static string ROLE_RELIVE = "ROLE_RELIVE";
    public static string ROLE_DIE = "ROLE_DIE";

    //副本数据改变
    public static string FB_UPDATE = "FB_UPDATE";
    /// <summary>
    /// The word order here is DAILY_FB, while the FB_DAILY_* keys below start with FB_DAILY_. This
    /// key does not share their prefix.
    /// </summary>
    public static string DAILY_FB_UPDATE = "DAILY_FB_UPDATE";
    /// <summary>
    /// The LEFT and RIGHT keys in this pair, and in the FB_TRANSER_ pair below, differ only in the
    /// last word. A handler for both sides needs two registrations.
    /// </summary>
    public static string FB_MONSTER_REFRESH_LEFT = "FB_MONSTER_REFRESH_LEFT";
    public static string FB_MONSTER_REFRESH_RIGHT = "FB_MONSTER_REFRESH_RIGHT";
    /// <summary>
    /// Name and value both spell TRANSER. TRANS_LOAD_COMPLETE and TRANSFER_LIST_CHANGE above use
    /// other spellings, so these keys share no common stem with them.
    /// </summary>
    public static string FB_TRANSER_LEFT = "FB_TRANSER_LEFT";
    public static string FB_TRANSER_RIGHT = "FB_TRANSER_RIGHT";
    public static string FB_MONSTER_CLOSE = "FB_MONSTER_CLOSE";
    public static string FB_BOSS_REFRESH = "FB_BOSS_REFRESH";
    public static string FB_HIDE_MONSTER_REFRESH = "FB_HIDE_MONSTER_REFRESH";
    public static string FB_SWEEP_REWARD = "FB_SWEEP_REWARD";
    /// <summary>
    /// "FB_SWEEP" is a prefix of "FB_SWEEP_REWARD" and "FB_SWEEP_NUM", and "FB_STAR_REWARD" is a
    /// prefix of "FB_STAR_REWARD_LIST". Only equality tells the members of each pair apart.
    /// </summary>
    public static string FB_SWEEP = "FB_SWEEP";
    public static string FB_SWEEP_NUM = "FB_SWEEP_NUM";
    public static string FB_STAR_REWARD = "FB_STAR_REWARD";
    public static string FB_STAR_REWARD_LIST = "FB_STAR_REWARD_LIST";



    public static string BUY_VIT = "BUY_VIT";
    public static string BUY_UNION_BOSS = "BUY_UNION_BOSS";
    public static string CANCEL_REDPOINT = "CANCEL_REDPOINT";

    public static string FB_CONDITION = "FB_CONDITION";
    /// <summary>
    /// This key and FB_DAILY_COPY_CONDITON below spell CONDITON, while FB_CONDITION above spells
    /// CONDITION. A literal must copy each spelling exactly.
    /// </summary>
    public static string FB_CONDITONVIEW = "FB_CONDITONVIEW";

    /// <summary>
    /// "FB_ENTER" is a prefix of "FB_ENTER_RESET" further down, so a StartsWith test on it is true
    /// for both.
    /// </summary>
    public static string FB_ENTER = "FB_ENTER";
    public static string FB_BAOSHI_INFOR = "FB_BAOSHI_INFOR";
    public static string FB_FINISH = "FB_FINISH";

    /// <summary>
    /// "FB_DAILY_SWEEP" is a prefix of "FB_DAILY_SWEEP_CLOSE". The two are distinct under equality.
    /// </summary>
    public static string FB_DAILY_SWEEP = "FB_DAILY_SWEEP";
    public static string FB_DAILY_SWEEP_CLOSE = "FB_DAILY_SWEEP_CLOSE";
    public static string FB_DAILY_COPY_CONDITON = "FB_DAILY_COPY_CONDITON";

    public static string FB_DAILY_CLEAN = "FB_DAILY_CLEAN";
    public static string FB_CLEAN_FRESH_VIEW = "FB_CLEAN_FRESH_VIEW";
    public static string FB_DAILY_WAVE = "FB_DAILY_WAVE";
    public static string FB_ENTER_RESET = "FB_ENTER_RESET";
    public static string FB_START_TIME = "FB_START_TIME";
    public static string FB_STAR_DETAIL = "FB_STAR_DETAIL";
    public static string FB_FIRST_REWARD = "FB_FIRST_REWARD";

    /// <summary>
    /// Name and value both spell UPPDATE. That text is what a receiver must use.
    /// </summary>
    public static string FB_XUNLIAN_INFO_UPPDATE = "FB_XUNLIAN_INFO_UPPDATE";
    public static string FB_XUNLIAN_FLY_TIME = "FB_XUNLIAN_FLY_TIME";

    //切换地图消息
    public static string MAP_CHANGE = "MAP_CHANGE";

    //Tips事件
    public static string TIPS_UPDATE = "TIPS_UPDATE";
    public static string TIPS_SYSTERMTIPS = "TIPS_SYSTERMTIPS";

    //Chat事件
    public static string CHAT_ADD_MESSAGE = "CHAT_ADD_MESSAGE";
    /// <summary>
    /// These two keys differ only by SYS. A handler registered for one is not reached when the
    /// other is raised.
    /// </summary>
    public static string CHAT_ADD_SYSMESSAGE = "CHAT_ADD_SYSMESSAGE";
    public static string CHAT_CHANGE_VIEW = "CHAT_CHANGE_VIEW";
    public static string CHAT_RED = "CHAT_RED";
    public static string CHAT_MOVE = "CHAT_MOVE";
    public static string CHAT_EFFECT = "CHAT_EFFECT";
    public static string CHAT_BIG_CLOSE = "CHAT_BIG_CLOSE";

    //背包数据改变
    public static string GOODS_ADD = "GOODS_ADD";
    /// <summary>
    /// Raising GOODS_ADD, GOODS_UPDATE or GOODS_DELETE reaches only that key's listeners. Code that
    /// must track every change to goods registers all three.
    /// </summary>
    public static string GOODS_UPDATE = "GOODS_UPDATE";
    public static string GOODS_DELETE = "GOODS_DELETE";
    //使用物品
    public static string GOODS_USE = "GOODS_USE";
    //增加高于当前最佳时装的数据
    public static string GOODS_EQUIP_BEST_ADD = "GOODS_EQUIP_BEST_ADD";
    public static string GOODS_EQUIP_BEST_DELETE = "GOODS_EQUIP_BEST_DELETE";


    /// <summary>
    /// Name and value both spell FIRREWAR. A matching literal must too.
    /// </summary>
    public static string UNION_BOSS_FIRREWAR_GET = "UNION_BOSS_FIRREWAR_GET";

    /**背包打开某一行*/
    public static string BAG_ON_OPEN_ROW = "BAG_ON_OPEN_ROW";
    /// <summary>
    /// "BAG_UPDATE" is a prefix of "BAG_UPDATE_TAB". Equality separates them; a StartsWith test on
    /// this value does not.
    /// </summary>
    public static string BAG_UPDATE = "BAG_UPDATE";
    public static string BAG_UPDATE_TAB = "BAG_UPDATE_TAB";
    /**背包初始化完毕*/
    public static string BAG_INT_COMPLETE = "BAG_INT_COMPLETE";

    //系统设置数据刷新
    public static string SYS_SET_UPDATE = "SYS_SET_UPDATE";

    // 装备相关数据刷新
    public static string EQUIP_LOAD = "EQUIP_LOAD";
    public static string EQUIP_UNLOAD = "EQUIP_UNLOAD";

    public static string MAIL_UPDATE = "MAIL_UPDATE";
    public static string MAIL_OPEN = "MAIL_OPEN";
    public static string MAIL_CLOSE = "MAIL_CLOSE";
    public static string MAIL_SEND_SUCCESS = "MAIL_SEND_SUCCESS";

    //Friend事件
    public static string FRIEND_LIST = "FRIEND_LIST";//好友列表信息
    /// <summary>
    /// The friend stamina keys use TILI, while FRIEND_VITNUM, BUY_VIT and ROLE_VIT_CHANGE use VIT.
    /// Searching the key text for one spelling finds only part of them.
    /// </summary>
    public static string FRIEND_TILISEND = "FRIEND_TILISEND";//系统赠送体力

    public static string FRIEND_TILIREC = "FRIEND_TILIREC";//收到好友赠送体力


    public static string FRIEND_VITNUM = "FRIEND_VITNUM";//赠送体力次数

    public static string FRIEND_IGNORE = "FRIEND_IGNORE";


    /// <summary>
    /// These generic keys are separate from the UNION_OPEN_*_VIEW keys below. Raising a specific
    /// UNION_OPEN key does not reach listeners of OPEN_VIEW.
    /// </summary>
    public static string OPEN_VIEW = "OPEN_VIEW";
    public static string CLOSE_VIEW = "CLOSE_VIEW";

    #region 公会

    /// <summary>
    /// "UNION_EXP_UPDATE" is a prefix of "UNION_EXP_UPDATE_HOT". The two are distinct under
    /// equality.
    /// </summary>
    public static string UNION_EXP_UPDATE = "UNION_EXP_UPDATE";

    public static string UNION_EXP_UPDATE_HOT = "UNION_EXP_UPDATE_HOT";

    public static string UNION_AUTO_AGREE = "UNION_AUTO_AGREE";

    public static string UNION_LIST = "UNION_LIST";//公会列表信息

    /// <summary>
    /// "UNION_UPDATE" is a prefix of "UNION_UPDATE_PERSONNEL_LIST". It is unrelated to UNION_LIST
    /// and UNION_LIST_UPDATE, which are separate keys.
    /// </summary>
    public static string UNION_UPDATE = "UNION_UPDATE";//公会信息更新事件

    public static string UNION_RECRUIT_UPDATE = "UNION_RECRUIT_UPDATE"; //公会更新招人宣言

    public static string UNION_NOTICE_UPDATE = "UNION_NOTICE_UPDATE"; //公会祝贺广播信息

    public static string UNION_CREATE_CLOSE = "UNION_CREATE_CLOSE";   //关闭创建界面
    public static string UNION_UPDATE_PERSONNEL_LIST = "UNION_UPDATE_PERSONNEL_LIST";//更新个人列表信息
    public static string UNION_OPEN_RANK_VIEW = "UNION_OPEN_RANK_VIEW";//打开排名界面
    public static string UNION_OPEN_INFO_VIEW = "UNION_OPEN_INFO_VIEW";//打开信息界面
    public static string UNION_OPEN_BOSS_VIEW = "UNION_OPEN_BOSS_VIEW";//打开公会boss界面
    public static string UNION_OPEN_SKILL_VIEW = "UNION_OPEN_SKILL_VIEW";//打开公会技能界面
    public static string UNION_OPEN_SHOP_VIEW = "UNION_OPEN_SHOP_VIEW";//打开公会商城界面
    public static string UNION_OPEN_DIVINE_VIEW = "UNION_OPEN_DIVINE_VIEW";//打开公会祈福界面
    public static string UNION_OPEN_WELFARE_VIEW = "UNION_OPEN_WELFARE_VIEW";//打开公会福利界面

    public static string UNION_SKILL_UPDATE = "UNION_SKILL_UPDATE";//公会技能更新事件
    public static string UNION_SHOP_UPDATE = "UNION_SHOP_UPDATE";//公会商店更新

    public static string UNION_DIVINE_UPDATE = "UNION_DIVINE_UPDATE";//公会祈福更新
    public static string UNION_DIVINE_PRO_UPDATE = "UNION_DIVINE_PRO_UPDATE";//公会祈福进度更新

    public static string UNION_REDPOINT_UPDATE = "UNION_REDPOINT_UPDATE";//公会红点更新


    /// <summary>
    /// Name and value both spell SUSS. A literal must match that text.
    /// </summary>
    public static string UNION_CREATE_SUSS = "UNION_CREATE_SUSS"; //创建公会成功

    public static string UNION_OPEN_BOSS_UPDATE_DATA = "UNION_OPEN_BOSS_UPDATE_DATA"; //更新召唤boss数据

    public static string UNION_OPEN_BOSS_REWARD = "UNION_OPEN_BOSS_REWARD"; //公会boss奖励

    public static string UNION_CHANGE_NAME = "UNION_CHANGE_NAME"; // 修改公会名 

    public static string UNION_MISSION_UPDATE = "UNION_MISSION_UPDATE";//公会任务更新事件
    public static string UNION_MISSION_REFRESH = "UNION_MISSION_REFRESH";//公会任务刷新事件

    public static string UNION_WELFARE_REWARD_REFRESH = "UNION_WELFARE_REWARD_REFRESH";//领取任务成功刷新
    public static string UNION_WELFARE_REWARD_BOX_REFRESH = "UNION_WELFARE_REWARD_BOX_REFRESH";//领取任务宝箱成功刷新

    //公会红包
    public static string UNION_HONG_BAO_UPDETE = "UNION_HONG_BAO_UPDETE";
    /// <summary>
    /// UNION_HONG_BAO_UPDETE above spells UPDETE, and UNION_HONG_BAG_ROLE_LIST uses BAG where its
    /// siblings use BAO. These three keys share only the UNION_HONG_BA text.
    /// </summary>
    public static string UNION_HONG_BAO_SEND = "UNION_HONG_BAO_SEND";
    public static string UNION_HONG_BAG_ROLE_LIST = "UNION_HONG_BAG_ROLE_LIST";


    // 帮派红包，后台推送更新
    public static string UNION_FMLRED_NOTICE = "UNION_FMLRED_NOTICE";
    // 帮派红包，抢红包
    public static string UNION_FMLRED_GRAB = "UNION_FMLRED_GRAB";
    // 帮派红包，刷新抢发数量
    public static string UNION_FMLRED_MEMBERIDS = "UNION_FMLRED_MEMBERIDS";
    //闹中取静
    public static string NAO_ZHONG_NOTICE = "NAO_ZHONG_NOTICE";
    /// <summary>
    /// This key starts NOA_ZHONG, while NAO_ZHONG_NOTICE above starts NAO_ZHONG. Searching for
    /// either stem finds only one of the pair.
    /// </summary>
    public static string NOA_ZHONG_NOTICE_UPDATE = "NOA_ZHONG_NOTICE_UPDATE";

    #endregion


    public static string ACTIVITY_TIMER_NOTICE = "ACTIVITY_TIMER_NOTICE";

    public static string YGEM_UPDATE = "YGEM_UPDATE";
    public static string QQGEM_UPDATE = "QQGEM_UPDATE";
    public static string QQGEM_EXPIRED_UPDATE = "QQGEM_EXPIRED_UPDATE";


    public static string UPDATE_BLUE_ROLES = "UPDATE_BLUE_ROLES";

    /// <summary>
    /// These two UNION_OPEN view keys sit outside the union region. Keys are matched by text alone,
    /// so their position in the file has no effect.
    /// </summary>
    public static string UNION_OPEN_MANAGE_VIEW = "UNION_OPEN_MANAGE_VIEW";//公会管理界面
    public static string UNION_OPEN_CREATE_VIEW = "UNION_OPEN_CREATE_VIEW";//公会创建界面


    /// <summary>
    /// HP_ADD_BAR and HP_ADD_BOSS_BAR share the HP_ADD_ start but are separate keys.
    /// HP_REMOVE_ALL_BAR is yet another string, so clearing bars does not come from raising either
    /// add key.
    /// </summary>
    public static string HP_ADD_BAR = "HP_ADD_BAR";
    public static string HP_ADD_BOSS_BAR = "HP_ADD_BOSS_BAR";
    public static string HP_REMOVE_ALL_BAR = "HP_REMOVE_ALL_BAR";
    public static string HP_VALUE_UPDATE = "HP_VALUE_UPDATE";

    //任务相关
    public static string MISSION_UPDATE = "MISSION_UPDATE";
    public static string MISSION_COMPLETE = "MISSION_COMPLETE";
    public static string MISSION_COMMIT = "MISSION_COMMIT";
    public static string MISSION_ACTION_BAR_UPDATE = "MISSION_ACTION_BAR_UPDATE";
    public static string MISSION_ACTION_BAR_INIT = "MISSION_ACTION_BAR_INIT";
    public static string MISSION_NEST_STATE_UPDATE = "MISSION_NEST_STATE_UPDATE";
    public static string MISSION_NEST_INFO_UPDATE = "MISSION_NEST_INFO_UPDATE";
    public static string MISSION_NEST_BUY = "MISSION_NEST_BUY";
    public static string MISSION_LIMIT_FETCH = "MISSION_LIMIT_FETCH";
    public static string MISSION_LIMIT_UPDATE = "MISSION_LIMIT_UPDATE";
    public static string MISSION_LOOK_UPDATE = "MISSION_LOOK_UPDATE";

    //角色数据改变
    public static string ROLE_DATA_CHANGE_ = "ROLE_DATA_CHANGE_";
    /// <summary>
    /// ROLE_DATA_CHANGE_ above holds exactly the literal used as the prefix here. So
    /// EventList.ROLE_DATA_CHANGE_ + UserData.RoleEnum.ROLE_HP yields a string equal to
    /// ROLE_HP_CHANGE. The same holds for each field built this way down to ROLE_BUILD_NUMBER. The
    /// suffix is the string form of the RoleEnum member, and it is fixed when this class's static
    /// fields initialize.
    /// </summary>
    public static string ROLE_HP_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_HP;
    /// <summary>
    /// Static field initializers run in textual order, so these concatenations run after the plain
    /// literals above them. The first read of any static field of EventList runs every initializer,
    /// including these that touch UserData.RoleEnum. Reading a const field does not.
    /// </summary>
    public static string ROLE_MP_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_MP;
    public static string ROLE_MAX_HP_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_MAX_HP;
    public static string ROLE_MAX_MP_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_MAX_MP;
    public static string ROLE_EXP_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_EXP;
    public static string ROLE_SILVER_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_SILVER;
    public static string ROLE_SILVER_BIND_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_SILVER_BIND;
    public static string ROLE_GOLD_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_GOLD;
    public static string ROLE_GOLD_BIND_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_GOLD_BIND;
    public static string ROLE_GONGXUN_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_GONGXUN;
    public static string ROLE_FAMILY_CONTRIBUTE_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_FAMILY_CONTRIBUTE;
    public static string ROLE_FAMILYID_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_FAMILYID;
    public static string ROLE_ACTIVE_POINTS_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_ACTIVE_POINTS;
    public static string ROLE_CUR_PRESTIGE_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_CUR_PRESTIGE;
    public static string ROLE_PAYED_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_PAYED;
    /// <summary>
    /// This field is named for JINGJIE, but its key is built from ROLE_CHENGJIUID. A receiver that
    /// builds the key from RoleEnum must append ROLE_CHENGJIUID to equal it.
    /// </summary>
    public static string ROLE_JINGJIE_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_CHENGJIUID;
    /// <summary>
    /// The field name omits the _CHANGE suffix, but the value is a ROLE_DATA_CHANGE_ key like its
    /// neighbours. ROLE_FAMILY_WARRIOR, ROLE_FAMILY_HERO and ROLE_BUILD_NUMBER below are built the
    /// same way.
    /// </summary>
    public static string ROLE_OFFICE_ID = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_OFFICE_ID;
    public static string ROLE_JIFEN_ATTR_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_JIFEN_ATTR;
    public static string ROLE_STRONG_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_STRONG;
    public static string ROLE_NQ_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_NQ;
    public static string ROLE_YUELI_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_YUELI;
    public static string ROLE_VIT_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_VIT;
    public static string ROLE_PET_POINTS_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_PET_POINTS;
    public static string ROLE_STONE_BI_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_STONE_BI;
    public static string ROLE_STRONG_BI_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_STRONG_BI;
    public static string ROLE_SUPER_COIN_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_SUPER_COIN;
    /// <summary>
    /// The key is built from ROLE_ROLE_OWN_STONE, not from a member named after the field. A
    /// matching key must append that member.
    /// </summary>
    public static string ROLE_UNION_STRONG_COIN_CHANGE = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_ROLE_OWN_STONE;
    public static string ROLE_FAMILY_WARRIOR = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_FAMILY_WARRIOR;
    public static string ROLE_FAMILY_HERO = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.ROLE_FAMILY_HERO;
    /// <summary>
    /// The RoleEnum member here is BUILD_NUMBER, without the ROLE_ start of the others, but the
    /// result still begins with ROLE_DATA_CHANGE_. It does not equal BUILD_INFO_CHANGE or any other
    /// BUILD_ key below.
    /// </summary>
    public static string ROLE_BUILD_NUMBER = "ROLE_DATA_CHANGE_" + UserData.RoleEnum.BUILD_NUMBER;

    //修改属性 根据need_refresh_view来 辛苦你了自己打开看
    public static string ROLE_MONEY_DATA_CHNAGE = "ROLE_MONEY_DATA_CHNAGE";

    /// <summary>
    /// From here the role keys are plain literals again, as is ROLE_MONEY_DATA_CHNAGE above. None
    /// starts with ROLE_DATA_CHANGE_, so a check for that prefix separates them from the
    /// RoleEnum-built keys.
    /// </summary>
    public static string ROLE_BASE_RELOAD = "ROLE_BASE_RELOAD";
    public static string ROLE_CHANGE_NAME = "ROLE_CHANGE_NAME";
    public static string ROLE_RANDOM_CHANGE = "ROLE_RANDOM_CHANGE";
    public static string ROLE_POWER_CHANGE = "ROLE_POWER_CHANGE"; //战力改变
    /// <summary>
    /// These ROLE_OTHER_* keys are literals, not built from RoleEnum. A listener on ROLE_HP_CHANGE,
    /// ROLE_MP_CHANGE or ROLE_NQ_CHANGE is not reached when one of these is raised.
    /// </summary>
    public static string ROLE_OTHER_HP_CHANGE = "ROLE_OTHER_HP_CHANGE";
    public static string ROLE_OTHER_MP_CHANGE = "ROLE_OTHER_MP_CHANGE";
    public static string ROLE_OTHER_NQ_CHANGE = "ROLE_OTHER_NQ_CHANGE";
    public static string ROLE_OTHER_ENTER_MAP = "ROLE_OTHER_ENTER_MAP";
    public static string ROLE_VIP_LEVEL_CHANGE = "ROLE_VIP_LEVEL_CHANGE";
    public static string ROLE_WING_CHANGE = "ROLE_WING_CHANGE";
    public static string ROLE_TITLE_CHANGE = "ROLE_TITLE_CHANGE";
    public static string ROLE_MOUNT_CHANGE = "ROLE_MOUNT_CHANGE";
    /// <summary>
    /// These two start with MOUNT_ rather than ROLE_, so they do not share a prefix with
    /// ROLE_MOUNT_CHANGE above.
    /// </summary>
    public static string MOUNT_BUY_CHANGE = "MOUNT_BUY_CHANGE";
    public static string MOUNT_RIDE_CHANGE = "MOUNT_RIDE_CHANGE";
    public static string MOUNT_TRY = "MOUNT_TRY";//坐骑打开试用界面
    //查看其他玩家
    public static string ROLE_OTHER_INFO = "ROLE_OTHER_INFO";

    //声望建造
    public static string BUILD_INFO_CHANGE = "BUILD_INFO_CHANGE";
    public static string BUILD_CHOOSE_ITEM_CHANGE = "BUILD_CHOOSE_ITEM_CHANGE";  //声望建造选择的物品更改；	
    public static string BUILD_FINISH_ITEMS = "BUILD_FINISH_ITEMS";  //声望建造完成物品展示；	
    public static string BUILD_REFRESH = "BUILD_REFRESH";  //声望建造上限全满自动刷新；	
    public static string BUILD_REBUILD_COMPLETE = "BUILD_REBUILD_COMPLETE";  //声望建造上限全满自动刷新完成；	

    //装备收集数据改变
    public static string EQUIP_COLLECT_LOAD = "EQUIP_COLLECT_LOAD";
    public static string EQUIP_COLLECT_FINISH = "EQUIP_COLLECT_FINISH";
    /// <summary>
    /// "EQUIP_COLLECT_FINISH" is a prefix of "EQUIP_COLLECT_FINISH2". Only equality keeps them
    /// apart.
    /// </summary>
    public static string EQUIP_COLLECT_FINISH2 = "EQUIP_COLLECT_FINISH2";
    public static string EQUIP_COLLECT_ATTR = "EQUIP_COLLECT_ATTR";
    /// <summary>
    /// The value is "EQUIP_GET_REWARD", without the COLLECT part of the field name. A StartsWith
    /// test for "EQUIP_COLLECT_" does not find this key.
    /// </summary>
    public static string EQUIP_COLLECT_GET_REWARD = "EQUIP_GET_REWARD";
    public static string EQUIP_COLLECT_REDPOINT = "EQUIP_COLLECT_REDPOINT";
    public static string EQUIP_COLLECT_ALL_REDPOINT = "EQUIP_COLLECT_ALL_REDPOINT";

    //洞穴数据改变
    public static string EXPLORE_UPDATE = "EXPLORE_UPDATE";
    /// <summary>
    /// "EXPLORE_UPDATE" is a prefix of "EXPLORE_UPDATE_DLG". The two are distinct under equality.
    /// </summary>
    public static string EXPLORE_REWARD = "EXPLORE_REWARD";
    public static string EXPLORE_BUY = "EXPLORE_BUY";
    public static string EXPLORE_UPDATE_DLG = "EXPLORE_UPDATE_DLG";

    //强化界面
    public static string STRONG_SLOT_LIST_UPDATE = "STRONG_SLOT_LIST_UPDATE";
    public static string STRONG_SLOT_SUCCEED = "STRONG_SLOT_SUCCEED";
    public static string STRONG_SLOT_LOSE = "STRONG_SLOT_LOSE";
    public static string SHENZHUANG_PAY_CLOSE = "SHENZHUANG_PAY_CLOSE";

    //宝石界面
    public static string STONE_LIST_UPDATE = "STONE_LIST_UPDATE";
    public static string STONE_UP_SHOW_LIST_UPDATE = "STONE_UP_SHOW_LIST_UPDATE";
    public static string STONE_UP_OPEN = "STONE_UP_OPEN";

    public static string STONE_UP_SHOW_RED_POINT = "STONE_UP_SHOW_RED_POINT";

    //---------公会位面相关---
    public static string UNION_LIST_UPDATE = "UNION_LIST_UPDATE";

    public static string UNION_NOW_INFO = "UNION_NOW_INFO";

    //---------大冒险相关---
    //设置副本背景资源
    public static string BACKGROUND_UPDATE = "BACKGROUND_UPDATE";
    //设置通天塔背景资源
    public static string BACKGROUND_INFO = "BACKGROUND_INFO";


    //更新技能数据
    public static string SKILL_UPDATE = "SKILL_UPDATE";

    #region 怪物战斗信息相关
    /// <summary>
    /// The region markers around these two keys only group lines in an editor. They have no effect
    /// on the compiled fields.
    /// </summary>
    public static string MONSTER_FIGHT_INFO_REFRESH = "MONSTER_FIGHT_INFO_REFRESH";
    public static string ROLE_FIGHT_INFO_REFRESH = "ROLE_FIGHT_INFO_REFRESH";
    #endregion

    //发送的宠物更新技能 
    public static string PET_UPDATE_SKILL = "PET_UPDATE_SKILL";

    //掉血加承受伤害
    public static string MONSTER_DIE = "MONSTER_DIE";

    public static string SEND_MONSTER_ARRIVE = "SEND_MONSTER_ARRIVE";
    /// <summary>
    /// Both DROPING keys, this one and ADD_DROPING below, spell DROPING in name and value. Literals
    /// must match that text.
    /// </summary>
    public static string DELETE_DROPING = "DELETE_DROPING";

    public static string MALL_UPDATE_DATA = "MALL_UPDATE_DATA";
    public static string MALL_BUY_DATA = "MALL_BUY_DATA";

    // 切换技能播放全屏技能
    public static string MALL_BUY_SKILL = "MALL_BUY_SKILL";

    public static string MALL_LIST = "MALL_LIST";

    public static string SKILL_KEY_UPDATE = "SKILL_KEY_UPDATE";

    /// <summary>
    /// HIDE_SINGLE_NAME_LABEL and HIDE_NAME_LABEL below are separate strings. Raising one does not
    /// reach listeners of the other, and ADD_NAME_LABEL above is separate again.
    /// </summary>
    public static string HIDE_SINGLE_NAME_LABEL = "HIDE_SINGLE_NAME_LABEL";//隐藏单个怪物名称
    public static string SHOW_SINGLE_NAME_LABEL = "SHOW_SINGLE_NAME_LABEL";


    //掉落信息
    public static string HIDE_NAME_LABEL = "HIDE_NAME_LABEL";//设置是否隐藏人物名称
    public static string SHOW_NAME_LABEL = "SHOW_NAME_LABEL";

    public static string ADD_DROPING = "ADD_DROPING";
    public static string PICK_DROP_TIPS = "PICK_DROP_TIPS";

    public static string ERROR_TIPS = "ERROR_TIPS"; //错误tip，只能显示一个
    public static string GAIN_TIPS = "GAIN_TIPS";   //获得tip队列式显示

    public static string SHOW_RELOGIN_TIP = "SHOW_RELOGIN_TIP";
    public static string CLOSE_RELOGIN_ING = "CLOSE_RELOGIN_ING";

    public static string SUPER_LOAD_DATA = "SUPER_LOAD_DATA";  //合成界面加载数据
    public static string SUPER_UP_DATA = "SUPER_UP_DATA"; //合成数据更新
    public static string SUPER_GET = "SUPER_GET"; //合成获取
    public static string SUPER_SELECT_DEVOUR = "SUPER_SELECT_DEVOUR"; //一键添加被吞噬者

    //Loading
    public static string LOADING_CHANGE = "LOADING_CHANGE";
    /// <summary>
    /// LOADING_COMPLETE and LOADING_MAP_COMPLETE above are different strings. A handler for one is
    /// not reached when the other is raised.
    /// </summary>
    public static string LOADING_COMPLETE = "LOADING_COMPLETE";

    public static string ROLE_GEN_NAME = "ROLE_GEN_NAME";

    //境界相关
    public static string JINGJIE_CONDITION_LIST = "JINGJIE_CONDITION_LIST";
    /// <summary>
    /// "JINGJIE_UPGRADE" is a prefix of "JINGJIE_UPGRADE_EFFECT". JING_JIE_DUAN_CHANGE further down
    /// uses JING_JIE, so it does not share the JINGJIE_ prefix.
    /// </summary>
    public static string JINGJIE_POINT_ADD = "JINGJIE_POINT_ADD";
    public static string JINGJIE_POINT_DONE = "JINGJIE_POINT_DONE";
    public static string JINGJIE_UPGRADE = "JINGJIE_UPGRADE";
    public static string JINGJIE_SKILL = "JINGJIE_SKILL";
    public static string JINGJIE_REWARD = "JINGJIE_REWARD";
    public static string JINGJIE_UPGRADE_EFFECT = "JINGJIE_UPGRADE_EFFECT";
    public static string JINGJIE_CLOSE = "JINGJIE_CLOSE";

    //奖励相关
    public static string REWARD_TOWER = "REWARD_TOWER";
    public static string REWARD_UPDATE_LEVEL_GIFT = "REWARD_UPDATE_LEVEL_GIFT";
    public static string REWARD_UPDATE_SIGNIN_GIFT = "REWARD_UPDATE_SIGNIN_GIFT";
    public static string REWARD_CARD = "REWARD_CARD"; //月卡
    public static string CARD_INFOR = "CARD_INFOR"; // 月卡数据
    public static string CHECK_CARD_REDPOINT = "CHECK_CARD_REDPOINT";

    public static string BUY_CARD = "BUY_CARD"; // 购买月卡成功
    public static string CARD_TIME_OUT = "CARD_TIME_OUT"; //  月卡过期了
    public static string CARD_TRY = "CARD_TRY"; //月卡体验
    public static string CARD_IS_TRYCARD = "CARD_IS_TRYCARD"; // 月卡非体验

    /// <summary>
    /// The values here keep the INVSET spelling, while INVSET_GET and INVSET_BUY below hold INVEST
    /// text. The investment keys do not share one stem.
    /// </summary>
    public static string INVSET_BUY_SUMNUM = "INVSET_BUY_SUMNUM";  // 理财计划-全民基金刷新上限
    public static string INVSET_BUY_LIST = "INVSET_BUY_LIST";  //刷新各类型投资计划购买状态

    /// <summary>
    /// The field is named INVSET_GET, but the value is "INVEST_GET"; INVSET_BUY likewise holds
    /// "INVEST_BUY". Literals elsewhere must use the INVEST spelling to match.
    /// </summary>
    public static string INVSET_GET = "INVEST_GET"; // 购买投资计划
    public static string INVSET_BUY = "INVEST_BUY"; // 获取单个投资计划奖励

    public static string NICK_OPEN = "NICK_OPEN";//开服基金
    /// <summary>
    /// The value is "NICK_FEICH", not "NICK_FETCH". A literal written from the field name would not
    /// equal this key.
    /// </summary>
    public static string NICK_FETCH = "NICK_FEICH";
    public static string NICK_RESET = "NICK_RESET";

    /// <summary>
    /// "REWARD_PAY_UPDATE" is a prefix of "REWARD_PAY_UPDATE_RED". Only equality separates them.
    /// </summary>
    public static string REWARD_GET_PAY_FETCH = "REWARD_GET_PAY_FETCH";//已经领取充值奖励
    public static string REWARD_PAY_UPDATE = "REWARD_PAY_UPDATE";//充值奖励更新
    public static string REWARD_PAY_UPDATE_RED = "REWARD_PAY_UPDATE_RED";//充值奖励更新红点显示问题
    public static string REWARD_PAYGIFT_FETCH = "REWARD_PAYGIFT_FETCH";//领取充值礼包
    public static string REWARD_COUNTLOGINGIFT_FETCH = "REWARD_COUNTLOGINGIFT_FETCH";//领取累计登陆礼包
    public static string ROUND_TASK_UPDATE = "ROUND_TASK_UPDATE";//环任务更新
    public static string ROUND_TASK_FETCH = "ROUND_TASK_FETCH";//环任务领取
    public static string REWARD_WEEKVIP_BUY = "REWARD_WEEKVIP_BUY";//购买vip周礼包

    public static string PHONEVERIFY_UPDATE = "PHONEVERIFY_UPDATE";//手机认证更新

    public static string RISK_TOWER = "RISK_TOWER"; //  冒险      通天塔主界面初始化
    /// <summary>
    /// GRAP_UPDATEROLE and GRAP_SELECTREWORD use GRAP, while the keys after them use GRAB. No
    /// single prefix covers the whole group.
    /// </summary>
    public static string GRAP_UPDATEROLE = "GRAP_UPDATEROLE";
    public static string GRAP_SELECTREWORD = "GRAP_SELECTREWORD";
    public static string GRAB_COMPOSE = "GRAB_COMPOSE";
    public static string GRAB_EFFECT = "GRAB_EFFECT";
    public static string GRAB_DEPRIESVIEW = "GRAB_DEPRIESVIEW"; //下注
    public static string GRAB_PROTECT = "GRAB_PROTECT";
    public static string GRAB_REFRESH = "GRAB_REFRESH";
    public static string GRAB_CHALLENGE = "GRAB_CHALLENGE";
    public static string GRAB_REFREAH_MIRROR = "GRAB_REFREAH_MIRROR";
    public static string GRAB_FIGHT = "GRAB_FIGHT";
    public static string GRAB_FIGHT_EFFECT = "GRAB_FIGHT_EFFECT";
    public static string GRAB_ADD_CHANCE = "GRAB_ADD_CHANCE";
    /// <summary>
    /// "GRAB_FIGHT" is a prefix of "GRAB_FIGHT_EFFECT" above. A StartsWith test on it matches both.
    /// </summary>
    public static string GRAB_TOP = "GRAB_TOP";
    public static string GRAB_FAST_FIGHT = "GRAB_FAST_FIGHT";
    public static string GRAB_TIME_REWARD = "GRAB_TIME_REWARD";
    public static string GRAB_AUTO_USE = "GRAB_AUTO_USE";
    public static string GRAB_KEY_GRAB = "GRAB_KEY_GRAB";//续费
    public static string GRAB_CD_TIME = "GRAB_CD_TIME";
    public static string GRAB_GET = "GRAB_GET";
    public static string GRAB_OPEN = "GRAB_OPEN";
    public static string RANK_TOWER = "RANK_TOWER"; // 演武              竞技场主界面相关协议初始化
    public static string TOWER_QUICK_RESULT = "TOWER_QUICK_RESULT";

    public static string RANK_MIRROR_OPEN = "RANK_MIRROR_OPEN";   //演武              竞技场镜像角色协议
    public static string RANK_MIRROR_REFRESH = "RANK_MIRROR_REFRESH";   //            刷新竞技场镜像角色协议
    public static string RANK_MIRROR_UPDATE_ROLE = "RANK_MIRROR_UPDATE_ROLE";   //    竞技场镜像角色更新协议
    public static string RANK_MIRROR_SCORE_DEAL = "RANK_MIRROR_SCORE_DEAL";   //      荣耀结算广播协议
    public static string RANK_MIRROR_SCORE_PANEL = "RANK_MIRROR_SCORE_PANEL";   //    荣耀结算面板
    public static string RANK_SWEEP = "RANK_SWEEP";   //                              演武快速挑战协议

    /// <summary>
    /// "RANK_MIRROR_LIMIT_RENWARD" is a prefix of its _PANEL sibling. Both, like
    /// RANK_MIRROR_RANK_RENWARD, spell RENWARD in the value.
    /// </summary>
    public static string RANK_MIRROR_LIMIT_RENWARD = "RANK_MIRROR_LIMIT_RENWARD";   //演武台限时奖励
    public static string RANK_MIRROR_LIMIT_RENWARD_PANEL = "RANK_MIRROR_LIMIT_RENWARD_PANEL";   //演武台限时奖励面板弹出
    public static string RANK_ADD_SAY = "RANK_ADD_SAY";  //随机演讲
    public static string RANK_HIDE_APPEARNCE = "RANK_HIDE_APPEARNCE";  //隐去外观

    public static string RANK_MIRROR_RANK_RENWARD = "RANK_MIRROR_RANK_RENWARD";   //演武台段位奖励
    public static string RANK_MIRROR_SCORE_RED = "RANK_MIRROR_SCORE_RED";   //荣耀结算红点提示
    public static string RANK_MIRROR_CHALLENGE_LOGS = "RANK_MIRROR_CHALLENGE_LOGS";   //演武场挑战日志
    public static string RANK_MIRROR_SKILL_LIST = "RANK_MIRROR_SKILL_LIST"; //演武技能列表 
    public static string RANK_MIRROR_CLOSE_SCORE = "RANK_MIRROR_CLOSE_SCORE"; //关闭荣耀结算
    public static string RANK_MIRROR_RESULT = "RANK_MIRROR_RESULT";

    /// <summary>
    /// "SHOW_RED_POINT" is a prefix of "SHOW_RED_POINT_FROM_SERVER" but not of
    /// "SHOW_RED_TIMER_POINT". A StartsWith test on it picks up only the first of the two.
    /// </summary>
    public static string SHOW_RED_POINT = "SHOW_RED_POINT";
    public static string SHOW_RED_TIMER_POINT = "SHOW_RED_TIMER_POINT";
    //获取红点数量
    public static string SHOW_RED_POINT_FROM_SERVER = "SHOW_RED_POINT_FROM_SERVER";
    public static string JING_JIE_DUAN_CHANGE = "JING_JIE_DUAN_CHANGE";//境界段改变

    public static string PAY_UPDATE_DATA = "PAY_UPDATE_DATA";  // 充值界面更新数据
    public static string PAY_FIRST_CHARGE_DATA = "PAY_FIRST_CHARGE_DATA";
    public static string MAIN_MENU_OPEN_UPDATE = "MAIN_MENU_OPEN_UPDATE";

    public static string HIDE_FIRSTPAY_ICON = "HIDE_FIRSTPAY_ICON";
    public static string MODIFY_FIRSTPAY_ICON = "MODIFY_FIRSTPAY_ICON";//充值图片
    public static string MODIFY_FIRSTPAY_DATA = "MODIFY_FIRSTPAY_DATA";
    public static string PAYMENT_FETCH_TOC = "PAYMENT_FETCH_TOC";
    public static string FIRSTPAY_RED = "FIRSTPAY_RED";

    public static string VIP_UPDATE_DATA = "VIP_UPDATE_DATA"; //VIP数据的更新
    public static string VIP_UPDATE_BUYITEM = "VIP_UPDATE_BUYITEM"; //VIP商品
    public static string GOLDPET_CLOSE_PANEL = "GOLDPET_CLOSE_PANEL"; // 关闭符文宝遁天面板

    //显示
    public static string SHOW_MAIN_ICON = "SHOW_MAIN_ICON";
    public static string HIDE_MAIN_ICON = "HIDE_MAIN_ICON";

    public static string VIP_CHOISE_ITEM = "VIP_CHOISE_ITEM";
    public static string VIP_BACK = "VIP_BACK"; //  打开模式
    public static string VIP_SEVEV_END = "VIP_SEVEV_END";
    /// <summary>
    /// AUTO_FIGHT_START and AUTO_FIGHT_END are separate keys from AUTO_FIGHT_CHANGE further down. A
    /// listener on the change key is not reached when start or end is raised.
    /// </summary>
    public static string AUTO_FIGHT_START = "AUTO_FIGHT_START"; // 开始托管
    public static string AUTO_FIGHT_END = "AUTO_FIGHT_END";    // 结束托管

    //倒计时
    public static string RANK_MIRROR_COOL_TIME = "RANK_MIRROR_COOL_TIME";//演武镜像挑战倒计时
    public static string STOP_RANK_MIRROR_FIGHT_COOL_TIME = "STOP_RANK_MIRROR_FIGHT_COOL_TIME";

    public static string GET_RANKING_INFO = "GET_RANKING_INFO";

    public static string CLOSE_MAIL_FRIEND_CHOOSE = "CLOSE_MAIL_FRIEND_CHOOSE";
    public static string UPDATE_MAIL_RECEIVER_INFO = "UPDATE_MAIL_RECEIVER_INFO";
    public static string CLOSE_WORLD_MAP = "CLOSE_WORLD_MAP";

    // 七日活动
    public static string SEVEN_ACT_FETCH = "SEVEN_ACT_FETCH";
    /// <summary>
    /// This value spells UPDATA, and SEVEN_DAY_ONPEN below spells ONPEN. Literal matches must use
    /// these spellings.
    /// </summary>
    public static string SEVEN_ACT_UPDATA = "SEVEN_ACT_UPDATA";
    public static string SEVEN_ACT_HIDE = "SEVEN_ACT_HIDE";
    public static string SEVEN_ACT_LIMIT = "SEVEN_ACT_LIMIT";

    //运营活动
    public static string SEVEN_DAY_NOTICE = "SEVEN_DAY_NOTICE";
    public static string SEVEN_DAY_ONPEN = "SEVEN_DAY_ONPEN";
    //充值寻宝
    public static string TREASURE_VALUE = "TREASURE_VALUE";
    /// <summary>
    /// TREASURE_UPDATE_DATA spells UPDATE, while TREASURE_UPDATA_LOG below spells UPDATA. The two
    /// do not share a TREASURE_UPDATE_ prefix.
    /// </summary>
    public static string TREASURE_UPDATE_DATA = "TREASURE_UPDATE_DATA";
    public static string TREASURE_CALL_INFO = "TREASURE_CALL_INFO";
    public static string TREASURE_UPDATA_LOG = "TREASURE_UPDATA_LOG";
    public static string LUCKY_UPDATE = "LUCKY_UPDATE";
    public static string LUCKY_DO = "LUCKY_DO";

    public static string MAMMON_INFO = "MAMMON_INFO";
    public static string MAMMON_SETTING = "MAMMON_SETTING";
    public static string MAMMON_DO = "MAMMON_DO";


    //购买时间面板
    public static string BUY_TIME_PANLE_INFO = "BUY_TIME_PANLE_INFO";
    /// <summary>
    /// Both buy-time keys spell PANLE in name and value.
    /// </summary>
    public static string BUY_TIME_PANLE_BUY = "BUY_TIME_PANLE_BUY";

    //剧情结束
    public static string END_STORY_DIALOG = "END_STORY_DIALOG";


    //--------------------------------------常用的其他模块
    public static string UI_CHANGE = "UI_CHANGE";
    //------------------------------------------------副本相关
    //循环副本
    public static string GUARD_PROGRESS = "GUARD_PROGRESS";
    public static string GUARD_FINISH = "GUARD_FINISH";
    public static string GUARD_ADDCHANCE = "GUARD_ADDCHANCE";
    public static string GUARD_COPYINFOR = "GUARD_COPYINFOR";
    public static string GUARD_GIVEUP = "GUARD_GIVEUP";
    public static string GUARD_COPYWAVE = "GUARD_COPYWAVE";
    public static string GUARD_MONSTERID = "GUARD_MONSTERID";
    public static string GUARD_SWEEP = "GUARD_SWEEP";
    public static string GUARD_REDPOINT = "GUARD_REDPOINT";

    //----------------------------------------------称号系统
    public static string TITLE_INFO = "TITLE_INFO";
    public static string TITLE_DELETE = "TITLE_DELETE";
    public static string TITLE_LOAD = "TITLE_LOAD";
    public static string TITLE_NEW = "TITLE_NEW";
    public static string TITLE_UNLOAD = "TITLE_UNLOAD";
    public static string TITLE_REMAIN = "TITLE_REMAIN";
    /// <summary>
    /// TITILE_REDPOINT starts with TITILE, so a search for the TITLE_ prefix misses it.
    /// TITLE_CANCLE_REDPOINT keeps the CANCLE spelling.
    /// </summary>
    public static string TITILE_REDPOINT = "TITILE_REDPOINT";
    public static string TITLE_CANCLE_REDPOINT = "TITLE_CANCLE_REDPOINT";
    public static string SCENCE_TITLE_NAME = "SCENCE_TITLE_NAME";
    public static string TITLE_REPLACE_TITLE_CLICK = "TITLE_REPLACE_TITLE_CLICK";

    // 外观
    public static string FACADE_INFO_DATA = "FACADE_INFO_DATA"; // 外观所有数据
    public static string FACADE_WING_UPDATE = "FACADE_WING_UPDATE"; // 翅膀更新数据
    public static string FACADE_WING_SEE = "FACADE_WING_SEE"; // 翅膀预览
    public static string FACADE_INTENSIFY_SETLECT = "FACADE_INTENSIFY_SETLECT";
    public static string FACADE_WING_POWER = "FACADE_WING_POWER";

    //好友界面
    public static string OTHERPANEL_DELE_FRIEND = "OTHEREPANEL_DELE_FRIEND";
    /// <summary>
    /// Both friend keys on the other-player panel hold OTHEREPANEL in their values, while their
    /// field names spell OTHERPANEL. Literals must use the value's spelling.
    /// </summary>
    public static string OTHERPANEL_ADD_FRIEND = "OTHEREPANEL_ADD_FRIEND";

    //技能连击
    public static string SKILL_DOUBLE_OPEN = "SKILL_DOUBLE_OPEN"; //打开连击界面；
    /// <summary>
    /// The SKILL_DOUBLE_HIT_* keys share one prefix inside the SKILL_DOUBLE_ group.
    /// SHOW_COMBO_NUMBER near the top is a separate key outside it.
    /// </summary>
    public static string SKILL_DOUBLE_HIT_ADD = "SKILL_DOUBLE_HIT_ADD"; //每次连击次数增加；
    public static string SKILL_DOUBLE_HIT_NEW_BRID = "SKILL_DOUBLE_HIT_NEW_BRID"; //新增连击技能；
    public static string SKILL_DOUBLE_HIT_BAD = "SKILL_DOUBLE_HIT_BAD"; //miss连击；
    public static string SKILL_DOUBLE_HIT_COMPLETE = "SKILL_DOUBLE_HIT_COMPLETE"; //完成连击；
    public static string SKILL_DOUBLE_HIT_CLEAR = "SKILL_DOUBLE_HIT_CLEAR"; //清理连击面板；
    public static string SKILL_DOUBLE_PUBLIC_ATK = "SKILL_DOUBLE_PUBLIC_ATK"; //触发公共CD；
    public static string SKILL_DOUBLE_PAUSE = "SKILL_DOUBLE_PAUSE"; //暂停;
    public static string SKILL_DOUBLE_NUM_CHANGE = "SKILL_DOUBLE_NUM_CHANGE"; //连击技能次数更新
    public static string SKILL_DOUBLE_CD_END = "SKILL_DOUBLE_CD_END";//其他技能结束的隐藏显示
    //队伍演武
    public static string TEAMMIRROR_INFO = "TEAMMIRROR_INFO";
    public static string TEAMMIRROR_MATE = "TEAMMIRROR_MATE";
    public static string TEAMMIRROR_ROLE_DEAD = "TEAMMIRROR_ROLE_DEAD";

    //人物生平
    public static string BIOGRAPHY_UPDATE_ATTR = "BIOGRAPHY_UPDATE_ATTR"; // 属性更新
    public static string COMPOSITE_UPDATE = "COMPOSITE_UPDATE";
    public static string TIMER_ONE_HOUR = "TIMER_ONE_HOUR";//整点事件
    public static string TIMER_HALF_HOUR = "TIMER_HALF_HOUR";//半点时间
    public static string GEMSALES_CLOSE = "GEMSALES_CLOSE";//宝石售卖面板关闭

    //演武场排行
    public static string RANK_MATCH_PK = "RANK_MATCH_PK"; //神匹敌PK
    public static string RANK_MATCH_UPDATE_DATA = "RANK_MATCH_UPDATE_DATA"; //更新神匹敌数据
    public static string RANK_MATCH_LOG = "RANK_MATCH_LOG";//挑战日志

    //排名
    public static string RANKING_GET_RANK = "RANKING_GET_RANK";

    //许愿积分
    public static string LOTTERYDRAW_GETSCORE = "LOTTERYDRAW_GETSCORE";
    public static string LOTTERYDRAW_UPDATE = "LOTTERYDRAW_UPDATE";

    //活动
    public static string ACTIVITY_LOGIN = "ACTIVITY_LOGIN";
    /// <summary>
    /// "ACTIVITY_CHANGE" is a prefix of "ACTIVITY_CHANGE_TAB" further down. "ACTIVITY_LOGIN" is a
    /// prefix of ACTIVITY_LOGIN_SORT, ACTIVITY_LOGIN_GET and ACTIVITY_LOGINGIFT_RED, so only
    /// equality tells these apart.
    /// </summary>
    public static string ACTIVITY_CHANGE = "ACTIVITY_CHANGE"; //切换标签按钮；
    public static string ACTIVITY_LOGIN_SORT = "ACTIVITY_LOGIN_SORT";
    public static string ACTIVITY_LOGIN_GET = "ACTIVITY_LOGIN_GET"; //领取登陆奖励回复；
    public static string ACTIVITY_WASH_GET = "ACTIVITY_WASH_GET";
    public static string ACTIVITY_WASH_FRESH = "ACTIVITY_WASH_FRESH";//领取免费洗练次数后的刷新事件
    public static string ACTIVITY_LOGINGIFT_RED = "ACTIVITY_LOGINGIFT_RED";
    public static string ACTIVITY_WASHACTIVITY_RED = "ACTIVITY_WASHACTIVITY_RED";

    //缘分相关
    public static string WASH_UPDATE = "WASH_UPDATE";//缘分界面洗练更新
    public static string WASH_GIFT = "WASH_GIFT";//缘分界面赠送体力提示
    public static string WASH_MENU = "WASH_MENU";//打开界面检测红点

    //宠物商店
    public static string PET_SHOP_UPDATE = "PET_SHOP_UPDATE";//宠物商店刷新

    //副本菜单
    public static string FUBEN_MENU_UPDATE = "FUBEN_MENU_UPDATE";//副本菜单

    //等级礼包
    public static string LEVELGIFT_OPEN = "LEVELGIFT_OPEN"; // 开启礼包
    public static string LEVELGIFT_CLOSE = "LEVELGIFT_CLOSE"; //关闭礼包
    public static string LEVELGIFT_TIMEOUT = "LEVELGIFT_TIMEOUT"; //过期
    public static string LEVELGIFT_GAIN = "LEVELGIFT_GAIN"; // 获取奖励
    public static string LEVELGIFT_FETCH = "LEVELGIFT_FETCH";
    public static string LEVELGIFT_OVER = "LEVELGIFT_OVER"; // 礼包完成

    //新手礼包
    public static string UPDATE_NEW_GIFT_DATA = "UPDATE_NEW_GIFT_DATA"; // 礼包界面数据更新

    //世界boss
    public static string WORLD_BOSS_RANK_HURT = "WORLD_BOSS_RANK_HURT"; // 伤害排行榜信息；

    //Web
    public static string WEB_DOWN_COMPLETE = "WEB_DOWN_COMPLETE";

    //buff管理
    public static string BUFF_START = "BUFF_START"; //开始BUFF
    public static string BUFF_END = "BUFF_END"; //结束BUFF
    /// <summary>
    /// This key sits among the buff keys but shares no text with them.
    /// </summary>
    public static string LOG_LOADING_UNFINISH = "LOG_LOADING_UNFINISH"; //是否发送Loading

    /// <summary>
    /// BUFF_CHANGE and MONSTER_BUFF_CHANGE are separate strings. Neither is a prefix of the other.
    /// </summary>
    public static string BUFF_CHANGE = "BUFF_CHANGE";//buff变化
    public static string MONSTER_BUFF_CHANGE = "MONSTER_BUFF_CHANGE";//怪物buff变化
    public static string CALL_SCORE_INFO = "CALL_SCORE_INFO"; //更新许愿积分；

    //师门
    public static string JOB_ACTIVE = "JOB_ACTIVE"; //升级，首杀，升阶，升星，升重；
    public static string JOB_INFO = "JOB_INFO"; //存储前往资源；

    //合服新数据
    public static string MERGE_CHANGE = "MERGE_CHANGE";

    //宠物生平
    public static string PET_BIOGRAPHY_BUYPANEL_CLOSE = "PET_BIOGRAPHY_BUYPANEL_CLOSE";

    //成就
    public static string TITLE_BUY = "TITLE_BUY"; //获得新称号；

    //悬赏
    public static string OFFER_REWARD_UPDATE = "OFFER_REWARD_UPDATE";

    //爆福利roll点
    public static string ROLL_RANK = "ROLL_RANK";
    public static string ROLL_PLAY = "ROLL_PLAY";

    //签到
    public static string SIGN_OPEN_REWARD = "SIGN_OPEN_REWARD";
    public static string SIGN_REWARD_UPDATE = "SIGN_REWARD_UPDATE";
    //狂欢
    public static string REWARD_UPDATE_KUANGHUAN = "REWARD_UPDATE_KUANGHUAN";

    //全民砸瓜
    public static string HIT_COPY_INFO = "HIT_COPY_INFO";
    public static string HIT_COPY_RANK_INFO = "HIT_COPY_RANK_INFO";

    //boss狂欢
    public static string FANATIC = "FANATIC";

    //活动福利红点
    public static string  REDGIFT_UPDATE = "REDGIFT_UPDATE";
    //升阶
    public static string  UPDATE_UPGRADE = "UPDATE_UPGRADE";
    public static string SHOW_SKILL = "SHOW_SKILL";
    /// <summary>
    /// The field name reads UPRARND, but the value is "SKILL_UPRAND". The value is what must match.
    /// </summary>
    public static string SKILL_UPRARND = "SKILL_UPRAND";

    //日常
    public static string FB_DAILY_REWARD_UPDATE = "FB_DAILY_REWARD_UPDATE";
    public static string MISSON_DAILY_REWARD_UPDATE = "MISSON_DAILY_REWARD_UPDATE";

    //宠物出征
    public static string PET_NEW_OUT = "PET_NEW_OUT";
    public static string PET_NEW_BACK = "PET_NEW_BACK";
    public static string PET_NEW_UPDATE_DATA = "PET_NEW_UPDATE_DATA";
    public static string PET_NEW_UPDATE_PANEL = "PET_NEW_UPDATE_PANEL";
    public static string PET_NEW_UPDATE_TEAM_REWARD = "PET_NEW_UPDATE_TEAM_REWARD"; // 更新组队鼓舞奖励
    public static string PET_NEW_ACTIVE = "PET_NEW_ACTIVE"; // 更新宠物激活
    public static string PET_NEW_ONE_DATA ="PET_NEW_ONE_DATA";//更新单个宠物数据

    //宠物经验增加
    public static string PET_NEW_EXP = "PET_NEW_EXP";

    //宠物升级技能
    public static string PET_NEW_SKILL_UP = "PET_NEW_SKILL_UP";

    //狂欢降临（在线寻宝）
    public static string PET_NEW_OPEN_COUNT = "PET_NEW_OPEN_COUNT";
    //狂欢降临（在线寻宝）
    public static string PET_NEW_ALL_PANEL_SHOW = "PET_NEW_ALL_PANEL_SHOW";
    //激活缘分
    public static string PET_NEW_BOND_ACTIVATE = "PET_NEW_BOND_ACTIVATE"; 

    //魔族商人
    public static string MAGICAL_SHOP_BUY = "MAGICAL_SHOP_BUY"; // 购买商品

    //技能增益
    public static string TYPE_SKILL_QUAN = "TYPE_SKILL_QUAN"; // 技能红包
    public static string TYPE_HUAN_YU = "TYPE_HUAN_YU"; // 翅膀幻羽激活

    //探宝返利
    public static string DAILY_PAY_UPDATE = "DAILY_PAY_UPDATE"; // 每日充值数据更新

    //老巢事件
    public static string NEST_INFO = "NEST_INFO";
    /// <summary>
    /// The field is NEST_CONDITION, but the value is "NEST_CONITION". A literal must use the
    /// value's spelling.
    /// </summary>
    public static string NEST_CONDITION = "NEST_CONITION";
    public static string NEST_FINSH = "NEST_FINSH";
    public static string NEST_SWEEP = "NEST_SWEEP";
    public static string NEST_SWEEP_RANK = "NEST_SWEEP_RANK";
    /// <summary>
    /// "NEST_SWEEP" above is a prefix of NEST_SWEEP_RANK, NEST_SWEEP_COMPLETE and NEST_SWEEP_FETCH.
    /// A StartsWith test on it matches all four.
    /// </summary>
    public static string NEST_SWEEP_COMPLETE = "NEST_SWEEP_COMPLETE";
    public static string NEST_SWEEP_FETCH = "NEST_SWEEP_FETCH";

    //每日福利
    public static string ACTIVITY_REDPOINT = "ACTIVITY_REDPOINT";

    //合成成功
    public static string SUPER_MERGE = "SUPER_MERGE";
    /// <summary>
    /// SUPER_MERGE, ITEM_MERGE and MERGE_CHANGE are three unrelated strings despite sharing the
    /// word MERGE.
    /// </summary>
    public static string ITEM_MERGE = "ITEM_MERGE";
    public static string ACTIVITY_CHANGE_TAB = "ACTIVITY_CHANGE_TAB"; // 切换到其他页面

    //体力赠送
    public static string GIVE_TILI_UPDATE = "GIVE_TILI_UPDATE";

    //关闭活动面板
    public static string ACTIVITY_CLOSE_VIEW = "ACTIVITY_CLOSE_VIEW";

    //特权祈愿
    public static string VEIN_MISSION_UPDATE = "VEIN_MISSION_UPDATE";
    public static string VEIN_UPDATE_REWARD_DATA = "VEIN_UPDATE_REWARD_DATA";
    public static string VEIN_UP = "VEIN_UP";
    public static string VEIN_WASH_ONE = "VEIN_WASH_ONE";
    public static string VEIN_WASH_FIVE = "VEIN_WASH_FIVE";
    public static string VEIN_SAVE = "VEIN_SAVE";
    public static string VEIN_RECAST = "VEIN_RECAST";
    public static string VEIN_WASH_SHOW = "VEIN_WASH_SHOW";
    public static string VEIN_UPDATE_FREE_COUNT = "VEIN_UPDATE_FREE_COUNT";

    //弹幕
    public static string BARRAGE_INFO = "BARRAGE_INFO";
    public static string BARRAGE_MESSAGE = "BARRAGE_MESSAGE";
    public static string BARRAGE_SYS = "BARRAGE_SYS";

    //统计上传
    public static string SEND_LOG_TO_SERVER = "SEND_LOG_TO_SERVER";

    //两万年激情碰撞
    public static string UNION_PVP_FIGHT_INFO = "UNION_PVP_FIGHT_INFO";
    /// <summary>
    /// The UNION_PVP_FIGHT_* keys share one prefix, but UNION_FIGHT_SHOW and UNION_FIGHT_TIPS below
    /// do not share it.
    /// </summary>
    public static string UNION_PVP_FIGHT_HIDE_TITLE = "UNION_PVP_FIGHT_HIDE_TITLE";
    public static string UNION_PVP_FIGHT_ITEM_NUM = "UNION_PVP_FIGHT_ITEM_NUM";
    public static string UNION_PVP_FIGHT_BUFF_BUY = "UNION_PVP_FIGHT_BUFF_BUY";
    public static string UNION_PVP_FIGHT_PANEL_SCORE = "UNION_PVP_FIGHT_PANEL_SCORE";
    public static string UNION_PVP_FIGHT_PANEL_FINAL = "UNION_PVP_FIGHT_PANEL_FINAL";
    public static string UNION_PVP_FIGHT_REWARD_GET = "UNION_PVP_FIGHT_REWARD_GET";
    public static string UNION_PVP_FIGHT_RANKING = "UNION_PVP_FIGHT_RANKING";
    public static string UNION_FIGHT_SHOW = "UNION_FIGHT_SHOW";
    public static string UNION_FIGHT_TIPS = "UNION_FIGHT_TIPS";

    //离线修行
    public static string GET_BACK_UPDATE = "GET_BACK_UPDATE";   
    //炫彩
    public static string SKILL_AOYI_UPDATE = "SKILL_AOYI_UPDATE";
    public static string SKILL_AOYI_FB_UPDATE = "SKILL_AOYI_FB_UPDATE";
    public static string UPDATE_AOYI_ACT_DATA = "UPDATE_AOYI_ACT_DATA";

    public static string EVERY_MOON_REWARD = "EVERY_MOON_REWARD";
    public static string EVERY_MOON_OPEN = "EVERY_MOON_OPEN";
    public static string EVERY_MOON_REFRESH = "EVERY_MOON_REFRESH";

    /// <summary>
    /// SKILL_AOYI_FB_COUNT_UPDATE and SKILL_AOYI_FB_UPDATE above share the SKILL_AOYI_FB_ start.
    /// Neither is a prefix of the other, so they stay distinct.
    /// </summary>
    public static string SKILL_AOYI_FB_COUNT_UPDATE = "SKILL_AOYI_FB_COUNT_UPDATE";
    //buff名称和怪物名称头顶大字展示
    public static string BUFF_NAME_TITTLE_SHOW = "BUFF_NAME_TITTLE_SHOW";
    /// <summary>
    /// Both BUFF_*_TITTLE_SHOW keys spell TITTLE in name and value.
    /// </summary>
    public static string BUFF_MONSTER_TITTLE_SHOW = "BUFF_MONSTER_TITTLE_SHOW";

    //成长基金
    public static string GROW_INFO = "GROW_INFO";
    public static string GROW_TARGET = "GROW_TARGET";
    /// <summary>
    /// Name and value both spell FECT. That is the text a receiver must use.
    /// </summary>
    public static string GROW_FECT = "GROW_FECT";
    //公告
    public static string GROW_NOTICE = "GROW_NOTICE";
    public static string RICH_INFO = "RICH_INFO";
    public static string RICH_REWARD = "RICH_REWARD";
    /// <summary>
    /// The value is "HandleTurn", in mixed case and unlike the RICH_ text of its neighbours.
    /// Matching is by exact text, so "RICH_TURN" would not equal this key.
    /// </summary>
    public static string RICH_TURN = "HandleTurn";


    //公会霸主
    public static string UNION_MINING_INFO = "UNION_MINING_INFO"; //基本数据
    public static string UNION_ROB_LIST = "UNION_ROB_LIST"; //被抢数据
    public static string UNION_MINING_DIG_LOG = "UNION_MINING_DIG_LOG"; //挖矿日志
    public static string UNION_MINING_DIG_WISH_LIST = "UNION_MINING_DIG_WISH_LIST"; //许愿列表
    public static string UNION_MINING_DIG_WISH_DO = "UNION_MINING_DIG_WISH_DO"; //许愿
    public static string UNION_MINING_ROD_COUNT = "UNION_MINING_ROD_COUNT"; //拆除杆次数

    //装备详细界面关闭事件
    public static string EQUIPVIEW_CLOSE = "EQUIPVIEW_CLOSE";
    //战斗力组成
    public static string COMBATCOMPINFO = "COMBATCOMPINFO";
    /// <summary>
    /// COMBACOMPOPEN holds "COMBATCOMPOPEN" and COMBACOMP_TIP holds "COMBATCOMP_TIP", while
    /// COMBACTFETCH holds its own name. Literals must follow the values, not the field names.
    /// </summary>
    public static string COMBACOMPOPEN = "COMBATCOMPOPEN";//打开战斗力
    public static string COMBACOMP_TIP = "COMBATCOMP_TIP";//战斗力tips
    public static string COMBACTFETCH = "COMBACTFETCH"; // 战斗力领取

    //强化大师
    public static string STRONG_TIPS = "STRONG_TIPS";

    //免费VIP
    public static string FREE_VIP_OPEN = "FREE_VIP_OPEN"; // 打开免费VIP界面
    public static string FREE_VIP_INFO = "FREE_VIP_INFO"; // 更新免费VIP面板
    public static string FREE_VIP_FETCH = "FREE_VIP_FETCH"; // 免费VIP领取

    //副本活跃值更新
    public static string FUBEN_ACTIVE_VALUE = "FUBEN_ACTIVE_VALUE";

    //副本按键相关
    public static string CLICK_SPACE = "CLICK_SPACE";
    public static string CLICK_RETURN = "CLICK_RETURN";
    public static string CLICK_ONLY = "CLICK_ONLY";

    //跨服争霸
    public static string CROSS_INFO_UPDATE = "CROSS_INFO_UPDATE";

    //限时大乱斗
    public static string TIME_MATCH_INFO_UPDATE = "TIME_MATCH_INFO_UPDATE";//更新限时大乱斗基本数据
    public static string TIME_MATCH_FETCH_UPDATE = "TIME_MATCH_FETCH_UPDATE";//领取奇遇宝箱
    public static string TIME_MATCH_RANK_UPDATE = "TIME_MATCH_RANK_UPDATE";//排行榜更新但
    /// <summary>
    /// These values spell LOAGING, and the HP key below spells MIRRIOR. A literal must copy those
    /// spellings.
    /// </summary>
    public static string TIME_MATCH_RANK_LOAGING_INIT = "TIME_MATCH_RANK_LOAGING_INIT";//加载镜像角色
    public static string TIME_MATCH_RANK_LOAGING_ENTER = "TIME_MATCH_RANK_LOAGING_ENTER";//镜像角色加载完毕进入
    public static string TIME_MATCH_RANK_MIRRIOR_HP = "TIME_MATCH_RANK_MIRRIOR_HP"; //更新镜像角色HP
    /// <summary>
    /// The value ends its WEEk part in a lower-case k. Ordinary string equality is case-sensitive,
    /// so "TIME_MATCH_WEEK_REWARD_GET" would not match it.
    /// </summary>
    public static string TIME_MATCH_WEEk_REWARD_GET = "TIME_MATCH_WEEk_REWARD_GET"; //周奖励领取
    public static string TIME_MATCH_FINISH_BOX = "TIME_MATCH_FINISH_BOX"; //领取宝箱
    public static string TIME_MATCH_BUY_BOX = "TIME_MATCH_BUY_BOX"; //购买宝箱
    public static string TIME_MATCH_OUT_PUT_UPDATE = "TIME_MATCH_OUT_PUT_UPDATE"; //领取产出奖励

    //月底限购
    public static string DISCOUNT_SELL_REWARD = "DISCOUNT_SELL_REWARD";

    //两万年激情碰撞
    public static string PAY_ADD_REWARD = "PAY_ADD_REWARD";
    public static string PAY_ADD_UPDATE = "PAY_ADD_UPDATE";

    //PVP广播相关
    public static string PVP_SYNC_TRANS = "PVP_SYNC_TRANS";
    /// <summary>
    /// AUTO_FIGHT_CHANGE is separate from AUTO_FIGHT_START and AUTO_FIGHT_END above. Raising either
    /// of those does not reach listeners of this key.
    /// </summary>
    public static string AUTO_FIGHT_CHANGE = "AUTO_FIGHT_CHANGE";//战斗托管状态改变
    public static string PVP_ALL_READY = "PVP_ALL_READY";
    public static string PVP_STATE_CHANGE = "PVP_STATE_CHANGE";
    public static string SKILL_KEY_NOT_ANSWER = "SKILL_KEY_NOT_ANSWER";//使用技能位置占用

    //强化大师
    public static string STRONG_MASTER_UPDATE = "STRONG_MASTER_UPDATE";

    //唤醒系统
    public static string AWAKE_INFO_UPDATE = "AWAKE_INFO_UPDATE";
    public static string AWAKE_RED_POINT = "AWAKE_RED_POINT";
    public static string AWAKE_TARGET_UPDATE = "AWAKE_TARGET_UPDATE";
    public static string AWAKE_TARGET_DEL = "AWAKE_TARGET_DEL";

    //超值礼包
    public static string DAY_DISCOUNT_UPDATE = "DAY_DISCOUNT_UPDATE";
    public static string DAY_DISCOUNT_BUY_UPDATE = "DAY_DISCOUNT_BUY_UPDATE";

    //充值积分雨
    public static string PAY_SCORE_UPDATE = "PAY_SCORE_UPDATE";
    /// <summary>
    /// PAY_SCORE_UPDATE is not a prefix of its siblings, so each of the four pay-score keys must be
    /// registered on its own.
    /// </summary>
    public static string PAY_SCORE_ALL_UPDATE = "PAY_SCORE_ALL_UPDATE";
    public static string PAY_SCORE_SCORE_UPDATE = "PAY_SCORE_SCORE_UPDATE";
    public static string PAY_SCORE_TIME_UPDATE = "PAY_SCORE_TIME_UPDATE";

    //每日特惠红点
    public static string DAY_PREFERENCE_RED_POINT = "DAY_PREFERENCE_RED_POINT";

    //挖矿许愿奖励
    public static string DIG_WISH_REWARD = "DIG_WISH_REWARD";
}
