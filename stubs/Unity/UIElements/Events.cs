// A stand-in for Unity's UI Toolkit events and manipulators.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UIElements
{
    public delegate void EventCallback<in T>(T evt);

    /// <summary>An event reaches its target, then bubbles up the ancestors until it is stopped.</summary>
    public abstract class EventBase
    {
        internal bool stopped;
        internal bool stoppedImmediately;
        public VisualElement target { get; private set; }
        protected virtual bool bubbles => true;

        public void StopPropagation() => stopped = true;

        public void StopImmediatePropagation()
        {
            stopped = true;
            stoppedImmediately = true;
        }

        /// <summary>
        /// Only the target and bubble-up phases run; Unity first sends the event down from the root
        /// in a trickle-down phase, which this stub skips.
        /// </summary>
        internal void Dispatch(VisualElement element)
        {
            target = element;
            for (var el = element; el != null && !stopped; el = bubbles ? el.parent : null) el.Invoke(this);
        }
    }

    public abstract class PointerEventBase : EventBase
    {
        public int pointerId { get; init; }
        public int button { get; init; }
    }

    public class PointerDownEvent : PointerEventBase
    {
    }

    public class PointerUpEvent : PointerEventBase
    {
    }

    public class PointerOverEvent : PointerEventBase
    {
    }

    public class PointerOutEvent : PointerEventBase
    {
    }

    public class ClickEvent : PointerEventBase
    {
    }

    public class DetachFromPanelEvent : EventBase
    {
        protected override bool bubbles => false;
    }

    public enum MouseButton
    {
        LeftMouse,
        RightMouse,
        MiddleMouse
    }

    public interface IManipulator
    {
        VisualElement target { get; set; }
    }

    public abstract class Manipulator : IManipulator
    {
        private VisualElement _target;

        public VisualElement target
        {
            get => _target;
            set
            {
                if (_target != null) UnregisterCallbacksFromTarget();
                _target = value;
                if (_target != null) RegisterCallbacksOnTarget();
            }
        }

        protected abstract void RegisterCallbacksOnTarget();
        protected abstract void UnregisterCallbacksFromTarget();
    }

    public struct ManipulatorActivationFilter
    {
        public MouseButton button;
    }

    public abstract class PointerManipulator : Manipulator
    {
        public List<ManipulatorActivationFilter> activators { get; } = new();

        /// <summary>
        /// Compares the button only; Unity's activation filter also checks modifier keys and click
        /// count.
        /// </summary>
        protected bool CanStartManipulation(PointerEventBase e) => activators.Any(x => (int)x.button == e.button);
        protected bool CanStopManipulation(PointerEventBase e) => CanStartManipulation(e);
    }
}
