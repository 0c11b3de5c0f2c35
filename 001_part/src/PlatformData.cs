// Platform and SDK settings the launcher reads (Game): the fusion SDK version, SDK parameters and the
// desktop account. StartLoader fills them from StreamingAssets/app.json.
using SimpleJson;

public class PlatformData
{
    public static string fusionSDKVer = "0"; // "0" 桌面，没有聚合 SDK
    public static JSONNode sdkParams;        // app.json 的 sdkParams
    public static string accountName = "";   // 桌面（PC）账号

    public static string FusionSDKVer()
    {
        return string.IsNullOrEmpty(fusionSDKVer) ? "0" : fusionSDKVer;
    }

    /// <summary>
    /// An SDK parameter by key; "" when it is not set.
    /// </summary>
    public static string GetSDKParam(string key)
    {
        if (sdkParams == null)
        {
            return "";
        }
        string value = sdkParams[key];
        return value ?? "";
    }
}
