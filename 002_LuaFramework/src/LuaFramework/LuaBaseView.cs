/*
 * Gives Lua-driven views a MonoBehaviour base that looks up UI children by path, fetches or adds
 * their components, and wires Lua functions to UI events. Awake fills gameObjectDic with every
 * descendant once, and lookups fall back to transform.Find for anything not cached. Each
 * single-callback method first calls RemoveClick on the object, then stores the function in
 * m_LuaCallBack and an undo action in m_RemoveListener under the same key. As a result one object
 * holds at most one bare-key callback at a time. Down/up and drag callbacks use suffixed keys and
 * stay until ClearClick, which OnDestroy runs to dispose every stored function.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using LuaFramework;

/// <summary>
/// LUA调用接口 组件不定义 默认所有组件都在界面根节点下
/// </summary>
namespace LuaFramework
{
    /// <summary>
    /// Base for script-driven views. Children are found by path under this object, and every Lua
    /// function passed in is kept in m_LuaCallBack so it can be disposed when the view is
    /// destroyed. Keys start with the object's GetHashCode (its instance id), so objects that share
    /// a name keep their callbacks apart.
    /// </summary>
    public class LuaBaseView : MonoBehaviour
    {
        /// <summary>
        /// 按钮点击回调函数
        /// </summary>
        private Dictionary<string, LuaFunction> m_LuaCallBack = new Dictionary<string, LuaFunction>();
        /// <summary>
        /// Takes a bare-key callback's listener off its component; RemoveClick runs it with the dispose.
        /// </summary>
        private Dictionary<string, Action> m_RemoveListener = new Dictionary<string, Action>();
        /// <summary>
        /// 获得子控件的列表
        /// </summary>
        public Dictionary<string, GameObject> gameObjectDic = new Dictionary<string, GameObject>();

        /// <summary>
        /// Subclasses that override Awake must call this to fill the path cache; LuaBehaviour does
        /// so before forwarding Awake to Lua.
        /// </summary>
        protected virtual void Awake()
        {
            SetGameObjectList();
        }
        /// <summary>
        /// 获取GameObject对象
        /// </summary>
        public GameObject GetGameObject(string name = null)
        {
            // Keys are slash-separated paths relative to this object, e.g. "Panel/Btn", as built
            // in Recursive. No name finds nothing.
            if (name == null)
                return null;
            // Cached paths win. A path not in the cache, such as a child created after Awake, is
            // resolved with transform.Find on every call and is not added to the cache.
            if (gameObjectDic.ContainsKey(name))
            {
                return gameObjectDic[name];
            }
            else
            {
                Transform t = transform.Find(name);
                if (t == null)
                {
                    return null;
                }
                GameObject go = t.gameObject;
                return go;
            }
        }
        /// <summary>
        /// 获取Image对象
        /// </summary>
        public Image GetImage(string name)
        {
            GameObject go = GetGameObject(name);
            if (go != null)
            {
                Image _img = go.GetComponent<Image>();
                return _img;
            }
            return null;
        }
        /// <summary>
        /// 获取Text对象
        /// </summary>
        public Text GetText(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
            {
                return null;
            }
            Text _text = go.GetComponent<Text>();

            return _text;
        }
        /// <summary>
        /// 获取富文本Text对象
        /// </summary>
        public InlineText GetInlineText(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
            {
                return null;
            }
            var _text = go.GetComponent<Text>();

            // Replaces the object's Text with an InlineText that takes over alignment, both
            // overflow modes, font, size and color. No other Text setting is copied, including the
            // string itself. The object must have a Text, since its settings are read before
            // anything is checked.
            TextAnchor anchor = _text.alignment;
            HorizontalWrapMode horizonWrap = _text.horizontalOverflow;
            VerticalWrapMode verticalWrap = _text.verticalOverflow;
            Font font = _text.font;
            int fontSize = _text.fontSize;
            Color color = _text.color;
            Text.DestroyImmediate(_text);
            InlineText _inTextCom = go.AddComponent<InlineText>();

            _inTextCom.alignment = anchor;
            _inTextCom.horizontalOverflow = horizonWrap;
            _inTextCom.verticalOverflow = verticalWrap;
            _inTextCom.font = font;
            _inTextCom.fontSize = fontSize;
            _inTextCom.color = color;

            return _inTextCom;
        }
        /// <summary>
        /// 获得sprite对象
        /// </summary>
        public SpriteGraphic GetSpriteGraphic(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
            {
                return null;
            }
            // Adds a new SpriteGraphic on every call without looking for an existing one.
            // GetInlineManager below does the same with InlineManager.
            SpriteGraphic _mSpriteGraphicComponent = go.AddComponent<SpriteGraphic>();
            return _mSpriteGraphicComponent;
        }
        public InlineManager GetInlineManager(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
            {
                return null;
            }
            InlineManager _mInlineManagerComponent = go.AddComponent<InlineManager>();
            return _mInlineManagerComponent;
        }
        /// <summary>
        /// 获取InputField输入组件对象
        /// </summary>
        /// <param name="valueChangeFun">输入事件回调，首次添加输入组件会比较慢</param>
        public InputField GetInputField(string name, LuaFunction valueChangeFun = null)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
                return null;
            // Unlike GetButton, no InputField is added here. Without one the result is null and
            // valueChangeFun is not stored.
            InputField _inputField = go.GetComponent<InputField>();
            if (_inputField != null && valueChangeFun != null)
            {
                // Keyed by the object, as in AddClick, which also frees any earlier function and
                // its listener.
                RemoveClick(go);
                m_LuaCallBack.Add(go.GetHashCode().ToString(), valueChangeFun);
                // The typed string is dropped, and the Lua function is called with no arguments on
                // each change.
                UnityAction<string> call = (a) => { valueChangeFun.Call(); };
                _inputField.onValueChanged.AddListener(call);
                m_RemoveListener.Add(go.GetHashCode().ToString(), () => _inputField.onValueChanged.RemoveListener(call));
            }
            return _inputField;
        }
        /// <summary>
        /// 获取按钮对象
        /// </summary>
        /// <param name="isAddButtonEffect">是否添加点击效果</param>
        public Button GetButton(string name = null, LuaFunction luaFun = null, bool isAddButtonEffect = false, string audioName = "btn_click", float volume = 10)
        {
            // Any exception while looking up, adding components or wiring the click is logged and
            // turned into a null return.
            try
            {
                GameObject go = GetGameObject(name);
                if (go == null)
                {
                    return null;
                }
                Button _bn = go.GetComponent<Button>();
                //如果没有Button组件就添加一个
                if (_bn == null)
                {
                    // Adding a Button here guarantees that AddClick below finds one.
                    _bn = go.AddComponent<Button>();
                }
                if (isAddButtonEffect)
                {
                    ButtonEffect _bnEffect = go.GetComponent<ButtonEffect>();
                    if (_bnEffect == null)
                    {
                        go.AddComponent<ButtonEffect>();
                    }
                }
                // A null luaFun makes AddClick return at once. The Button then comes back with no
                // new handler, and any earlier one for this object is kept.
                AddClick(go, luaFun, audioName, volume);
                return _bn;
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.ToString());
            }
            return null;
        }
        /// <summary>
        /// 获得UI.Slider组件
        /// </summary>
        public Slider GetSlider(string name)
        {
            // Like the getters below it, this returns null when the object or the component is
            // missing and never adds a component.
            GameObject go = GetGameObject(name);
            if (go == null)
                return null;
            Slider _sliderCom = go.GetComponent<Slider>();
            if (_sliderCom == null)
                return null;

            return _sliderCom;
        }
        /// <summary>
        /// 获得滚动面板
        /// </summary>
        public ScrollRect GetScrollRect(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
                return null;
            ScrollRect _scrollRect = go.GetComponent<ScrollRect>();
            if (_scrollRect == null)
                return null;

            return _scrollRect;
        }
        /// <summary>
        /// 获得GridLayoutGroup
        /// </summary>
        public GridLayoutGroup GetGridLayoutGroup(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
                return null;
            GridLayoutGroup _mGridLayoutGroup = go.GetComponent<GridLayoutGroup>();
            if (_mGridLayoutGroup == null)
                return null;

            return _mGridLayoutGroup;
        }
        /// <summary>
        /// 获得ScrollBar
        /// </summary>
        public Scrollbar GetScrollbar(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
                return null;
            Scrollbar _mScrollbar = go.GetComponent<Scrollbar>();
            if (_mScrollbar == null)
                return null;

            return _mScrollbar;
        }
        /// <summary>
        /// 内容大小调整
        /// </summary>
        public ContentSizeFitter GetContentSizeFitter(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
                return null;
            ContentSizeFitter _mContentSizeFitter = go.GetComponent<ContentSizeFitter>();
            if (_mContentSizeFitter == null)
                return null;

            return _mContentSizeFitter;
        }
        /// <summary>
        /// 布局
        /// </summary>
        public LayoutElement GetLayoutElement(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
                return null;
            LayoutElement _mLayoutElement = go.GetComponent<LayoutElement>();
            if (_mLayoutElement == null)
                return null;

            return _mLayoutElement;
        }

        /// <summary>
        /// 添加子物体到列表中
        /// </summary>
        public void SetGameObjectList()
        {
            // Can be called again after children change. Entries are added or overwritten by path
            // and are never removed here.
            Recursive(gameObject, string.Empty);
        }
        /// <summary>
        /// 添加下一级的子物体到列表中
        /// </summary>
        private void Recursive(GameObject parentGameObject, string parentName = "")
        {
            // Walks depth-first and stores only descendants, never the root itself. Siblings with
            // the same name map to the same key, and the one enumerated last overwrites the
            // others.
            foreach (Transform child in parentGameObject.transform)
            {
                gameObjectDic[parentName + child.name] = child.gameObject;
                Recursive(child.gameObject, parentName + child.name + "/");
            }
        }
        /// <summary>
        /// 点击方法
        /// </summary>
        public void TriggerClick(GameObject go, LuaFunction luafunc)
        {
            if (go == null || luafunc == null)
                return;
            // Shares the bare key with AddClick and RemoveClick, and like AddClick frees any
            // function and listener already stored under it.
            RemoveClick(go);
            m_LuaCallBack.Add(go.GetHashCode().ToString(), luafunc);
            EventTriggerListener listener = EventTriggerListener.Get(go, "sys/gongnenganniu", 0f, true);
            // Assigning onClick replaces any handler set before, and the undo action resets it to
            // null.
            listener.onClick = (btn) => { luafunc.Call(btn); };
            m_RemoveListener.Add(go.GetHashCode().ToString(), () => listener.onClick = null);
        }
        /// <summary>
        /// 点击方法
        /// </summary>
        public void TriggerDownAndUp(GameObject go, LuaFunction downLuafunc = null, LuaFunction upLuafunc = null)
        {
            if (go == null)
                return;
            // Each direction is registered once per object; repeat calls for that direction do
            // nothing.
            if (upLuafunc != null && !m_LuaCallBack.ContainsKey(go.GetHashCode() + "_up"))
            {
                m_LuaCallBack.Add(go.GetHashCode() + "_up", upLuafunc);
                EventTriggerListener.Get(go, "sys/gongnenganniu", 0f, true).onUp = (btn) => { upLuafunc.Call(btn); };
            }

            // These checks use only m_LuaCallBack, so after ClearClick empties it a later call can
            // register the same direction again.
            if (downLuafunc != null && !m_LuaCallBack.ContainsKey(go.GetHashCode() + "_down"))
            {
                m_LuaCallBack.Add(go.GetHashCode() + "_down", downLuafunc);
                EventTriggerListener.Get(go, "sys/gongnenganniu", 0f, true).onDown = (btn) => { downLuafunc.Call(btn); };
            }
        }
        /// <summary>
        /// 拖动
        /// </summary>
        public void TriggerDrap(GameObject go, LuaFunction onDrag = null, LuaFunction onEndDrag = null, LuaFunction onEnter = null)
        {
            if (go == null)
                return;
            // The suffixes keep drag, end-drag and enter callbacks apart from the click callback
            // stored under the bare key; as in TriggerDownAndUp, repeat calls for one do nothing.
            if (onDrag != null && !m_LuaCallBack.ContainsKey(go.GetHashCode() + "_onDrag"))
            {
                m_LuaCallBack.Add(go.GetHashCode() + "_onDrag", onDrag);
                EventTriggerListener.Get(go, "sys/gongnenganniu", 0f, true).onDrag = (eventData) => { onDrag.Call(eventData); };
            }
            if (onEndDrag != null && !m_LuaCallBack.ContainsKey(go.GetHashCode() + "_onEndDrag"))
            {
                m_LuaCallBack.Add(go.GetHashCode() + "_onEndDrag", onEndDrag);
                EventTriggerListener.Get(go, "sys/gongnenganniu", 0f, true).onEndDrag = (eventData) => { onEndDrag.Call(eventData); };
            }
            if (onEnter != null && !m_LuaCallBack.ContainsKey(go.GetHashCode() + "_onEnter"))
            {
                m_LuaCallBack.Add(go.GetHashCode() + "_onEnter", onEnter);
                EventTriggerListener.Get(go, "sys/gongnenganniu", 0f, true).onEnter = (obj) => { onEnter.Call(obj); };
            }
        }
        /// <summary>
        /// 点击方法
        /// </summary>
        public void AddClick(GameObject go, LuaFunction luafunc, string audioName = "btn_click", float volume = 10)
        {
            if (go == null || luafunc == null)
                return;
            // Frees any function already stored for this object, and its listener, so the Add
            // below has a free key.
            RemoveClick(go);
            // go must carry a Button; GetButton adds one before calling here.
            m_LuaCallBack.Add(go.GetHashCode().ToString(), luafunc);
            Button bn = go.GetComponent<Button>();
            // On each click, the sound named audioName plays through the SoundManager registered
            // under ManagerName.Sound, then the Lua function receives the clicked object.
            UnityAction call = ()=>{
                var soundManager = AppFacade.Instance.GetManager<SoundManager>(ManagerName.Sound);
                soundManager.PlayAudio(audioName, 0, volume);
                luafunc.Call(go);
            };
            bn.onClick.AddListener(call);
            // The undo action keeps the exact delegate instance, since RemoveListener detaches
            // only the instance that was added.
            m_RemoveListener.Add(go.GetHashCode().ToString(), () => bn.onClick.RemoveListener(call));
        }
        /// <summary>
        /// 滚动回调
        /// </summary>
        public void AddScrollValueChange(GameObject go, LuaFunction luafunc)
        {
            if (go == null || luafunc == null)
                return;
            // As in AddClick, any function and listener already stored for this object go first.
            RemoveClick(go);
            m_LuaCallBack.Add(go.GetHashCode().ToString(), luafunc);
            // _scrollTime is captured by this registration's closure and throttles the callback.
            // Each scroll event subtracts the frame's deltaTime until the value reaches zero, then
            // the Lua function runs and the delay resets to 0.1 s. At a steady 0.05 s per frame,
            // about four events are skipped before the first call, then about two between later
            // calls.
            float _scrollTime = 0.2f;
            // go must carry a ScrollRect whose content and viewport are assigned, since both are
            // read inside the callback.
            ScrollRect rect = go.GetComponent<ScrollRect>();
            UnityAction<Vector2> call = (a) =>
            {
                if (_scrollTime > 0)
                {
                    _scrollTime -= Time.deltaTime;
                    return;
                }
                //最低调用一次
                _scrollTime = 0.1f;
                // start is how far the content has moved up, and end lies the viewport's
                // sizeDelta.y lower, plus 5. With content at y = -300 and a viewport 800 high, Lua
                // gets 300 and -495.
                float start = -rect.content.transform.localPosition.y;
                float end = start - rect.viewport.sizeDelta.y + 5;
                luafunc.Call(start, end);
            };
            rect.onValueChanged.AddListener(call);
            m_RemoveListener.Add(go.GetHashCode().ToString(), () => rect.onValueChanged.RemoveListener(call));
        }

        /// <summary>
        /// 移除按钮
        /// </summary>
        public void RemoveClick(GameObject go)
        {
            if (go == null) return;
            LuaFunction luafunc = null;
            Action removeListener;
            string key = go.GetHashCode().ToString();
            // Only the bare key is released, with its listener; "_up", "_onDrag" and the other
            // suffixed entries stay until ClearClick.
            if (m_LuaCallBack.TryGetValue(key, out luafunc))
            {
                // Disposing releases the stored LuaFunction, and the matching undo action then
                // detaches the listener that would have called it.
                luafunc.Dispose();
                luafunc = null;
                m_LuaCallBack.Remove(key);
            }
            if (m_RemoveListener.TryGetValue(key, out removeListener))
            {
                removeListener();
                m_RemoveListener.Remove(key);
            }
        }
        public void ClearClick()
        {
            // Disposes every stored function, bare and suffixed keys alike, then empties the map.
            // A null entry is skipped.
            foreach(var item in m_LuaCallBack)
            {
                if(item.Value != null)
                {
                    item.Value.Dispose();
                }
            }
            m_LuaCallBack.Clear();
        }

        /// <summary>
        /// 创建Toggle组件
        /// </summary>
        public void AddHToggle(GameObject toggle, GameObject toggleGroup = null, string graphic = "Checkmark", string textName = "", string normal = "186,215,255", string select = "255,255,255")
        {
            // Reuses or adds an HToggle. If a group object is given, an HToggleGroup is reused or
            // added, with enableBack set only when it is newly added.
            HToggle hToggle = toggle.GetComponent<HToggle>();
            if (hToggle == null)
            {
                hToggle = toggle.AddComponent<HToggle>();
            }

            if (toggleGroup != null)
            {
                HToggleGroup htg = toggleGroup.GetComponent<HToggleGroup>();
                if (htg == null)
                {
                    htg = toggleGroup.AddComponent<HToggleGroup>();
                    htg.enableBack = true;
                }
                hToggle.group = htg;
            }

            // The child named by graphic must exist under toggle; its Image becomes the toggle's
            // graphic.
            GameObject gb = toggle.transform.Find(graphic).gameObject;
            hToggle.graphic = gb.GetComponent<Image>();
            if (textName != string.Empty)
            {
                Transform ctext = toggle.gameObject.transform.Find(textName);
                hToggle.label = ctext.gameObject.GetComponent<Text>();

                // Colors are "R,G,B" strings in the range 0 to 255, each divided by 255, with
                // alpha 1. The default "186,215,255" gives about (0.73, 0.84, 1.0). Both colors
                // are set only when textName is given.
                string[] arry_normal = normal.Split(',');
                hToggle.showColor = new Color(float.Parse(arry_normal[0]) / 255, float.Parse(arry_normal[1]) / 255, float.Parse(arry_normal[2]) / 255);
                string[] arry_select = select.Split(',');
                hToggle.selectColor = new Color(float.Parse(arry_select[0]) / 255, float.Parse(arry_select[1]) / 255, float.Parse(arry_select[2]) / 255);
            }

            // Every toggle set up here starts unchecked, whatever its earlier state.
            hToggle.isOn = false;
        }

        /// <summary>
        /// 添加Toggle点击回调
        /// </summary>
        public HToggleGroup AddHToggleClick(GameObject toggleGroup, LuaFunction luafunc = null, string audioName = "btn_click", float volume = 10)
        {
            // Returns the group even when luafunc is null; in that case no callback is stored or
            // replaced.
            if (toggleGroup == null)
                return null;
            HToggleGroup htg = toggleGroup.GetComponent<HToggleGroup>();
            if (htg == null)
            {
                htg = toggleGroup.AddComponent<HToggleGroup>();
                htg.enableBack = true;
            }
            if (luafunc != null)
            {
                // Keyed by the group object; as in AddClick, any function and listener already
                // stored for it go first.
                RemoveClick(toggleGroup);
                m_LuaCallBack.Add(toggleGroup.GetHashCode().ToString(), luafunc);
                // The click sound plays as in AddClick, then Lua receives the index and object
                // that the group reports.
                UnityAction<int, GameObject> call = (index, obj)=>{
                        var soundManager = AppFacade.Instance.GetManager<SoundManager>(ManagerName.Sound);
                        soundManager.PlayAudio(audioName, 0, volume);
                        luafunc.Call(index, obj);
                    };
                htg.onValueChanged.AddListener(call);
                m_RemoveListener.Add(toggleGroup.GetHashCode().ToString(), () => htg.onValueChanged.RemoveListener(call));
            }
            return htg;
        }

        /// <summary>
        /// 设置灰化状态的方法
        /// </summary>
        /// <param name="go">要变灰的物体</param>
        /// <param name="isGray">是否灰化</param>
        /// <param name="includeChildren">是否包含子物体</param>
        public void SetGrayState(GameObject go, bool isGray, bool includeChildren = true)
        {
            UIGray.SetGrayState(go, isGray, includeChildren);
        }

        protected virtual void OnDestroy()
        {
            // Subclasses overriding OnDestroy must call this so the stored Lua functions are
            // disposed.
            ClearClick();
        }
    }
}
