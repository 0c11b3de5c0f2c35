// The download screen on "Canvas/updateData" (Game.OnRequestApp): shows the installed and the latest
// version, in child Texts "version" and "lastVersion" when the screen has them.
using UnityEngine;
using UnityEngine.UI;

public class UpdateDataView : MonoBehaviour
{
    public string version;
    public string lastVersion;

    public void UpdateVersionInfo(string version, string lastVersion)
    {
        this.version = version;
        this.lastVersion = lastVersion;
        SetText("version", version);
        SetText("lastVersion", lastVersion);
    }

    private void SetText(string child, string value)
    {
        Transform trans = transform.Find(child);
        if (trans == null)
        {
            return;
        }
        Text text = trans.GetComponent<Text>();
        if (text != null)
        {
            text.text = value;
        }
    }
}
