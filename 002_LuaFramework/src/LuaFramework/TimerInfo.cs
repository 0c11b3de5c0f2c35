/*
 * Holds one timer's state: a target object, a class name, a tick count, and stop and delete flags
 * that start false.
 */
using UnityEngine;
using System;
using LuaInterface;

namespace LuaFramework
{
	/// <summary>
	/// 计时器 数据
	/// </summary>
	public class TimerInfo 
	{
		public long tick;//计时器计时时间
		public bool stop=false;
		public bool delete=false;
		public UnityEngine.Object target;
		public string className="";
		public TimerInfo(string className, UnityEngine.Object target){
			this.className = className;
			this.target = target;
			this.delete = false;
		}

	}
}
