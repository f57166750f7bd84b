// TEMPORARY type skeleton (to be replaced by the NGUI stand-in files)
using UnityEngine;
public class UIWidget : MonoBehaviour { public virtual void OnFill(BetterList<Vector3> v, BetterList<Vector2> u, BetterList<Color> c){} }
public class UILabel : UIWidget {}
public class UISprite : UIWidget {}
public class UITexture : UIWidget {}
public class UIAtlas : MonoBehaviour {}
public class UIFont : MonoBehaviour {}
public abstract class UITweener : IgnoreTimeScale { public enum UIType { label, slider } protected abstract void OnUpdate(float f); }
public class IgnoreTimeScale : MonoBehaviour {}
public class UICheckbox : MonoBehaviour {}
public class UIButton : MonoBehaviour {}
public class UIGrid : MonoBehaviour {}
public class UIRoot : MonoBehaviour {}
public class UIDragObject : MonoBehaviour {}
public class UISpriteAnimation : MonoBehaviour {}
public class BetterList<T> {}
