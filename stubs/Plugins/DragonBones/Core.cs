// Stand-in of the DragonBones runtime (DragonBones namespace) for this build: armatures, slots,
// animations and their events, without rendering. An armature's display is a GameObject with one child
// per slot; animations only keep time (durations from the data's frames and frame rate) and dispatch
// "loopComplete" at the end of each loop and "complete" when a set number of loops is done.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public interface IEventDispatcher<T>
    {
        void AddDBEventListener(string type, ListenerDelegate<T> listener);

        void RemoveDBEventListener(string type, ListenerDelegate<T> listener);
    }

    public interface IAnimatable
    {
        void AdvanceTime(float passedTime);
    }

    public abstract class BaseObject
    {
    }

    public class EventObject : BaseObject
    {
        /// <summary>
        /// Only these two event types exist and are dispatched in this stub. DragonBones also has
        /// others, such as start, fade-in and frame events.
        /// </summary>
        public const string LOOP_COMPLETE = "loopComplete";
        public const string COMPLETE = "complete";

        public string type;
        public Armature armature;
        public AnimationState animationState;
    }

    internal sealed class EventDispatcher : IEventDispatcher<EventObject>
    {
        readonly Dictionary<string, List<ListenerDelegate<EventObject>>> listeners = new Dictionary<string, List<ListenerDelegate<EventObject>>>();

        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            List<ListenerDelegate<EventObject>> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<ListenerDelegate<EventObject>>();
                listeners[type] = list;
            }
            if (!list.Contains(listener))
            {
                list.Add(listener);
            }
        }

        public void RemoveDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            List<ListenerDelegate<EventObject>> list;
            if (listeners.TryGetValue(type, out list))
            {
                list.Remove(listener);
            }
        }

        internal void Dispatch(EventObject e)
        {
            List<ListenerDelegate<EventObject>> list;
            if (!listeners.TryGetValue(e.type, out list))
            {
                return;
            }
            foreach (ListenerDelegate<EventObject> listener in list.ToArray())
            {
                try
                {
                    listener(e.type, e);
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogException(ex);
                }
            }
        }
    }

    /// <summary>Advances the animatables added to it; the factory's clock is advanced every frame.</summary>
    public class WorldClock : IAnimatable
    {
        readonly List<IAnimatable> animatables = new List<IAnimatable>();

        public bool Contains(IAnimatable value)
        {
            return animatables.Contains(value);
        }

        public void Add(IAnimatable value)
        {
            if (value == null || animatables.Contains(value))
            {
                return;
            }
            animatables.Add(value);
            if (value is Armature armature)
            {
                armature.SetClock(this);
            }
        }

        public void Remove(IAnimatable value)
        {
            if (!animatables.Remove(value))
            {
                return;
            }
            if (value is Armature armature && armature.clock == this)
            {
                armature.SetClock(null);
            }
        }

        public void AdvanceTime(float passedTime)
        {
            foreach (IAnimatable animatable in animatables.ToArray())
            {
                animatable.AdvanceTime(passedTime);
            }
        }
    }

    public class Armature : BaseObject, IAnimatable
    {
        readonly EventDispatcher dispatcher = new EventDispatcher();
        readonly List<Slot> slots = new List<Slot>();
        readonly Animation _animation;
        readonly GameObject _display;
        WorldClock _clock;
        bool disposed;

        internal Slot parentSlot;

        /// <summary>
        /// Only stored here and never read, while in DragonBones it mirrors the armature
        /// horizontally.
        /// </summary>
        public bool flipX;

        /// <summary>Advanced on its own (e.g. by the factory clock) rather than with the armature it was put in.</summary>
        public bool isIndependent;

        internal Armature(ArmatureData data, GameObject display)
        {
            this.data = data;
            _display = display;
            _animation = new Animation(this);
            foreach (string slotName in data.slots)
            {
                GameObject slotDisplay = new GameObject(slotName);
                slotDisplay.transform.SetParent(display.transform, false);
                List<string> displays;
                data.slotDisplays.TryGetValue(slotName, out displays);
                slots.Add(new UnitySlot(this, slotName, slotDisplay, displays));
            }
        }

        internal ArmatureData data { get; }

        public string name
        {
            get { return data.name; }
        }

        public Animation animation
        {
            get { return _animation; }
        }

        public IEventDispatcher<EventObject> eventDispatcher
        {
            get { return dispatcher; }
        }

        /// <summary>The GameObject that shows the armature (one child per slot).</summary>
        public object display
        {
            get { return _display; }
        }

        public WorldClock clock
        {
            get { return _clock; }
            set
            {
                if (_clock == value)
                {
                    return;
                }
                WorldClock old = _clock;
                _clock = null;
                old?.Remove(this);
                value?.Add(this);
            }
        }

        internal void SetClock(WorldClock value)
        {
            _clock = value;
        }

        public Slot GetSlot(string name)
        {
            foreach (Slot slot in slots)
            {
                if (slot.name == name)
                {
                    return slot;
                }
            }
            return null;
        }

        public void AdvanceTime(float passedTime)
        {
            if (disposed)
            {
                return;
            }
            if (_display == null)
            {
                // Its display was destroyed with the scene: nothing left to animate.
                Dispose();
                return;
            }
            // Only animation time moves on here. Bones and slot displays are never posed, unlike
            // DragonBones, which updates them as it animates.
            _animation.AdvanceTime(passedTime);
        }

        /// <summary>Takes the armature out of the slot it was put in; its display leaves the slot's display.</summary>
        public void RemoveFromParent()
        {
            Slot slot = parentSlot;
            if (slot == null)
            {
                return;
            }
            parentSlot = null;
            slot.ClearChild(this);
            GameObject slotDisplay = slot.display as GameObject;
            if (_display != null && slotDisplay != null && _display.transform.parent == slotDisplay.transform)
            {
                _display.transform.SetParent(null);
            }
        }

        /// <summary>Leaves its clock and parent and destroys its display.</summary>
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            clock = null;
            RemoveFromParent();
            if (_display != null)
            {
                UnityEngine.Object.Destroy(_display);
            }
        }

        internal void Dispatch(string type, AnimationState state)
        {
            EventObject e = new EventObject();
            e.type = type;
            e.armature = this;
            e.animationState = state;
            dispatcher.Dispatch(e);
        }
    }

    public class Animation : BaseObject
    {
        readonly Armature armature;
        AnimationState state;

        internal Animation(Armature armature)
        {
            this.armature = armature;
        }

        /// <summary>
        /// Plays an animation (null: the first one) playTimes times: -1 uses the data's playTimes, 0 loops forever.
        /// Null when the armature has no such animation.
        /// </summary>
        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            AnimationData data = null;
            if (string.IsNullOrEmpty(animationName))
            {
                if (armature.data.animations.Count > 0)
                {
                    data = armature.data.animations[0];
                }
            }
            else
            {
                data = armature.data.animations.Find(a => a.name == animationName);
            }
            if (data == null)
            {
                return null;
            }
            state = new AnimationState(armature, data, playTimes < 0 ? data.playTimes : playTimes);
            return state;
        }

        internal void AdvanceTime(float passedTime)
        {
            state?.AdvanceTime(passedTime);
        }
    }

    public class AnimationState : BaseObject
    {
        readonly Armature armature;
        int loopsDone;

        internal AnimationState(Armature armature, AnimationData data, int playTimes)
        {
            this.armature = armature;
            name = data.name;
            totalTime = data.duration;
            this.playTimes = playTimes;
        }

        public string name { get; }

        /// <summary>Seconds one loop lasts.</summary>
        public float totalTime { get; }

        /// <summary>0 loops forever.</summary>
        public int playTimes { get; }

        internal float currentTime { get; private set; }

        internal bool isCompleted { get; private set; }

        internal void AdvanceTime(float passedTime)
        {
            if (isCompleted)
            {
                return;
            }
            currentTime += passedTime;
            int loops = totalTime > 0f ? (int)(currentTime / totalTime) : loopsDone + 1;
            while (loopsDone < loops && !isCompleted)
            {
                loopsDone++;
                if (playTimes > 0 && loopsDone >= playTimes)
                {
                    isCompleted = true;
                    currentTime = totalTime * playTimes;
                }
                armature.Dispatch(EventObject.LOOP_COMPLETE, this);
                if (isCompleted)
                {
                    armature.Dispatch(EventObject.COMPLETE, this);
                }
            }
        }
    }

    public abstract class TransformObject : BaseObject
    {
    }

    public abstract class Slot : TransformObject
    {
        readonly Armature owner;
        Armature child;

        internal Slot(Armature owner, string name, GameObject display)
        {
            this.owner = owner;
            this.name = name;
            this.display = display;
        }

        public string name { get; }

        public Armature armature
        {
            get { return owner; }
        }

        /// <summary>The slot's GameObject (a child of the armature's display).</summary>
        public object display { get; set; }

        /// <summary>
        /// Only stored in this stub. In DragonBones, setting it switches which display the slot
        /// shows.
        /// </summary>
        public int displayIndex { get; set; }

        /// <summary>An armature shown in this slot: its display goes under the slot's display and it runs on the owner's clock unless independent.</summary>
        public Armature childArmature
        {
            get { return child; }
            set
            {
                if (child == value)
                {
                    return;
                }
                if (child != null)
                {
                    child.RemoveFromParent();
                }
                if (value == null)
                {
                    return;
                }
                value.RemoveFromParent();
                child = value;
                value.parentSlot = this;
                GameObject childDisplay = value.display as GameObject;
                GameObject slotDisplay = display as GameObject;
                if (childDisplay != null && slotDisplay != null)
                {
                    childDisplay.transform.SetParent(slotDisplay.transform, false);
                }
                if (!value.isIndependent && owner.clock != null)
                {
                    value.clock = owner.clock;
                }
            }
        }

        internal void ClearChild(Armature armature)
        {
            if (child == armature)
            {
                child = null;
            }
        }

        /// <summary>Marks the slot to be redrawn (nothing is drawn here).</summary>
        public void InvalidUpdate()
        {
        }
    }

    public class UnitySlot : Slot
    {
        internal UnitySlot(Armature owner, string name, GameObject display, List<string> displayNames) : base(owner, name, display)
        {
            displayListName = displayNames != null ? new List<string>(displayNames) : new List<string>();
        }

        /// <summary>The names of the displays the skin gives this slot, in order.</summary>
        public List<string> displayListName { get; }

        public GameObject renderDisplay
        {
            get { return display as GameObject; }
        }
    }
}
