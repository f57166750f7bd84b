/*
 * Keeps a static queue of WindowData entries and shows them one at a time. The head of the
 * priority-sorted list becomes current_window, and OnWindowClose removes it and shows the next.
 * When the queue empties, a one-shot callback set through show_windows_list runs. Modal windows
 * bypass the queue and are pushed deeper with GetDept.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WindowManager
{
	internal static WindowData current_window = null;
	static List<WindowData> windowsList = new List<WindowData>();
	static Action OnCloseWindowList;

	internal static WindowData modal_window = null;

	public static int WindowsCountInList
	{
		get { return WindowManager.windowsList.Count; }
	}

	public static void show_modal_window(EGameWindow _window_name, object _init_vars = null, Action<WindowData> close_evnt = null)
	{
		modal_window = new WindowData()
		{
			window_name = _window_name,
			init_vars = _init_vars,
			m_CloseEvent = close_evnt,
			isModal = true
		};

		modal_window.show();
		
		// show has already tagged and placed the new window, so GetDept counts it: with one window
		// at -10, the modal sits at -20 and its parent moves to -30. If show threw, transform is
		// null and this line throws.
		Vector3 pos = modal_window.transform.parent.localPosition;
		pos.z = GetDept();
		modal_window.transform.parent.localPosition = pos;
	}

	/// <summary>
	/// Returns 10 below the lowest local z among active objects tagged Window, starting from 0:
	/// windows at -10 and -20 give -30, and no windows give -10.
	/// </summary>
	public static float GetDept()
	{
		float dept = 0.0f;

		GameObject[] wnds = GameObject.FindGameObjectsWithTag("Window");
		foreach (GameObject go in wnds)
		{
			if (go.transform.localPosition.z < dept)
			{
				dept = go.transform.localPosition.z;
			}
		}
		
		return dept - 10.0f;
	}

	/// <summary>
	/// Appends without sorting. If nothing is current, the list is sorted and its head is shown;
	/// otherwise the entry waits in insertion order until a later sort.
	/// </summary>
	public static void show_window(EGameWindow _window_name, object _init_vars = null, Action<WindowData> close_evnt = null)
	{
		windowsList.Add(new WindowData()
		{
			window_name = _window_name,
			init_vars = _init_vars,
			m_CloseEvent = close_evnt
		});
		
		if (current_window == null)
		{
			show_windows_list();
		}
	}

	/// <summary>
	/// Если действия пользователя необходимо перехватить модальным окном,
	/// необходимо ставить в начало очереди окна
	/// </summary>
	/// <param name="window_name">Window_name.</param>
	/// <param name="init_vars">Init_vars.</param>
	public static void add_next_window_to_show_list(EGameWindow window_name, object init_vars = null)
	{
		WindowData wd = new WindowData(window_name, init_vars);
		
		// Index 0 is ahead of any window already showing, which stays in the list; any later sort
		// by priority undoes this position.
		if (windowsList.Count > 0)
		{
			windowsList.Insert(0, wd);
		}
		else
		{
			windowsList.Add(wd);
		}
	}

	public static void add_window_to_show_list(EGameWindow _window_name, object _init_vars = null, Action<WindowData> close_evnt = null)
	{
		WindowData wd = new WindowData()
		{
			window_name = _window_name,
			init_vars = _init_vars,
			m_CloseEvent = close_evnt
		};
	
		windowsList.Add(wd);
		// Sorts but never shows, so call show_windows_list afterwards; List.Sort is unstable, so
		// entries with equal names may swap.
		windowsList.Sort(sort_windows_by_priority);
	}

	static int sort_windows_by_priority(WindowData a, WindowData b)
	{
		// Lower EGameWindow values come first, so the enum's numeric order is the display
		// priority.
		return a.window_name.CompareTo(b.window_name);
	}

	public static void show_windows_list(Action _OnCloseWindowList)
	{
		// Replaces any callback not yet fired; it runs at once if the queue is already empty and
		// nothing is current.
		OnCloseWindowList = _OnCloseWindowList;
		
		show_windows_list();
	}

	public static void show_windows_list()
	{
		windowsList.Sort(sort_windows_by_priority);
		
		if (current_window == null)
		{
			show_next_window();
		}
	}

	public static void clear_window_list()
	{
		windowsList.Clear();
		// The window on screen is not hidden, and a stored OnCloseWindowList callback is kept.
		current_window = null;
	}
	
	static void show_next_window()
	{
		if (windowsList.Count > 0)
		{
			current_window = windowsList[0];
			current_window.show();
		}
		else
		{
			current_window = null;

			if (OnCloseWindowList != null)
			{
				OnCloseWindowList();
				OnCloseWindowList = null;
			}
		}
	}

	/// <summary>
	/// Counts the window in list.
	/// </summary>
	/// <returns>The window in list.</returns>
	public static int count_window_in_list()
	{
		return windowsList.Count;
	}

	public static bool contais_window(EGameWindow window_name)
	{
		foreach (WindowData wnd in windowsList)
		{
			if (wnd.window_name == window_name)
			{
				return true;
			}
		}
		
		return false;
	}
	
	static void on_window_close(WindowData wnd)
	{
		if (wnd != null && !wnd.isModal)
		{
			return;
		}
		
		current_window = null;
		windowsList.Remove(wnd);
		show_next_window();
	}
	
	public static void OnWindowClose(WindowBase window)
	{
		// Modal windows never touch the queue or current_window.
		if (window.windowData != null && window.windowData.isModal)
		{
			return;
		}
		
		if (window.windowData != null && windowsList.Contains(window.windowData))
		{
			windowsList.Remove(window.windowData);
		}
		else
		{
			return;
		}
		
		// Runs only for a window from the queue, so the queue advances past it.
		current_window = null;
		show_next_window();
	}
	
	static WindowData FindWindow(WindowBase window)
	{
		foreach (WindowData wnd in windowsList)
		{
			if (wnd.windowBase == window)
			{
				return wnd;
			}
			
			if (wnd.window_name == window.GetWindowType())
			{
				return wnd;
			}
		}
		
		return null;
	}

	public static void press_back()
	{
		if (current_window != null && current_window.windowBase != null)
		{
			current_window.windowBase.OnBack();
			return;
		}
	}
}
