/*
 * A pooled list cell. Awake caches its LayoutElement, whose preferred size sets the grid spacing,
 * and routes clicks to the owning list with the cell's current index. SetData binds an index and
 * calls the Lua callback with the cell's GameObject so Lua can fill it; Clean unbinds the cell and
 * hides it.
 */
using LuaInterface;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIListItemBase : LuaFramework.LuaBaseView
{
    /// <summary>
    /// -1 means unbound, and it never falls inside a list window.
    /// </summary>
    public int index = -1;
    public bool isSelect = false;
    [HideInInspector]
    public UIListItemData _itemData;
    public bool isInit = false;
    public LayoutElement _layoutElement;
    bool isActive = false;
    public Action<int> onItemBaseClick;

    public LuaFunction SetDataCallBack;
    protected override void Awake()
    {
        base.Awake();
        _layoutElement = GetComponent<LayoutElement>();
        // The click reports whatever index is bound at click time, so recycled cells report their
        // new index.
        UGUIButtonEvent.OnClick(gameObject, OnItemClick);
    }
    public virtual void OnItemClick()
    {
        if (onItemBaseClick != null)
        {
            onItemBaseClick(index);
        }
    }
    public void SetectItem(bool isSelect)
    {
        this.isSelect = isSelect;
    }
    public void SetData(UIListItemData itemData, int index)
    {
        this._itemData = itemData;

        this.index = index;
        if (SetDataCallBack != null)
        {
            SetDataCallBack.Call(gameObject, index);
        }
    }
    public void SetThisPos(int indexX, int indexY)
    {
        // Rows go downward. With a preferred size of 80x60, slot (2,3) sits at (160, -180).
        transform.localPosition = new Vector3(indexX * _layoutElement.preferredWidth, -(indexY * _layoutElement.preferredHeight), 0);

    }
    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);

        this.isActive = isActive;
    }
    public void Clean()
    {
        SetActive(false);
        index = -1;
        _itemData = null;
        isSelect = false;
        isActive = false;



    }

}
/// <summary>
/// A data entry holding only the index that is passed to the Lua callback.
/// </summary>
public class UIListItemData
{
    public int index = 0;
}
