/*
 * Stores ad settings as a ScriptableObject asset: per-provider on/off flags for offerwall, video
 * and banner, a switch per category, the keys each provider needs, and short name strings per
 * provider.
 */
using UnityEngine;

public class BecomeDataSettings : ScriptableObject {
	/// <summary>
	/// Provider flags all start false, so a blank instance enables none.
	/// </summary>
	public bool OfferwallTnkAPI = false;
	public bool OfferwallAdpopcornAPI = false;
	public bool OfferwallAdpopcornLiveOps = false;
	public bool OfferwallNasAPI = false;
	public bool OfferwallTapjoyAPI = false;

	public bool VideoUnityAdsAPI = false;
	public bool VideoVungleAPI = false;

	public bool BannerAdmobAPI = false;
	public bool BannerCaulyAPI = false;

    /// <summary>
    /// Category switches default to true, unlike the provider flags.
    /// </summary>
    public bool OfferwallsAPI = true;
	public string OfferwallTnkKey = "Tnk App ID를 입력하세요.";

	public string OfferwallAdpopcornAppKey = "Igaworks App Key를 입력하세요.";
	public string OfferwallAdpopcornHashKey = "Igaworks Hash Key를 입력하세요.";

	public string OfferwallNasAppKey = "Nas App Key를 입력하세요.";
	public string OfferwallNasItemId = "Nas ItemId를 입력하세요.";

	public string OfferwallTapjoyPlacementName = "offerwall_unit";

    public bool VideoAPI = true;
	public string VideoUnityAdsKey = "App Key를 입력하세요.";
	public string VideoVungleAppID = "App ID를 입력하세요.";

    public bool BannerAPI = true;
	public string BannerAdmobKey = "Banner Key를 입력하세요.";
	public string BannerCaulyKey = "Banner Key를 입력하세요.";

	/// <summary>
	/// Static, so not serialized into the asset; these names are set in code only.
	/// </summary>
	public static string DEFINE_TNK = "Tnk";
	public static string DEFINE_ADPOPCORN = "Adpopcorn";
	public static string DEFINE_NAS = "Nas";
	public static string DEFINE_TAPJOY = "Tapjoy";
	public static string DEFINE_UNITYADS = "UnityAds";
	public static string DEFINE_VUNGLE = "Vungle";
}
