/*
 * Bridges Unity lifecycle messages to Lua: Awake, Start, OnClick, OnDestroy and Show each call
 * Util.CallMethod with the GameObject's name and the matching method name. When rootAb is set,
 * destruction also calls PanelManager.CutLuaRef with pathName.
 */
using UnityEngine;

namespace LuaFramework
{
    public class LuaBehaviour : LuaBaseView
    {
        public bool rootAb = false;
        public string pathName = string.Empty;

        protected override void Awake()
        {
            base.Awake();
            Util.CallMethod(name, "Awake", this.gameObject);
        }
        protected void Start()
        {
            Util.CallMethod(name, "Start");
        }
        protected void OnClick()
        {
            Util.CallMethod(name, "OnClick");
        }
        protected void OnClickEvent(GameObject go)
        {
            Util.CallMethod(name, "OnClick", go);
        }
        protected override void OnDestroy()
        {
            // Lua's OnDestroy runs before base.OnDestroy disposes the stored Lua callbacks.
            Util.CallMethod(name, "OnDestroy");
            base.OnDestroy();

            if (rootAb)
            {
                PanelManager.Ins.CutLuaRef(pathName);
            }
            Debug.Log("~" + name + " was destroy!");
        }

        public void Show()
        {
            Util.CallMethod(name, "Show");
        }
    }
}
