// The loading layer on "Canvas/loading" (Game): keeps its caption and shows it in its own Text or a
// child "Text" when there is one.
using UnityEngine;
using UnityEngine.UI;

public class LoadingEffect : MonoBehaviour
{
    public string txt;

    public void SetTxt(string txt)
    {
        this.txt = txt;
        Text text = GetComponent<Text>();
        if (text == null)
        {
            Transform trans = transform.Find("Text");
            if (trans != null)
            {
                text = trans.GetComponent<Text>();
            }
        }
        if (text != null)
        {
            text.text = txt;
        }
    }
}
