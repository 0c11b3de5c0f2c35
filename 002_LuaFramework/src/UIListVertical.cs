/*
 * Vertical layout of the recycling list: rows of columnsCount cells stack downward, and the
 * content height is sized to hold every row. The content's upward offset becomes an index window
 * for UpdateData. In IsInitAll mode the window spans all the data and ShowMinIndex..ShowMaxIndex
 * decide visibility instead. ShowItem, GetCurIndex, MoveToPos and GetCurPos read or move this
 * component's own transform rather than the content.
 */
using LuaInterface;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;


public class UIListVertical : UIListBase
{

    public int maxRollCount
    {
        get
        {
            // Ceiling division: 10 items with columnsCount 3 need 4 rows.
            int c = maxCount / columnsCount;
            if (maxCount % columnsCount > 0)
            {
                c++;
            }
            return c;


        }
    }

    public void Start()
    {
        scrollRect.horizontal = false;
        scrollRect.vertical = true;
        OnValueChanged(Vector2.zero);
    }

    public override void SetGridCount()
    {
        createGridCount = count;
        if (isSubjoinItem)
        {
            createGridCount += columnsCount;
        }
    }
    public override void InitGridItem()
    {

        // Passes the quotient as indexX and the remainder as indexY: with finish 4 and
        // columnsCount 3 this gives (1,1). UpdateData sets the position again when it binds the
        // item.
        int minIndex = createGridCountFinish / columnsCount;
        int maxIndex = createGridCountFinish % columnsCount;
        CreateTheItem(minIndex, maxIndex);

    }



    public override void ScrollRectSize()
    {
        RectTransform rect = content.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(itemSize.x, itemSize.y * maxRollCount);
    }
    public override void SelectTargetItem(int index)
    {
        base.SelectTargetItem(index);
        int c = index / columnsCount;
        if (index % columnsCount > 0)
        {
            c++;
        }
        content.localPosition = new Vector2(0, (c * itemSize.y));

        OnValueChanged(Vector2.zero);
    }

    public override void OnValueChanged(Vector2 v2)
    {
        Vector3 pos = content.localPosition;
        // Content moves up to show later rows. With y at 130, itemSize.y 60 and columnsCount 3,
        // the first visible row is 2, minIndex is 6, and maxIndex is 6 + count + 3.
        float posTemp = pos.y < 0 ? 0 : pos.y;
        int vv = (int)(posTemp / itemSize.y);
        int minIndex = vv * (columnsCount);
        if (minIndex < 0)
        {
            minIndex = 0;
        }
        int maxIndex = minIndex + count + columnsCount;
        // Every item stays bound to its own index, so the window covers all the data while only
        // the visible rows count as shown.
        if (IsInitAll)
        {
            ShowMinIndex = minIndex;
            ShowMaxIndex = minIndex + count;
            maxIndex = int.MaxValue;
            minIndex = 0;
        }

        if (maxIndex > maxCount)
            maxIndex = maxCount;

        UpdateData(minIndex, maxIndex, true);
    }

    public void ShowItem(int index)
    {
        //先v转换成小于数量的数值
        index = index - 1;
        // Takes a 1-based index: ShowItem(7) with columnsCount 3 moves to row 2.
        var roll = index / (columnsCount);
        var pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, (roll * itemSize.y), 0);
        OnValueChanged(new Vector2(pos.x, (roll * itemSize.y)));

    }

    public int GetCurIndex()
    {
        var pos = transform.localPosition;
        // Returns the 1-based row at the top, using this transform's y.
        return (int)(pos.y / itemSize.y) + 1;
    }

    //必须是多个的时候才能用
    public void MoveToPos(float y)
    {
        var pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, y, 0);
        OnValueChanged(new Vector2(pos.x, y));
    }

    public float GetCurPos()
    {
        return transform.localPosition.y;
    }
}
