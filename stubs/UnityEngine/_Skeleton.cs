// TEMPORARY type skeleton (to be replaced by the engine stand-in files)
namespace UnityEngine {
public class Object {}
public class Component : Object {}
public class Behaviour : Component {}
public class MonoBehaviour : Behaviour {}
public class GameObject : Object {}
public class Transform : Component {}
public struct Vector3 {}
public struct Vector2 {}
public struct Color {}
public struct Rect {}
public static class Random {}
public class AnimationCurve {}
public class AudioClip : Object {}
public class AudioSource : Behaviour {}
public class BoxCollider : Component {}
public class Light : Behaviour {}
public class Material : Object {}
public class Texture2D : Object {}
public class WWW {}
public class AndroidJavaObject : System.IDisposable { public void Dispose(){} }
public class AndroidJavaClass : AndroidJavaObject {}
public class SerializeField : System.Attribute {}
public class HideInInspector : System.Attribute {}
public class AddComponentMenu : System.Attribute { public AddComponentMenu(string s){} }
}
