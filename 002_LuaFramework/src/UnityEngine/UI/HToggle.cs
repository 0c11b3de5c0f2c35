using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

namespace UnityEngine.UI
{
    /// <summary>
    /// Toggle variant that recolours its label between showColor and selectColor, hides its graphic
    /// when off and passes its GameObject with every value change.
    /// </summary>
    [AddComponentMenu("UI/HToggle", 32)]
    [RequireComponent(typeof(RectTransform))]
    public class HToggle : Selectable, IPointerClickHandler, ISubmitHandler, ICanvasElement, IComparer<HToggle>, IComparable<HToggle>
    {
        public enum ToggleTransition
        {
            None,
            Fade
        }


        [Serializable]
        public class ToggleEvent : UnityEvent<bool, GameObject>
        {

        }

        public Text label;
        public Color showColor;
        public Color selectColor;

        public Graphic graphic;
        [SerializeField]
        private HToggleGroup m_Group;


        [Tooltip("Is the toggle currently on or off?"), FormerlySerializedAs("m_IsActive")]
        [SerializeField]
        public bool m_IsOn;

        public ToggleTransition toggleTransition = ToggleTransition.Fade;

        public ToggleEvent onValueChanged = new ToggleEvent();


        /// <summary>
        /// Assigning the group moves registration and snaps the graphic without raising
        /// onValueChanged.
        /// </summary>
        public HToggleGroup group
        {
            get
            {
                return m_Group;
            }
            set
            {
                m_Group = value;

                SetToggleGroup(m_Group, true);
                PlayEffect(true);
            }
        }


        public virtual void Rebuild(CanvasUpdate executing)
        {

        }


        protected override void OnEnable()
        {
            base.OnEnable();

            // setMemberValue false keeps m_Group, so a toggle unregistered in OnDisable rejoins
            // the same group here.
            SetToggleGroup(m_Group, false);
            PlayEffect(true);
        }

        protected override void OnDisable()
        {
            SetToggleGroup(null, false);
            base.OnDisable();
        }


        /// <summary>
        /// Set UnityEngine.UI.Toggle.group without firing any events.
        /// </summary>
        /// <param name="newGroup">Group that the toggle should be a member of.</param>
        /// <param name="setMemberValue">Should the new group also be set as the value of UnityEngine.UI.Toggle.group</param>
        private void SetToggleGroup(HToggleGroup newGroup, bool setMemberValue)
        {
            var oldGroup = m_Group;

            //Sometimes IsActive returns false in OnDisable so don't check for it.
            //Rather remove the toggle too often than too little.
            if (m_Group != null)
                m_Group.UnregisterToggle(this);

            //At runtime the group variable should be set but not when calling this method from OnEnable or OnDisable.
            //That's why we use the setMemberValue parameter.
            if (setMemberValue)
                m_Group = newGroup;

            if (m_Group != null && IsActive())
                m_Group.RegisterToggle(this);

            //The group can only hold one active toggle and should satisfy this condition whenever possible.
            // For example: here we don't take into account that multiple group members can be set as active when this method is called.
            if (newGroup != null && newGroup != oldGroup && isOn && IsActive())
                m_Group.NotifyToggleOn(this);
        }

        /// <summary>
        /// Whether the toggle is currently active.
        /// </summary>
        public bool isOn
        {
            get
            {
                return m_IsOn;
            }

            set
            {
                Set(value);
            }
        }



        /// <summary>
        /// Set isOn and invoke onValueChanged callback.
        /// </summary>
        /// <param name="value">New Value for isOn.</param>
        public void Set(bool value)
        {
            Set(value, true);
        }

        public void Set(bool value, bool sendCallback)
        {
            // The label is recoloured even when the value is unchanged and the early return below
            // is taken.
            if (label != null)
            {
                if (value)
                {
                    label.color = selectColor;
                }
                else
                {
                    label.color = showColor;
                }
            }

            // In an active group, setting the current value does nothing further: no effect and no
            // callback.
            if (m_Group != null && IsActive())
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                // The group is notified when turning on, or when turning off leaves no toggle in
                // the group on.
                if (m_IsOn || (!m_Group.AnyTogglesOn()))
                {

                    if (sendCallback)
                    {
                        m_Group.NotifyToggleOn(this);
                    }
                }
            }
            else
            {
                // Outside an active group the value is simply taken.
                m_IsOn = value;
            }

            // With Fade the graphic fades over 0.1 s; with None it switches at once.
            PlayEffect(toggleTransition == ToggleTransition.None);

            if (sendCallback)
                onValueChanged.Invoke(m_IsOn, gameObject);
        }
        /// <summary>
        /// Turns the toggle off without notifying the group or raising onValueChanged.
        /// </summary>
        public void SetUnChoose()
        {
            if (label != null)
            {
                label.color = showColor;
            }
            m_IsOn = false;
            PlayEffect(toggleTransition == ToggleTransition.None);

        }

        public void PlayEffect(bool instant)
        {
            if (graphic == null)
                return;
            graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, instant ? 0f : 0.1f, true);
            // Besides the alpha, the graphic's object follows m_IsOn, so it is hidden outright
            // while off.
            graphic.gameObject.SetActive(m_IsOn);
        }


        /// <summary>
        /// Changes only the alpha; m_IsOn and the graphic's active state stay as they are.
        /// </summary>
        public void SetGraphic(bool show)
        {
            graphic.CrossFadeAlpha(show ? 1f : 0f, toggleTransition == ToggleTransition.None ? 0f : 0.1f, true);
        }

        protected override void Start()
        {
            gameObject.transform.localScale = Vector3.one;

            PlayEffect(true);
        }

        private void InternalToggle()
        {
            if (!IsActive() || !IsInteractable())
                return;

            isOn = !isOn;
        }

        /// <summary>
        /// React to pointer click.
        /// </summary>
        /// <param name="eventData">Current event.</param>
        /// <remarks>
        /// Selectable.IsPressed should also be called here.
        /// </remarks>
        public virtual void OnPointerClick(PointerEventData eventData)
        {

            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            // A click never turns an on toggle off; it notifies the group again, except in a tab
            // list, where a repeat click does nothing.
            if (!isOn)
            {
                InternalToggle();

            }
            else
            {
                if (m_Group != null && IsActive() && !m_Group.isTabList)
                {
                    m_Group.NotifyToggleOn(this);
                }
            }
        }

        /// <summary>
        /// React to UI navigation.
        /// </summary>
        /// <param name="eventData">Current event.</param>
        /// <remarks>
        /// Selectable.IsPressed should also be called here.
        /// </remarks>
        public virtual void OnSubmit(BaseEventData eventData)
        {
            // Submit goes straight through InternalToggle, so unlike a click it can turn an on
            // toggle off.
            InternalToggle();
        }

        /// <summary>
        /// Orders by world x, then world y, both ascending, with exact float equality for ties:
        /// (10,5) sorts after (9,100) and before (10,8).
        /// </summary>
        public int Compare(HToggle item1, HToggle item2)
        {

            if (item1.transform.position.x > item2.transform.position.x)
                return 1;
            else if (item1.transform.position.x == item2.transform.position.x)
            {
                if (item1.transform.position.y > item2.transform.position.y)
                    return 1;
                else if (item1.transform.position.y == item2.transform.position.y)
                    return 0;
                else
                    return -1;

            }
            else
            {
                return -1;
            }
        }

        public int CompareTo(HToggle item)
        {
            return Compare(this, item);
        }

        #region ICanvasElement overrides

        Transform ICanvasElement.transform { get { return base.transform; } }

        public void LayoutComplete()
        {
        }
        
        public void GraphicUpdateComplete()
        {
        }

        bool ICanvasElement.IsDestroyed()
        {
            return base.IsDestroyed();
        }

        #endregion
    }
}
