// The platform-login layer on "Canvas/platView" (Game): shows or hides its "enter" (QQ/WeChat login)
// and "changeplat" (change platform) children when the layer has them.
using UnityEngine;

public class PlatView : MonoBehaviour
{
    public bool enterVisible;
    public bool changeplatVisible;

    public void SetEnterVisible(bool visible)
    {
        enterVisible = visible;
        SetChildActive("enter", visible);
    }

    public void SetchangeplatVisible(bool visible)
    {
        changeplatVisible = visible;
        SetChildActive("changeplat", visible);
    }

    private void SetChildActive(string child, bool visible)
    {
        Transform trans = transform.Find(child);
        if (trans != null)
        {
            trans.gameObject.SetActive(visible);
        }
    }
}
