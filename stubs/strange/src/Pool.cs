// Replacement of the IoC framework's object pool, for running the game's scripts outside the engine.
using System;
using System.Collections.Generic;
using strange.extensions.pool.api;

namespace strange.extensions.pool.api
{
	public interface IPool<T>
	{
		T GetInstance();
		void ReturnInstance(T value);
	}
}

namespace strange.extensions.pool.impl
{
	/// Hands back returned instances before making new ones.
	public class Pool<T> : IPool<T>
	{
		readonly Stack<T> free = new Stack<T>();

		public T GetInstance() => free.Count > 0 ? free.Pop() : Activator.CreateInstance<T>();
		public void ReturnInstance(T value) => free.Push(value);
	}
}
