// TEMPORARY type skeleton (helper "game core" replaces these with real files)
public enum EGameWindow { wnd_invalid }
public enum EExtraMarkType { mark }
public enum EScreen { invalid, slots }
public enum ERotateDirection { None }
public enum ETimer { bonus }
public enum ETweenType { window_show, window_hide, elemet_win }
public class Player {}
public class PlayerMobile : Player {}
public class PriceManager {}
public class TimerView : UnityEngine.MonoBehaviour {}
public class Banner {}
