using System.Collections.Generic;

using UnityEngine.Events;

namespace UiEffect {
	/// <summary>
	/// Keeps released objects and hands them out again before making new ones. onGet and onRelease
	/// may be null.
	/// </summary>
	public class UiEffectObjectPool<T> where T : new()
	{
		private readonly Stack<T> pool = new Stack<T>();
		private readonly UnityAction<T> onGet;
		private readonly UnityAction<T> onRelease;

		public UiEffectObjectPool(UnityAction<T> ONGET, UnityAction<T> ONRELEASE)
		{
			onGet = ONGET;
			onRelease = ONRELEASE;
		}

		public T Get()
		{
			T element = (pool.Count > 0) ? pool.Pop() : new T();
			if (onGet != null)
				onGet(element);
			return element;
		}

		public void Release(T element)
		{
			if (onRelease != null)
				onRelease(element);
			pool.Push(element);
		}
	}
}
