/*
 * Records a skill's cooldown, scaling it by a shared static ratio at construction unless the key
 * is "k"; Dispose zeroes the fields.
 */
using LuaInterface;

public class SkillCDInfo : IDispose, IECMessage {
    public int skillID;
    public float cdTime;
    public string skillKey = string.Empty;
    public static float cdRatio = 1;

    public static float CdTimeRatio {
        get {
            // Ratios below 0.1 are raised to 0.1, so cdRatio 0.05 with cdt 10 gives cdTime 1.
            if (cdRatio < 0.1)
                return 0.1f;

            return cdRatio;
        }
    }

    public SkillCDInfo(int sid, int cdt, string key) {
        this.skillID = sid;
        if (key != "k") {
            this.cdTime = cdt * CdTimeRatio;        // cdt * CdTimeRatio  技能时间系数
        } else {
            this.cdTime = cdt;                      // 普攻的的 cd 时间不要系数
        }
        this.skillKey = key;
    }

    public void Dispose() {
        this.skillID = 0;
        this.cdTime = 0;
        this.skillKey = null;
    }
}
