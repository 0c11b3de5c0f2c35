/*
 * Holds an event key and an ordered list of untyped parameters.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Thread event.线程事件
/// </summary>
public class ThreadEvent 
{
	public string Key;
	public List<object> evParams = new List<object>();
	public ThreadEvent()
	{
	}
}
