/*
 * Forwards Unity's begin-drag, drag and end-drag events on a GameObject to delegate fields that
 * callers assign. A field that has not been assigned simply ignores its event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventDragListener : MonoBehaviour,IBeginDragHandler,IEndDragHandler,IDragHandler
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VoidPointerEventData(PointerEventData eventData);
    /// <summary>
    /// These are plain delegate fields, so assigning with = replaces any earlier handler, while +=
    /// adds to it.
    /// </summary>
    public VoidPointerEventData onEndDrag;
    public VoidPointerEventData onDrag;
    public VoidPointerEventData onBeginDrag;
	public string auidioUrl;
    /// <summary>
    /// Reuses an existing component if there is one, so repeated calls share the same delegates,
    /// but each call overwrites auidioUrl, including with the default value.
    /// </summary>
    static public EventDragListener Get(GameObject go,  string nowAuidioUrl = "sys/gongnenganniu")
    {
		EventDragListener listener = go.GetComponent<EventDragListener> ();
		if (listener == null) listener = go.AddComponent<EventDragListener> ();
		listener.auidioUrl = nowAuidioUrl;
		return listener;
    }

    #region IEndDragHandler implementation
    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null) onEndDrag(eventData); ;

    }
    #endregion

    #region IDragHandler implementation
    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null) onDrag(eventData);

    }
    #endregion

    #region IBeginDragHandler implementation
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null) onBeginDrag(eventData);
    }
    #endregion
}
