// TEMPORARY type skeleton (helper "game commerce" replaces these with real files)
namespace SimpleGame { public class PromoItem : UnityEngine.MonoBehaviour {} }
namespace AssemblyCSharp { public class GUIWheelOfFortuneHandler : UnityEngine.MonoBehaviour {} }
