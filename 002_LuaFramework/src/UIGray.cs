/*
 * Greys out a UI subtree and restores it. SetGrayState finds or adds this component on the target
 * and then calls SetGray or CancelGray. SetGray swaps Image materials through GamePool and
 * replaces Text and Shadow colours with an averaged grey, saving each original colour the first
 * time it is touched. CancelGray writes the saved colours back and empties both dictionaries, so a
 * later SetGray saves fresh originals.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIGray : MonoBehaviour
{

    /// <summary>
    /// Original colours keyed by component; an entry exists only while that component is greyed.
    /// </summary>
    Dictionary<Shadow, Color> shadowContainer = new Dictionary<Shadow, Color>();
    Dictionary<Text, Color> txtContainer = new Dictionary<Text, Color>();

    public static void SetGrayState(GameObject go, bool isGray, bool includeChildren = true)
    {

        UIGray gray = go.GetComponent<UIGray>();

        if (gray == null)
        {
            gray = go.AddComponent<UIGray>();
        }
        if (isGray)
        {
            gray.SetGray(includeChildren);
        }
        else
        {
            gray.CancelGray();
        }

    }

    public void SetGray(bool includeChildren = true)
    {
        var imaArray = includeChildren ? GetComponentsInChildren<Image>(true) : GetComponents<Image>();
        foreach (var img in imaArray)
        {
            GamePool.SetHalfGrayMaterial(img);

        }


        var txtArray = includeChildren ? GetComponentsInChildren<Text>(true) : GetComponents<Text>();
        foreach (var txt in txtArray)
        {
            // Keeping the first saved colour matters: greying twice would otherwise store the grey
            // colour as the original, and CancelGray could not restore it.
            if (!txtContainer.ContainsKey(txt))
            {
                txtContainer.Add(txt, txt.color);
                txt.color = GetGrayColor(txt.color);

            }
            // In Unity UI, Outline derives from Shadow, so outlines on the text are greyed too.
            var shadowArray = txt.GetComponents<Shadow>();
            if (shadowArray != null)
            {
                foreach (var item in shadowArray)
                {
                    if (!shadowContainer.ContainsKey(item))
                    {
                        shadowContainer.Add(item, item.effectColor);
                        item.effectColor = GetGrayColor(item.effectColor);

                    }
                }
            }

        }

    }
    public void CancelGray()
    {
        // Searches children, including inactive ones, whatever includeChildren SetGray was given.
        var imaArray = GetComponentsInChildren<Image>(true);
        foreach (var img in imaArray)
        {
            GamePool.SetUIDefaultMaterial(img);
        }

        if (txtContainer != null && txtContainer.Count > 0)
        {
            foreach (var txt in txtContainer)
            {
                // A component destroyed while greyed compares equal to null in Unity, so it is
                // skipped here.
                if (txt.Key != null)
                {
                    txt.Key.color = txt.Value;
                }
            }
            txtContainer.Clear();
        }
        if (shadowContainer != null && shadowContainer.Count > 0)
        {
            foreach (var item in shadowContainer)
            {
                if (item.Key != null)
                {
                    item.Key.effectColor = item.Value;
                }
            }
            shadowContainer.Clear();
        }
    }

    Color GetGrayColor(Color c)
    {
        // A plain mean of RGB that keeps alpha: (0.9, 0.3, 0.0, 1) becomes (0.4, 0.4, 0.4, 1).
        float grey = (c.r + c.g + c.b) / 3;
        Color newC = new Color(grey, grey, grey, c.a);
        return newC;
    }
}
