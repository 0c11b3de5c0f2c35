/*
 * Horizontal layout of the recycling list: columns of rollCount rows run left to right, and the
 * content width is sized to hold every column. The content's leftward offset becomes a window of
 * data indices, which is passed to UpdateData with grid placement by column.
 */
using LuaInterface;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;



public class UIListHorizontal : UIListBase
{

    public int maxColumnsCount
    {
        get
        {
            // Ceiling division: 13 items with rollCount 4 need 4 columns.
            int c = maxCount / rollCount;
            if (maxCount % rollCount > 0)
            {
                c++;
            }
            return c;
        }
    }
    public void Start()
    {
        scrollRect.horizontal = true;
        scrollRect.vertical = false;
        OnValueChanged(Vector2.zero);
    }
    public override void SetGridCount()
    {
        // A visible grid plus one spare column, so that a column partly scrolled into view is
        // already filled.
        createGridCount = count;
        if (isSubjoinItem)
        {
            createGridCount += rollCount;
        } 
    }
    public override void InitGridItem()
    {
        // The slot comes from the number of items made so far: with rollCount 4, the sixth item
        // (Count 5) goes to column 1, row 1.
        int minIndex = itemList.Count / rollCount;
        int maxIndex = itemList.Count % rollCount;
        CreateTheItem(minIndex, maxIndex);

    }

    public override void ScrollRectSize()
    {
        RectTransform rect = content.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2 (itemSize.x * maxColumnsCount , itemSize.y); 
    }
    public override void SelectTargetItem(int index)
    {
        base.SelectTargetItem(index);
        int c = index / rollCount;
        if (index % rollCount > 0)
        {
            c++;
        }
        // Content moves left to show later columns, so the offset is negative.
        content.localPosition = new Vector2(-(c * itemSize.x), 0);

         OnValueChanged(Vector2.zero);
    }
    public override void OnValueChanged(Vector2 v2)
    {
        Vector3 pos = content.localPosition;
        // With x at -250, itemSize.x 100 and rollCount 4, the first visible column is 2, minIndex
        // is 8, and maxIndex is 8 + count + 4, clamped to the data count.
        float posTemp = pos.x > 0 ? 0 : Mathf.Abs(pos.x);
        int vv = (int)(posTemp / itemSize.x);
        int minIndex = vv * (rollCount);
        if (minIndex < 0)
        {
            minIndex = 0;
        }
        int maxIndex = minIndex + count + rollCount;
        if (maxIndex > maxCount)
            maxIndex = maxCount;
        UpdateData(minIndex, maxIndex, false);
    }



}
