/*
 * Pairs an event name with one untyped parameter object.
 */
using UnityEngine;

/// <summary>
/// Noti 数据
/// </summary>
public class NotiData
{
	public string evName;
	public object evParam;

	public NotiData(string name, object param)
	{
		this.evName 	= name;
		this.evParam 	= param;
	}
}
