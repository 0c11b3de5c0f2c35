/*
 * Plain data holder for one monster's AI tuning: chances and duration of behavior while time is
 * stopped, the retarget interval, thresholds for switching target, guarding and striking back, and
 * a leave distance range. It has no logic.
 */
using UnityEngine;

public class AiInfo
{
    public int attRectHeight = 20;      //怪物被攻击碰撞框大小

    public int guardPercent;            //时停情况下原地防御概率
    public int staticPercent;            //时停情况下守株待兔的概率
    public int findRolePercent;             //时停情况下主动追击的概率
    public int guardFindPercent;            //时停情况下原地防御并且主动追击的概率
    public int leavePercent;            //这个怪的出现到消失，有没有可能离开

    public int staticTime;           //时停情况下持续的时间
    public int refindTime;             //经过多长时间搜寻一次新目标
    public int changeTarget;            //换目标阈值
    public int guardTime;               //原地防御阈值
    public int strikeBack;           //反击阈值
    public int standStrike;             //原地反击阈值
    public int leaveMinDis;
    public int leaveMaxDis;
}
