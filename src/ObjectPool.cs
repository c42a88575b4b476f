using System;
using System.Collections.Generic;

/// <summary>
/// Makes count objects up front with the factory; pop hands out a pooled one or makes a new one.
/// </summary>
public class ObjectPool<T>
{
	Stack<T> pool = new Stack<T>();
	Func<T> factory;

	public ObjectPool(int count, Func<T> factory)
	{
		this.factory = factory;
		for (int i = 0; i < count; i++)
			pool.Push(factory());
	}

	public T pop()
	{
		return pool.Count > 0 ? pool.Pop() : factory();
	}

	public void push(T obj)
	{
		pool.Push(obj);
	}
}
