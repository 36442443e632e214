/*
 * Keeps handlers by event key and calls them on dispatch, in the order they were added.
 * Action<CEvent> and plain Action handlers share one list per key. Keys are boxed to object, so an
 * enum value and an int with the same number are different keys.
 */
using System;
using System.Collections.Generic;

public class EventDispatcherBase
{
	private readonly Dictionary<object, List<Delegate>> _listeners = new Dictionary<object, List<Delegate>>();

	public void addEventListener<T>(T eventType, Action<CEvent> handler)
	{
		add(eventType, handler);
	}

	public void addEventListener<T>(T eventType, Action handler)
	{
		add(eventType, handler);
	}

	public void removeEventListener<T>(T eventType, Action<CEvent> handler)
	{
		remove(eventType, handler);
	}

	public void removeEventListener<T>(T eventType, Action handler)
	{
		remove(eventType, handler);
	}

	public void dispatchEvent<T>(T eventType, object data = null)
	{
		List<Delegate> list;
		if (!_listeners.TryGetValue(eventType, out list)) return;
		// One CEvent is shared by every handler of this dispatch.
		CEvent e = new CEvent(data);
		// A copy is walked, so handlers may add or remove listeners mid-dispatch; a handler
		// removed this way still gets this call.
		foreach (Delegate handler in list.ToArray())
		{
			if (handler is Action<CEvent>) ((Action<CEvent>)handler)(e);
			else ((Action)handler)();
		}
	}

	private void add(object eventType, Delegate handler)
	{
		List<Delegate> list;
		if (!_listeners.TryGetValue(eventType, out list)) _listeners[eventType] = list = new List<Delegate>();
		// A handler already on the key is not added twice; delegates compare by target and method.
		if (!list.Contains(handler)) list.Add(handler);
	}

	private void remove(object eventType, Delegate handler)
	{
		List<Delegate> list;
		if (_listeners.TryGetValue(eventType, out list)) list.Remove(handler);
	}
}
