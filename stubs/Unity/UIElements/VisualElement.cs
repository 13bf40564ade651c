// A stand-in for Unity's UI Toolkit: the element tree, with only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UIElements
{
    public class VisualElement
    {
        private static readonly Dictionary<int, VisualElement> captures = new();
        private readonly List<VisualElement> children = new();
        private readonly List<string> classes = new();
        private readonly Dictionary<Type, List<(Delegate original, Action<EventBase> invoke)>> callbacks = new();
        internal readonly Dictionary<string, DataBinding> bindings = new();

        public string name { get; set; }
        public VisualElement parent { get; private set; }
        public InlineStyle style { get; } = new();

        /// <summary>Inherited from the nearest ancestor that has one.</summary>
        public object dataSource { get; set; }

        internal object ResolvedDataSource => dataSource ?? parent?.ResolvedDataSource;

        public IEnumerable<VisualElement> Children() => children;

        public void Add(VisualElement child)
        {
            child.parent?.children.Remove(child);
            child.parent = this;
            children.Add(child);
        }

        /// <summary>Removed elements and their descendants get a DetachFromPanelEvent.</summary>
        public void Clear()
        {
            // Sends DetachFromPanelEvent to every removed element and descendant whether or not it
            // was in a panel; Unity sends it only to elements attached to one. This stub also
            // sends no AttachToPanelEvent on Add.
            foreach (var child in children)
            {
                child.parent = null;
                foreach (var el in child.Descendants()) new DetachFromPanelEvent().Dispatch(el);
            }

            children.Clear();
        }

        public void AddToClassList(string className)
        {
            if (!classes.Contains(className)) classes.Add(className);
        }

        public void RemoveFromClassList(string className) => classes.Remove(className);
        public bool ClassListContains(string className) => classes.Contains(className);
        public IEnumerable<string> GetClasses() => classes;

        private IEnumerable<VisualElement> Descendants() => children.SelectMany(x => x.Descendants()).Prepend(this);

        /// <summary>The first match by name and type over the element and its descendants.</summary>
        public VisualElement Q(string name = null) => Q<VisualElement>(name);

        public T Q<T>(string name = null) where T : VisualElement => Query<T>(name).ToList().FirstOrDefault();

        public UQueryBuilder<T> Query<T>(string name = null) where T : VisualElement =>
            new(Descendants().OfType<T>().Where(x => name == null || x.name == name));

        /// <summary>
        /// A callback registered twice is stored twice and runs twice; Unity ignores a second
        /// registration of the same callback for the same phase.
        /// </summary>
        public void RegisterCallback<T>(EventCallback<T> callback) where T : EventBase
        {
            if (!callbacks.TryGetValue(typeof(T), out var list)) callbacks[typeof(T)] = list = new();
            list.Add((callback, e => callback((T)e)));
        }

        public void UnregisterCallback<T>(EventCallback<T> callback) where T : EventBase
        {
            if (callbacks.TryGetValue(typeof(T), out var list)) list.RemoveAll(x => x.original.Equals(callback));
        }

        internal void Invoke(EventBase evt)
        {
            if (!callbacks.TryGetValue(evt.GetType(), out var list)) return;
            foreach (var (_, invoke) in list.ToList())
            {
                if (evt.stoppedImmediately) return;
                invoke(evt);
            }
        }

        public void AddManipulator(IManipulator manipulator) => manipulator.target = this;

        /// <summary>
        /// Captures live in one static table shared by all elements and raise no events; Unity
        /// sends PointerCaptureEvent and PointerCaptureOutEvent.
        /// </summary>
        public void CapturePointer(int pointerId) => captures[pointerId] = this;
        public bool HasPointerCapture(int pointerId) => captures.GetValueOrDefault(pointerId) == this;
        public void ReleasePointer(int pointerId) => captures.Remove(pointerId);
        internal static VisualElement CapturedBy(int pointerId) => captures.GetValueOrDefault(pointerId);

        /// <summary>Copied each frame from the data source's path to this element's property bindingId.</summary>
        public void SetBinding(string bindingId, DataBinding binding)
        {
            bindings[bindingId] = binding;
            if (!DataBinding.bound.Contains(this)) DataBinding.bound.Add(this);
        }

        public class UxmlSerializedData
        {
            public virtual object CreateInstance() => new VisualElement();
        }
    }

    public class UQueryBuilder<T> where T : VisualElement
    {
        private readonly IEnumerable<T> matches;
        internal UQueryBuilder(IEnumerable<T> matches) => this.matches = matches;
        public List<T> ToList() => matches.ToList();
    }

    public class TextElement : VisualElement
    {
        public string text { get; set; }
    }

    public class Label : TextElement
    {
    }

    /// <summary>A left click raises clicked; its pointer-down does not reach the elements around it.</summary>
    public class Button : TextElement
    {
        public event Action clicked;

        public Button()
        {
            RegisterCallback<PointerDownEvent>(e => e.StopPropagation());
            RegisterCallback<ClickEvent>(e =>
            {
                if (e.button == (int)MouseButton.LeftMouse) clicked?.Invoke();
            });
        }
    }

    public class TemplateContainer : VisualElement
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class UxmlElementAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class UxmlAttributeAttribute : Attribute
    {
    }
}
