using UnityEngine;

/// <summary>
/// Plain data carrier with no logic; any field left unset reads as the language default, so the
/// flags are false and the numbers 0.
/// </summary>
public class DeductBloodInfo : IECMessage {
    public long targerID;          // 目标id
    public long sourceID;          // 发射者id
    public byte hitType;           // 受击部位类型
    public int damage;             // 伤害的数值
    public int tarx;               // 受击坐标x
    public int tary;               // 受击坐标y
    public int skillID;            // 造成伤害的技能ID
    public byte beAttType;         // 被攻击类型：-1 无类型   1 被击类型   2 弹起类型    3 抛飞类型   4 击晕类型 5 震飞类型
    public int changeType;         // 伤害改变 0: none 1: 挑战场 2: 镜像场景
	public bool isMiss;		   // 是否有Miss提示
	public bool isCrit;	       // 是否是暴击
	public bool isBlock;	   // 是否是格档
	public bool isCombos;	   // 是否是连击
	public bool isTrial;	   // 是否是试炼场
	public bool isSave;		   // 是否有特殊保底

}
