/// <summary>
/// Role data keys. EventList builds its stat change event names from the member names of RoleEnum
/// ("ROLE_DATA_CHANGE_" + member), so only the names matter, not the values.
/// </summary>
public class UserData
{
    public enum RoleEnum
    {
        ROLE_HP,
        ROLE_MP,
        ROLE_MAX_HP,
        ROLE_MAX_MP,
        ROLE_EXP,
        ROLE_SILVER,
        ROLE_SILVER_BIND,
        ROLE_GOLD,
        ROLE_GOLD_BIND,
        ROLE_GONGXUN,
        ROLE_FAMILY_CONTRIBUTE,
        ROLE_FAMILYID,
        ROLE_ACTIVE_POINTS,
        ROLE_CUR_PRESTIGE,
        ROLE_PAYED,
        ROLE_CHENGJIUID,
        ROLE_OFFICE_ID,
        ROLE_JIFEN_ATTR,
        ROLE_STRONG,
        ROLE_NQ,
        ROLE_YUELI,
        ROLE_VIT,
        ROLE_PET_POINTS,
        ROLE_STONE_BI,
        ROLE_STRONG_BI,
        ROLE_SUPER_COIN,
        ROLE_ROLE_OWN_STONE,
        ROLE_FAMILY_WARRIOR,
        ROLE_FAMILY_HERO,
        BUILD_NUMBER
    }
}
