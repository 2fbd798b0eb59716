// Stand-in for the Android plugin's event dispatcher and singletons (CEvent, EventDispatcher,
// Singleton<T>): listeners take the delegates that src/BoardStateAndEventHandlers.cs declares. A
// singleton starts anew with each scene the engine stand-in loads, as the plugin does with each
// start of the app.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public object data;
}

public class EventDispatcher
{
	private readonly Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

	public void addEventListener(string eventName, EventHandlerFunction handler)
	{
		add(eventName, handler);
	}

	public void addEventListener(string eventName, DataEventHandlerFunction handler)
	{
		add(eventName, handler);
	}

	public void removeEventListener(string eventName, DataEventHandlerFunction handler)
	{
		if (_listeners.TryGetValue(eventName, out List<Delegate> handlers))
		{
			handlers.Remove(handler);
		}
	}

	protected void dispatch(string eventName, object data = null)
	{
		if (!_listeners.TryGetValue(eventName, out List<Delegate> handlers))
		{
			return;
		}
		foreach (Delegate handler in handlers.ToArray())
		{
			if (handler is EventHandlerFunction simple)
			{
				simple();
			}
			else
			{
				((DataEventHandlerFunction)handler)(new CEvent { data = data });
			}
		}
	}

	private void add(string eventName, Delegate handler)
	{
		if (!_listeners.ContainsKey(eventName))
		{
			_listeners[eventName] = new List<Delegate>();
		}
		_listeners[eventName].Add(handler);
	}
}

public class Singleton<T> : EventDispatcher where T : Singleton<T>, new()
{
	private static T _instance;
	private static int _scene;

	public static T instance
	{
		get
		{
			if (_instance == null || _scene != PlayerLoop.scene)
			{
				_instance = new T();
				_scene = PlayerLoop.scene;
			}
			return _instance;
		}
	}
}
