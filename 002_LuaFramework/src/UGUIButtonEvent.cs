// 封装unity的click事件
using System;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class UGUIButtonEvent
{ 
	public static void PlayAudio()
	{
	}
    /// <summary>
    /// GameObject OnClick 事件
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="onclickFunc"></param>
    public static void OnClick(GameObject obj, Action onclickFunc)
    {
        Button btn = obj.GetComponent<Button>();
		if (btn == null) btn = obj.AddComponent<Button>();
		btn.onClick.AddListener(delegate() {
			var trigger = obj.GetComponent<EventTriggerListener>() ;
			if (trigger != null && trigger.onClick != null) {
                trigger.onClick(obj);
            } 
			PlayAudio();
			onclickFunc();
		});
    }
    /// <summary>
    /// GameObject OnClick 事件,可以传入一个 object 类型的参数.参数 由调用者决定
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="onclickFunc"></param>
    public static void OnClick(GameObject obj, Action<object> onclickFunc, object data)
    {
        Button btn = obj.GetComponent<Button>();
        if(btn == null) btn = obj.AddComponent<Button>();
		btn.onClick.AddListener (delegate() {
			PlayAudio();
			onclickFunc(data);
		});
    }
    /// <summary>
    /// GameObject OnClick 事件,可以传入一个泛型参数.参数 由调用者决定
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="onclickFunc"></param>
    public static void OnClick<T>(GameObject obj, Action<T> onclickFunc, T data)
    {
        Button btn = obj.GetComponent<Button>();
		if (btn == null) btn = obj.AddComponent<Button>();
		btn.onClick.AddListener (delegate() {
			PlayAudio();
			onclickFunc(data);
		});
    }

    /// <summary>
    /// Clears the listeners added by script, including every one from OnClick; without a Button it
    /// does nothing.
    /// </summary>
    public static void RemoveClickEvents(GameObject obj)
    {
        Button btn = obj.GetComponent<Button>();
        if (btn != null)
        {
            btn.onClick.RemoveAllListeners();
        }
    }
}
