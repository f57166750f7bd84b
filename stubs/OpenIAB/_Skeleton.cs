// TEMPORARY type skeleton
namespace OpenIAB { public class OpenIAB_Placeholder {} }
namespace OnePF { public class JSON {} }
public class OpenIABEventManager : UnityEngine.MonoBehaviour {}
namespace GoogleMobileAds.Api { public class BannerView {} public class InterstitialAd {} }
namespace ChartboostSDK { public class Chartboost : UnityEngine.MonoBehaviour {} public class CBLocation {} }
public class AppLovin {}
public class Vungle {}
public class AdFinishedEventArgs {}
