/*
 * Drives a reusable dialog with title, content, ok, cancel and close controls, whose children are
 * found by name when the component wakes. The showAlert overloads set text and store callbacks,
 * then activate the panel; close resets every callback, label, flag and button to its defaults and
 * hides it. Click handlers copy the callbacks before closing, so a callback that opens a new alert
 * keeps its new settings. DoNoCloseRight keeps the panel open after ok and DoNoCloseLeft after
 * cancel, until close runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameAlert : MonoBehaviour
{
    private Text titleTxt;
    private Text contentTxt;
    private Button okButton;
    private Text okText;
    private Button canelButton;
    private Text canelText;
    private Button closeButton;
    private Vector3 okPosition;

    private Action okCallBack;
    private Action<object> okParamCallBack;
    private object okParam;

    private Action canelCallBack;
    private Action<object> canelParamCallBack;
    private object canelParam;
    private bool isRightClickClose = true;
    private bool isLeftClickClose = true;
    void Awake()
    {
        
        titleTxt = GetText("title");
        contentTxt = GetText("content");
        okButton = GetButton("ok", okClick);
        canelButton = GetButton("canel", canelClick);
        okText = GetText("ok/Text");
        canelText = GetText("canel/Text");
        closeButton = GetButton("closeBtn",close);
        // Saved so close can put ok back after showOneButton moves it.
        okPosition = okButton.transform.localPosition;
    }
    void Start()
    {
        // Centres the panel and hides it until a showAlert call activates it.
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
    }

    private void close()
    {
        okCallBack = null;
        okParamCallBack = null;
        okParam = null;
        canelCallBack = null;
        canelParamCallBack = null;
        canelParam = null;
        titleTxt.text = "提示";
        okText.text = "确定";
        canelText.text = "取消";
        isRightClickClose = true;
        isLeftClickClose = true;
        okButton.gameObject.SetActive(true);
        okButton.transform.localPosition = okPosition;
        canelButton.gameObject.SetActive(true);
        closeButton.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void okClick()
    {
        Action callBack = okCallBack;
        Action<object> paramCallBack = okParamCallBack;
        object param = okParam;
        // When this flag is false the panel stays up and the callbacks stay stored, so another
        // click runs them again.
        if (isRightClickClose)
        {
            close();
        }
        if (callBack != null)
        {
            callBack();
        }
        if (paramCallBack != null)
        {
            paramCallBack(param);
        }
        
    }
    public void canelClick()
    {
        Action callBack = canelCallBack;
        Action<object> paramCallBack = canelParamCallBack;
        object param = canelParam;
        if (isLeftClickClose)
        {
            close();
        }
        if(callBack != null)
        {
            callBack();
        }
        if(paramCallBack != null)
        {
            paramCallBack(param);
        }
    }

    /// <summary>
    /// Keeps whatever title, labels and callbacks are stored; after a close these are the defaults
    /// with no callback, so ok just hides the panel.
    /// </summary>
    public void showAlert(string content)
    {
        contentTxt.text = content;
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Stores only the plain ok callback; cancel keeps its current label and callback.
    /// </summary>
    public void showAlert(string content, string title, System.Action okCB, string okName)
    {
        titleTxt.text = title;
        contentTxt.text = content;
        okText.text = okName;
        okCallBack = okCB;
        gameObject.SetActive(true);
    }
    public void showAlert(string content, string title, System.Action<object> okCB,object okP, string okName)
    {
        titleTxt.text = title;
        contentTxt.text = content;
        okText.text = okName;
        okParamCallBack = okCB;
        okParam = okP;
        gameObject.SetActive(true);
    }
    public void showAlert(string content, string title, System.Action okCB, string okName, System.Action canelCB, string canelName )
    {
        titleTxt.text = title;
        contentTxt.text = content;
        okText.text = okName;
        canelText.text = canelName;
        okCallBack = okCB;
        canelCallBack = canelCB;
        gameObject.SetActive(true);
    }
    public void showAlert(string content, string title, System.Action<object> okCB,object okP, string okName, System.Action<object> canelCB, object canelP, string canelName)
    {
        titleTxt.text = title;
        contentTxt.text = content;
        okText.text = okName;
        canelText.text = canelName;
        okParamCallBack = okCB;
        okParam = okP;
        canelParamCallBack = canelCB;
        canelParam = canelP;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides cancel and moves ok to a fixed local position; close restores both.
    /// </summary>
    public void showOneButton()
    {
        canelButton.gameObject.SetActive(false);
        okButton.transform.localPosition = new Vector3(5f, -68f, 0f);
    }

    /// <summary>
    /// close shows the button again.
    /// </summary>
    public void HideCloseButton()
    {
        closeButton.gameObject.SetActive(false);
    }

    public void DoNoCloseRight()
    {
        isRightClickClose = false;
    }

    public void DoNoCloseLeft()
    {
        isLeftClickClose = false;
    }

    protected Text GetText(string name)
    {
        GameObject aa = GetGameObject(name);
        Text txt = aa.GetComponent<Text>();
        return txt;
    }
    protected InputField GetInputField(string name)
    {
        GameObject aa = GetGameObject(name);
        InputField txt = aa.GetComponent<InputField>();
        return txt;
    }
    /// <summary>
    /// Listeners are only added, so each call with an action adds one more handler to that button.
    /// </summary>
    protected Button GetButton(string name, UnityEngine.Events.UnityAction action = null)
    {
        GameObject aa = GetGameObject(name);
        Button btn = aa.GetComponent<Button>();
        if(action != null)
        {
            btn.onClick.AddListener(action);
        }
        return btn;
    }
    
    /// <summary>
    /// Returns null when no child matches the name or path; a non-empty script name is resolved
    /// with Type.GetType and added as a component.
    /// </summary>
    protected GameObject GetGameObject(string name, string script = "")
    {
        Transform tran = transform.Find(name);
        if (tran == null)
        {
            return null;
        }
        GameObject obj = tran.gameObject;
        if (script != "")
        {
            obj.AddComponent(System.Type.GetType(script));
        }
        return obj;
    }
}
