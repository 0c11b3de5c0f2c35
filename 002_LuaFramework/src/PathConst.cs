/// <summary>
/// Bundle naming used by PanelManager.GetABName: "mainui/MainUICtrl" lives in the bundle
/// AB_ROOT_URL + "mainui" + EXT_NAME = "uiprefabs/mainui.assetbundle". ASSEST_DIR is the bundle
/// that holds the AssetBundleManifest ("Assets", as PanelManager.LoadManifest reads it).
/// </summary>
public class PathConst
{
    public const string ASSEST_DIR = "Assets";
    public const string AB_ROOT_URL = "uiprefabs/";
    public const string EXT_NAME = ".assetbundle";
}
