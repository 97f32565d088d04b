using System;
using System.Collections.Generic;

/// <summary>
/// Keeps each handler once. Invoke walks a copy, so handlers may bind and unbind while it runs.
/// </summary>
public abstract class ABaseEvent
{
	private readonly List<Delegate> m_Handlers = new List<Delegate>();

	internal void AddHandler(Delegate handler)
	{
		if (!m_Handlers.Contains(handler))
		{
			m_Handlers.Add(handler);
		}
	}

	internal void RemoveHandler(Delegate handler)
	{
		m_Handlers.Remove(handler);
	}

	protected Delegate[] GetHandlers()
	{
		return m_Handlers.ToArray();
	}
}

public class AEvent : ABaseEvent
{
	public void Invoke()
	{
		foreach (Action handler in GetHandlers())
		{
			handler();
		}
	}
}

public class AEvent<T> : ABaseEvent
{
	public void Invoke(T arg)
	{
		foreach (Action<T> handler in GetHandlers())
		{
			handler(arg);
		}
	}
}

public class AEvent<T1, T2> : ABaseEvent
{
	public void Invoke(T1 arg1, T2 arg2)
	{
		foreach (Action<T1, T2> handler in GetHandlers())
		{
			handler(arg1, arg2);
		}
	}
}

/// <summary>
/// Remembers what it bound so that Unbind() can drop all of it at once.
/// </summary>
public class AEventBinder
{
	private readonly List<(ABaseEvent, Delegate)> m_Bindings = new List<(ABaseEvent, Delegate)>();

	public void Bind(AEvent evt, Action handler) { Add(evt, handler); }
	public void Bind<T>(AEvent<T> evt, Action<T> handler) { Add(evt, handler); }
	public void Bind<T1, T2>(AEvent<T1, T2> evt, Action<T1, T2> handler) { Add(evt, handler); }

	public void Unbind(AEvent evt, Action handler) { Remove(evt, handler); }
	public void Unbind<T>(AEvent<T> evt, Action<T> handler) { Remove(evt, handler); }
	public void Unbind<T1, T2>(AEvent<T1, T2> evt, Action<T1, T2> handler) { Remove(evt, handler); }

	public void Unbind()
	{
		foreach ((ABaseEvent evt, Delegate handler) in m_Bindings)
		{
			evt.RemoveHandler(handler);
		}
		m_Bindings.Clear();
	}

	private void Add(ABaseEvent evt, Delegate handler)
	{
		evt.AddHandler(handler);

		if (!m_Bindings.Contains((evt, handler)))
		{
			m_Bindings.Add((evt, handler));
		}
	}

	private void Remove(ABaseEvent evt, Delegate handler)
	{
		evt.RemoveHandler(handler);
		m_Bindings.Remove((evt, handler));
	}
}
