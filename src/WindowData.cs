/*
 * Describes one window request and, on show, builds it: the prefab named after window_name
 * (wnd_wheel_fortune loads "wnd_wheel_fortune") is instantiated under the Anchor object and tagged
 * Window so GetDept counts it. Its WindowBase then receives this entry, the close event and the
 * init vars before show runs.
 */
using UnityEngine;
using System;

public class WindowData
{
	public EGameWindow window_name;
	public object init_vars;
	public WindowBase windowBase;
	public Action<WindowData> m_CloseEvent;
	public bool isModal = false;
	
	public Transform transform;
	public object returnParametrs = null;

    public WindowData() { }

    public WindowData(EGameWindow window_name, object init_vars)
    {
        this.window_name = window_name;
        this.init_vars = init_vars;
    }
	
	public void hide()
	{
		if (windowBase != null)
		{
			windowBase.hide();
		}
	}

	public void init(object _init_vars)
	{
		windowBase.Init(_init_vars);
	}

	public void show()
	{
		try
		{
			GameObject windowPrefab = ResourcesManager.instance.LoadPrefab(window_name.ToString());
			
			GameObject go = UnityEngine.Object.Instantiate(windowPrefab.gameObject) as GameObject;
			go.tag = "Window";
			go.transform.parent = GameObject.Find("Anchor").transform;
			
			go.transform.localPosition = new Vector3(0.0f, 0.0f, WindowManager.GetDept());
			go.transform.localScale = Vector3.one;
			
			windowBase = go.GetComponentInChildren(typeof(WindowBase)) as WindowBase;
			
			if (windowBase != null)
			{
				windowBase.OnWindowCloseAction = m_CloseEvent;
				windowBase.windowData = this;
				windowBase.Init(init_vars);
				windowBase.show();
			}
			
			// transform is set last, so it stays null if any earlier step throws, and the catch
			// swallows that exception.
			transform = go.transform;
		}
		catch (Exception)
		{
		}
	}
}
