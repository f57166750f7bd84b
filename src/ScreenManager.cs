/*
 * Keeps one current screen. load_screen shows the spinner and adds the manager to World on first
 * use. It then destroys the old screen, places the new prefab under Anchor and calls Init. Escape
 * goes to the modal window if there is one, else to the window stack, else to the screen.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
	static ScreenManager instance;
	static ScreenBase current_screen;

	public static void load_screen(EScreen screen)
	{
		World.ShowSpinner();

		if (instance == null)
			instance = World.instance.gameObject.AddComponent<ScreenManager>();

		if (current_screen != null)
			Destroy(current_screen.gameObject);

		GameObject go = Instantiate(ResourcesManager.instance.LoadPrefab(screen.ToString())) as GameObject;
		go.transform.parent = GameObject.Find("Anchor").transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;

		// The ScreenBase may sit on a child rather than on the prefab's root.
		current_screen = go.GetComponentInChildren<ScreenBase>();
		current_screen.Init(null);
	}

	public static ScreenBase get_current_screen()
	{
		return current_screen;
	}

	public static void ScreenIsLoaded(EScreen screen)
	{
		// Hides the spinner that load_screen showed.
		World.HideSpinner();
	}

	public static UIRoot get_root()
	{
		// The root is found by climbing up from Anchor.
		return GameObject.Find("Anchor").GetComponentInParent<UIRoot>();
	}

	void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
			return;

		if (WindowManager.modal_window != null && WindowManager.modal_window.windowBase != null)
			WindowManager.modal_window.windowBase.OnBack();
		else if (WindowManager.current_window != null)
			WindowManager.press_back();
		else if (current_screen != null)
			current_screen.OnBack();
	}
}
