/*
 * Relays Unity EventSystem pointer, selection, drag and scroll callbacks on one GameObject to
 * public delegate fields that callers assign. Get attaches or reuses the component, and each
 * override invokes its delegate only when it is non-null. Pointer and selection handlers pass the
 * GameObject, while drag and scroll handlers pass only the event data. Click delivery can be
 * throttled through a ButtonEvent component.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class
EventTriggerListener : EventTrigger
{

	public delegate void VoidDelegate (GameObject go);
	public delegate void VoidPointerEventData(PointerEventData eventData);
    public delegate void VoidVectorDelegate(GameObject go, PointerEventData eventData);

    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidVectorDelegate onVectorDown;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onUp;
    public VoidDelegate onSelect;
    public VoidDelegate onUpdateSelect;
    public VoidPointerEventData onEndDrag;
	public VoidPointerEventData onDrag;
	public VoidPointerEventData onBeginDrag;
	public VoidPointerEventData onScroll;
	public VoidPointerEventData onInitializePotentialDrag;
    public string auidioUrl;
    //点击事件间隔时间
    public float isDelayClickTime = 0;
    
	/// <summary>
	/// Repeated calls reuse one component per GameObject but overwrite its audio path and click
	/// delay each time, while already assigned delegates are kept.
	/// </summary>
	static public EventTriggerListener Get (GameObject go, string nowAuidioUrl = "sys/gongnenganniu",float isDelayClickTime = 0,bool isDrag = true)
	{
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        listener.auidioUrl = nowAuidioUrl;
        listener.isDelayClickTime = isDelayClickTime;
		return listener;
	}
	public  override void OnPointerClick (PointerEventData eventData)
	{
        if (onClick != null)
        {
                // A delay of 0 fires on every click. A positive delay fires only while
                // ButtonEvent.isClick is true, then clears it and hands the delay to ButtonEvent.
                // A negative delay never fires.
                if (isDelayClickTime == 0)
                {
                    onClick(gameObject);
                }
                else if (isDelayClickTime > 0)
                {
                    // The ButtonEvent component is created on the first throttled click and kept,
                    // so its gate state persists across clicks.
                    ButtonEvent buttonEvent = gameObject.GetComponent<ButtonEvent>();
                    if(buttonEvent == null)
                    {
                        buttonEvent = base.gameObject.AddComponent<ButtonEvent>();
                    }
                    if (buttonEvent.isClick)
                    {
                        onClick(gameObject);
                        buttonEvent.isClick = false;
                        buttonEvent.delayClickTime = isDelayClickTime;
                    }
                }
        }
	}

	public override void OnPointerDown (PointerEventData eventData)
	{
		// When both are set, onDown runs before onVectorDown.
		if (onDown != null)
        {
            onDown(gameObject);
        }
        if (onVectorDown != null)
        {
            onVectorDown(gameObject,eventData);
        }
	}

	public override void OnPointerEnter (PointerEventData eventData)
	{
		if (onEnter != null) onEnter(gameObject);
	}

	public override void OnPointerExit(PointerEventData eventData){
		if (onExit != null) onExit(gameObject);
	}

	public override void OnPointerUp(PointerEventData eventData){
		if (onUp != null) onUp(gameObject);
	}

	public override void OnSelect(BaseEventData eventData){
		if (onSelect != null) onSelect(gameObject);
	}
	public override void OnUpdateSelected(BaseEventData eventData){
		if (onUpdateSelect != null) onUpdateSelect(gameObject);
	}
	
	/// <summary>
	/// Drag and scroll delegates receive only the event data, not the GameObject.
	/// </summary>
	public override void OnEndDrag(PointerEventData eventData){
		if (onEndDrag != null) onEndDrag(eventData);
	}
	public override void OnDrag(PointerEventData eventData){
		if (onDrag != null) onDrag(eventData);
	}
	public override void OnBeginDrag(PointerEventData eventData){
		if (onBeginDrag != null) onBeginDrag(eventData);
	}
	public override void OnScroll(PointerEventData eventData){
		if (onScroll != null) onScroll(eventData);
	}
	public override void OnInitializePotentialDrag(PointerEventData eventData){
		if (onInitializePotentialDrag != null) onInitializePotentialDrag(eventData);
	}
}
