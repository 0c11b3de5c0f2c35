/// <summary>
/// Clip paths for AudioManager.Play. Each is looked up in the attack bundle by exact name, or else
/// as "audio/" + path under Resources. FB, SYSTEM and VOICE are the folder prefixes.
/// </summary>
public class AudioResConst
{
	/// <summary>
	/// 副本音效
	/// </summary>
	public const string FB = "fb/";

	/// <summary>
	/// 掉落道具
	/// </summary>
	public const string DIAO_DAO_JU = "fb/diaoDaoJu";

	/// <summary>
	/// 掉落金币
	/// </summary>
	public const string DIAO_JIN_BI = "fb/diaoJinBi";

	/// <summary>
	/// 掉落装备
	/// </summary>
	public const string DIAO_ZHUANG_BEI = "fb/diaoZhuangBei";

	/// <summary>
	/// 捡道具
	/// </summary>
	public const string JIAN_DAO_JU = "fb/jianDaoJu";

	/// <summary>
	/// 捡金币
	/// </summary>
	public const string JIAN_JIN_BI = "fb/jianJInBi";

	/// <summary>
	/// 死亡
	/// </summary>
	public const string SI_WANG = "fb/siWang";

    /// <summary>
    /// 系统
    /// </summary>
    public const string SYSTEM = "sys/";

	/// <summary>
	/// 开始按钮音效
	/// </summary>
	public const string START_GAME_BUTTON = "sys/anniu1";

	/// <summary>
	/// 角色创建完成时背景音效
	/// </summary>
	public const string CREATE_ROLE_EFFECT = "sys/shuziliudong";

	/// <summary>
	/// 缩小按钮音效
	/// </summary>
	public const string SHRINK_BUTTON = "sys/guanshousuo";

	/// <summary>
	/// 张开锁按钮音效
	/// </summary>
	public const string STRETCH_BUTTON = "sys/kaishousuo";

	/// <summary>
	/// 开启界面提示音
	/// </summary>
	public const string OPEN_ICON = "sys/xitongtubiao";
    
    /// <summary>
    /// 开启界面特殊提示音
    /// </summary>
    public const string OPEN_SPECIAL_ICON = "sys/teshutubiao";

	/// <summary>
	/// 关闭面板按钮音效
	/// </summary>
	public const string CLOSE_PANEL = "sys/guanbianniu";

	/// <summary>
	/// 熔炼特效
	/// </summary>
	public const string RONG_LIAN_EFFECT = "sys/ronglian";

	/// <summary>
	/// 切换标签
	/// </summary>
	public const string CHANGE_TAB = "sys/fenye";

	/// <summary>
	/// 完成任务领取奖励
	/// </summary>
	public const string FINSH_TASK_AWARD = "sys/lingjiang";

	/// <summary>
	/// 功能按钮
	/// </summary>
	public const string FUNCTION_BUTTON = "sys/gongnenganniu";

	/// <summary>
	/// 最后出现聚宝盆的时候
	/// </summary>
	public const string TREASURE_EFFECT = "sys/tansuodao";

	/// <summary>
	/// 探索中
	/// </summary>
	public const string SEARCH_EXPLOER = "sys/tansuozhong";

	/// <summary>
	/// 学习技能的时候
	/// </summary>
	public const string LOAD_SKILL = "sys/zhuangjineng";

	/// <summary>
	/// 穿装备
	/// </summary>
	public const string PUT_ON_EQUIP = "sys/chuanzhuangbei";

	/// <summary>
	/// 脱装备
	/// </summary>
	public const string TAKE_OFF_EQUIP = "sys/tuozhuangbei";

	/// <summary>
	/// 需要击杀的怪物被击杀
	/// </summary>
	public const string SUCCESS_KO = "sys/ko";

    /// <summary>
    /// 登入系统的背景声音
    /// </summary>
    public const string LOGIN_BG = "g1_battleBGM";


	/// <summary>
	/// boss来袭的警报声音
	/// </summary>
	public const string BOSS_WARNING = "sys/bossjingbao";
    
    /// <summary>
    /// 打开世界地图
    /// </summary>
    public const string OPEN_WORLD_MAP = "sys/kaishijieditu";
    
    /// <summary>
    /// 新开地图的时候播放的音效
    /// </summary>
    public const string NEW_MAP = "sys/kaizhucheng";
    
    /// <summary>
    /// 猎豹传送快的时候
    /// </summary>
    public const string LIE_BAO_GET_ITEM_SHORT = "sys/liebao1";
    
    /// <summary>
    /// 猎豹传送慢的时候
    /// </summary>
    public const string LIE_BAO_GET_ITEM_LONG = "sys/liebaoduo";

	/// <summary>
	/// 战力提升
	/// </summary>
	public const string FIGHT_VALUE_UP = "sys/tizhanli";

	/// <summary>
	/// 战力上升的时候
	/// </summary>
	public const string FIGHT_VALUE_UP_VOICE = "sys/zhanlizengjia";

	/// <summary>
	/// 战力下降
	/// </summary>
	public const string FIGHT_VALUE_DOWN = "sys/jiangzhanli";

	/// <summary>
	/// 绿光动画
	/// </summary>
	public const string ZHAO_CAI_MONEY = "sys/zhaocai";

	/// <summary>
	/// While a counted copy of this clip plays, AudioManager.Play(string) refuses every other clip.
	/// It matches only the exact key "Audio:sys/facai", so a different path spelling will not
	/// block.
	/// </summary>
	public const string ZHAO_CAI_FACAI = "sys/facai";

	/// <summary>
	/// 夺宝胜利的时候
	/// </summary>
	public const string DUO_BAO_WIN = "sys/duobaosheng";

	/// <summary>
	/// 夺宝失败的时候
	/// </summary>
	public const string DUO_BAO_FAIL = "sys/duobaobai";

	/// <summary>
	/// 夺宝过程中
	/// </summary>
	public const string DUO_BAO_GUO_CHENG = "sys/duobaoguocheng";
    
    /// <summary>
    /// 技能级数提升
    /// </summary>
    public const string SKILL_DOUBLE_ADD = "sys/skillDoubleAdd";
    
    /// <summary>
    /// 技能级数下降
    /// </summary>
    public const string SKILL_DOUBLE_BAD = "sys/skillDoubleBad";

	/// <summary>
	/// ALTAR_TOUCH
	/// </summary>
	public const string ALTAR_TOUCH = "sys/jitanshiqu";
	/// <summary>
	/// Blocks other sounds in AudioManager.Play(string) while counted, the same as ZHAO_CAI_FACAI
	/// and FIGHT_VALUE_UP_VOICE.
	/// </summary>
	public const string BUILD_JIPIN = "sys/jipinzhuangbei";
	public const string TREASURE_ZHONGJIANG = "sys/zhongjiang";
	public const string TOWERFINISH_WANMEI = "sys/wanmeitongguan";

	/// <summary>
	/// 人物语音文件存放文件夹
	/// </summary>
	public const string VOICE = "voice/";

	/// <summary>
	/// 创建剑士
	/// </summary>
	public const string CREATE_ROLE_JIANSHI = "voice/create_jianshi";

	/// <summary>
	/// 创建拳士
	/// </summary>
	public const string CREATE_ROLE_QUANSHI = "voice/create_quanshi";

	/// <summary>
	/// 创建法师
	/// </summary>
	public const string CREATE_ROLE_FASHI = "voice/create_fashi";

	/// <summary>
	/// 创建完角色可退出游戏
	/// </summary>
	public const string EXIT_GAME = "voice/";

	/// <summary>
	/// 胜利剑士
	/// </summary>
	public const string WIN_JIANSHI = "voice/win_jianshi";

	/// <summary>
	/// 胜利拳士
	/// </summary>
	public const string WIN_QUANSHI = "voice/win_quanshi";

	/// <summary>
	/// 胜利法师
	/// </summary>
	public const string WIN_FASHI = "voice/win_fashi";

	/// <summary>
	/// 失败剑士
	/// </summary>
	public const string LOSE_JIANSHI = "voice/lose_jianshi";

	/// <summary>
	/// 失败拳士
	/// </summary>
	public const string LOSE_QUANSHI = "voice/lose_quanshi";

	/// <summary>
	/// 失败法师
	/// </summary>
	public const string LOSE_FASHI = "voice/lose_fashi";

	/// <summary>
	/// 排名战3倒计时
	/// </summary>
	public const string RANK_MIRROR_THREE = "voice/three";

	/// <summary>
	/// 排名战2倒计时
	/// </summary>
	public const string RANK_MIRROR_TWO = "voice/two";

	/// <summary>
	/// 排名战1倒计时
	/// </summary>
	public const string RANK_MIRROR_ONE = "voice/one";

	/// <summary>
	/// 排名战开始声
	/// </summary>
	public const string RANK_MIRROR_FIGHT = "voice/fight";

	/// <summary>
	/// 新任务声
	/// </summary>
	public const string NEW_MISSION = "voice/new_mission";

}
