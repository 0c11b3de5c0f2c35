/*
 * Base of a recycling scroll list driven from Lua. SetInitState binds a hidden template item, the
 * ScrollRect and the grid shape, and subclasses then size the content and set how many item
 * objects to create. While creation is enabled, Update creates one item per frame through
 * InitGridItem. Each new item triggers OnValueChanged, which subclasses turn into an index window
 * for UpdateData. UpdateData parks items outside that window and rebinds them to the window's
 * unfilled indices, placing them on the grid and calling the Lua data callback.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;


public class UIListBase : LuaFramework.LuaBaseView
{
    public ScrollRect scrollRect;
    public Transform content;
    public int selectIndex = 0;
    public bool isOneSelect = true;
    public bool IsInitAll = false;
    public int ShowMinIndex = 0;
    public int ShowMaxIndex = 0;

    /// <summary>
    /// Keyed by the grid slot an item was created in, e.g. "x1y3"; the key stays the same when the
    /// item is recycled to another index.
    /// </summary>
    public Dictionary<string, UIListItemBase> itemList = new Dictionary<string, UIListItemBase>();
    public List<UIListItemData> itemDataList = new List<UIListItemData>();

    public GameObject gridItem;
    public bool isSubjoinItem = true;
    public Vector2 itemSize = new Vector2(80, 80);
    public int rollCount = 6;
    public int columnsCount = 1;
    /// <summary>
    /// Items still to create; Update takes one per frame. createGridCountFinish counts the
    /// CreateTheItem calls made since the last reset.
    /// </summary>
    protected int createGridCount = 0;
    protected int createGridCountFinish = 0;
    protected bool isCreateGrid = false;

    public int count
    {
        get
        {
            // Cells visible at once: rollCount 6 with columnsCount 2 gives 12.
            return (rollCount) * (columnsCount);
        }
    }

    public int maxCount
    {
        get
        {
            return (itemDataList.Count);
        }
    }

    public LuaFunction onListItemClick;
    public LuaFunction setDataFun;
    #region 方法
    public Transform Content
    {
        get { return content; }
        set { content = value; }
    }

    public void StopCreate()
    {
        isCreateGrid = false;
    }

    public void StartCreate()
    {
        isCreateGrid = true;
    }

    /// <summary>
    /// gridItem must carry a LayoutElement, whose preferred width and height become itemSize, the
    /// cell pitch used for every position and window calculation. The template is deactivated so
    /// that only its clones are shown.
    /// </summary>
    public void SetInitState(LuaFunction setDataFun, GameObject gridItem, GameObject scrollRect, int rollCount = 1, int columnsCount = 1, bool IsInitAll = false)
    {
        this.setDataFun = setDataFun;
        this.gridItem = gridItem;
        this.gridItem.SetActive(false);
        // A repeat setup takes its listener off the earlier scroll, so each scroll runs
        // OnValueChanged once.
        if (this.scrollRect != null) this.scrollRect.onValueChanged.RemoveListener(OnValueChanged);
        this.scrollRect = scrollRect.GetComponent<ScrollRect>();

        content = this.scrollRect.content;
        isSubjoinItem = true;
        this.IsInitAll = IsInitAll;
        LayoutElement layoutElement = gridItem.GetComponent<LayoutElement>();
        itemSize = new Vector2(layoutElement.preferredWidth, layoutElement.preferredHeight);
        this.rollCount = rollCount;
        this.columnsCount = columnsCount;
        this.scrollRect.onValueChanged.AddListener(OnValueChanged);

        // SetGridCount fills createGridCount, which Update needs before it creates anything.
        // ScrollRectSize sizes the content from itemDataList, which may still be empty here.
        SetGridCount();
        ScrollRectSize();
    }

    protected virtual void OnItemClick(int index)
    {
        selectIndex = index;
        foreach (var item in itemList)
        {
            // Only the item showing the clicked index is marked. selectIndex is kept so that
            // UpdateData can re-mark an item recycled onto that index.
            item.Value.SetectItem((item.Value.index == index));
        }


        if (onListItemClick != null)
        {
            onListItemClick.Call(index);
        }
    }


    public void SetContentPos(Vector3 pos)
    {
        scrollRect.content.localPosition = pos;
        OnValueChanged(Vector2.zero);
    }

    public virtual void SetGridCount()
    {

    }

    public virtual void InitGridItem()
    {

    }
    private void Update()
    {
        // At most one item per frame spreads the instantiation cost. StopCreate pauses creation
        // while the remaining count is kept.
        if (createGridCount > 0 && isCreateGrid)
        {
            createGridCount--;
            InitGridItem();

        }
    }
    public void CreateTheItem(int indexX, int indexY)
    {
        // A slot that already has an item is only marked initialized again, which is how IsInitAll
        // reuses items after SetData unmarks them.
        string key = "x" + indexX + "y" + indexY;
        if (itemList.ContainsKey(key))
        {
            itemList[key].isInit = true;
        }
        else
        {
            GameObject go = GameObject.Instantiate(gridItem);
            go.transform.SetParent(content);
            go.transform.localScale = Vector3.one;
            go.gameObject.SetActive(true);
            UIListItemBase itemTemp = go.AddComponent<UIListItemBase>();
            itemTemp.onItemBaseClick = OnItemClick;
            itemTemp.SetDataCallBack = setDataFun;
            itemTemp.SetThisPos(indexX, indexY);
            itemList[key] = itemTemp;
            // Named by running count, so the first clone is "1".
            go.name = itemList.Count.ToString();
            itemTemp.isInit = true;

        }
        createGridCountFinish++;
        // Refreshing right away lets the new item take a free index in the current window.
        OnValueChanged(Vector2.zero);
    }

    public virtual void SetData(List<UIListItemData> itemDataList, bool isResetPos = true)
    {
        // Re-enables creation in case StopCreate paused it.
        isCreateGrid = true;

        this.itemDataList = itemDataList;
        ScrollRectSize();

        ResetData(isResetPos);

        OnValueChanged(Vector2.zero);

    }

    public virtual void SetData(int len, bool isResetPos = true)
    {
        List<UIListItemData> itemDataList = new List<UIListItemData>();
       
        if (IsInitAll)
        {
            // In IsInitAll mode, len + 1 creations are queued and existing items are unmarked;
            // CreateTheItem re-marks them as Update reaches their slots.
            createGridCount = len + 1;
            createGridCountFinish = 0;
        }
        if (IsInitAll)
        {
            foreach (KeyValuePair<string, UIListItemBase> curData in itemList)
            {
                curData.Value.isInit = false;
            }
        }
      
        // Placeholder entries carry only their index; the Lua callback builds the item's content
        // from that index.
        for (int i = 0; i != len; i++)
        {
            UIListItemData itemDataTemp = new UIListItemData();
            itemDataTemp.index = i;
            itemDataList.Add(itemDataTemp);
        }
        SetData(itemDataList, isResetPos);

    }
    /// <summary>
    /// 局部更新
    /// </summary>
    /// <param name="data"></param>
    public void ModifyListData(List<UIListItemData> data)
    {
        foreach (UIListItemData curData in data)
        {
            foreach (KeyValuePair<string, UIListItemBase> uiItem in itemList)
            {
                UIListItemBase itemTemp = uiItem.Value;
                // Updates only items currently bound to a matching index and leaves itemDataList
                // unchanged, so an index not on screen is not affected.
                if (itemTemp._itemData != null && itemTemp._itemData.index == curData.index)
                {
                    itemTemp.SetData(curData, curData.index);
                }
            }
        }
    }
    public void UpdateData(int minIndex, int maxIndex, bool isVertical)
    {

        List<UIListItemBase> itemTempList = new List<UIListItemBase>();

        // Maps each index in [minIndex, maxIndex) to whether an item already shows it. It is built
        // only in recycling mode: IsInitAll off, or creation still under way.
        Dictionary<int, bool> showList = new Dictionary<int, bool>();

        if (!IsInitAll || createGridCount > 0)
        {
            for (int i = minIndex; i < maxIndex; i++)
            {
                showList[i] = false;
            }
        }


        foreach (KeyValuePair<string, UIListItemBase> curData in itemList)
        {

            UIListItemBase itemTemp = curData.Value;

            if (itemTemp.index >= minIndex && itemTemp.index < maxIndex)
            {

                // Once every item exists in IsInitAll mode nothing is recycled; items are simply
                // shown or hidden against ShowMinIndex..ShowMaxIndex.
                if (IsInitAll && createGridCount <= 0)
                {
                    if (itemTemp.index >= ShowMinIndex && itemTemp.index < ShowMaxIndex)
                    {
                        itemTemp.SetActive(true);
                    }
                    else
                    {
                        itemTemp.SetActive(false);
                    }
                }
                else
                {
                    showList[itemTemp.index] = true;
                    itemTemp.SetActive(true);
                }
            }
            else
            {
                // Initialized items outside the window become free for reuse. Clean sets their
                // index to -1, which lies outside any window, so they remain free on later passes.
                if (itemTemp.isInit)
                {
                    itemTempList.Add(itemTemp);
                    itemTemp.Clean();
                    itemTemp.SetActive(false);
                }
            }

        }
        // Each unshown index takes the earliest free item. When none is left, the index stays
        // empty until more items exist.
        if (!IsInitAll || createGridCount > 0)
        {
            foreach (KeyValuePair<int, bool> item in showList)
            {
                if (!item.Value)
                {
                    if (itemTempList.Count > 0)
                    {
                        UIListItemBase itemTemp = itemTempList[0];
                        itemTempList.RemoveAt(0);
                        itemTemp.SetData(itemDataList[item.Key], item.Key);
                        itemTemp.SetectItem((selectIndex == item.Key));
                        int indexX = 0;
                        int indexY = 0;
                        // Vertical lists fill rows left to right: with columnsCount 3, index 7
                        // goes to column 1, row 2. Horizontal lists fill columns top to bottom:
                        // with rollCount 4, index 7 goes to column 1, row 3.
                        if (isVertical)
                        {
                            indexX = item.Key % columnsCount;
                            indexY = item.Key / (columnsCount);


                        }
                        else
                        {
                            indexX = item.Key / (rollCount);
                            indexY = item.Key % rollCount;
                        }

                        itemTemp.SetThisPos(indexX, indexY);
                        itemTemp.SetActive(true);

                    }



                }
            }
        }
    }
    public virtual void SelectTargetItem(int index)
    {

        // Indices at or beyond the data count are ignored.
        if (itemDataList.Count > index)
        {
            OnItemClick(index);
        }
    }
    public virtual void ScrollRectSize()
    {

    }
    public virtual void OnValueChanged(Vector2 v2)
    {

    }

    /// <summary>
    /// Cleaning every item makes the next UpdateData treat all of them as free and bind them to the
    /// new data. isResetPos returns the content to its origin and stops inertia.
    /// </summary>
    public virtual void ResetData(bool isResetPos = true)
    {
        if (isResetPos)
        {
            scrollRect.content.localPosition = Vector3.zero;
            scrollRect.StopMovement();
        }
        foreach (KeyValuePair<string, UIListItemBase> curData in itemList)
        {
            curData.Value.Clean();
        }
    }

    #endregion
}
