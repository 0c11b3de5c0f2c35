using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Group of HToggles of which only one is on. When a member turns on, the others are turned off
    /// quietly (SetUnChoose) and onValueChanged gets the member's index in HToggle's own order
    /// (world x, then world y) and its GameObject.
    /// </summary>
    [AddComponentMenu("UI/HToggleGroup", 32)]
    public class HToggleGroup : UIBehaviour
    {
        [Serializable]
        public class ToggleGroupEvent : UnityEvent<int, GameObject>
        {
        }

        /// <summary>
        /// In a tab list a click on the toggle that is already on does nothing (read by HToggle).
        /// </summary>
        public bool isTabList;
        public bool enableBack;
        public ToggleGroupEvent onValueChanged = new ToggleGroupEvent();

        private List<HToggle> m_Toggles = new List<HToggle>();

        public void RegisterToggle(HToggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
            {
                m_Toggles.Add(toggle);
            }
        }

        public void UnregisterToggle(HToggle toggle)
        {
            m_Toggles.Remove(toggle);
        }

        /// <summary>
        /// Turns every other member off without their callbacks and raises onValueChanged(index,
        /// toggle's GameObject). A toggle that is not a member is ignored.
        /// </summary>
        public void NotifyToggleOn(HToggle toggle)
        {
            m_Toggles.RemoveAll(t => t == null);
            if (toggle == null || !m_Toggles.Contains(toggle))
            {
                return;
            }
            foreach (HToggle t in m_Toggles)
            {
                if (t != toggle && t.isOn)
                {
                    t.SetUnChoose();
                }
            }

            List<HToggle> ordered = new List<HToggle>(m_Toggles);
            ordered.Sort();
            onValueChanged.Invoke(ordered.IndexOf(toggle), toggle.gameObject);
        }

        public bool AnyTogglesOn()
        {
            return m_Toggles.Exists(t => t != null && t.isOn);
        }
    }
}
