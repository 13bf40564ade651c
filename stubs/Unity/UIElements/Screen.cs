// A stand-in for Unity's renderer and pointer: what a document shows, as text, and clicks on it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UIElements
{
    public static class Screen
    {
        /// <summary>
        /// Every visible element that has a name or text, in order, with its depth among those shown.
        /// Elements with display none or visibility hidden, or inside one, are left out.
        /// </summary>
        public static IEnumerable<(VisualElement element, int depth)> Shown(VisualElement el, int depth = 0)
        {
            if (el.style.display.value == DisplayStyle.None || el.style.visibility.value == Visibility.Hidden) yield break;
            var shown = !string.IsNullOrEmpty(el.name) || !string.IsNullOrEmpty((el as TextElement)?.text);
            if (shown) yield return (el, depth);
            foreach (var child in el.Children())
            {
                foreach (var x in Shown(child, shown ? depth + 1 : depth)) yield return x;
            }
        }

        /// <summary>
        /// One numbered line per shown element: its name, text, background image's name, classes and an
        /// opacity under 1.
        /// </summary>
        public static string Render(VisualElement root) => string.Join("\n", Shown(root).Select((x, i) =>
        {
            var text = (x.element as TextElement)?.text;
            var opacity = x.element.style.opacity.value;
            var image = x.element.style.backgroundImage.value;
            return $"{i + 1,3} {new string(' ', 2 * x.depth)}{x.element.name}"
                   + (string.IsNullOrEmpty(text) ? "" : $" \"{text.ReplaceLineEndings(" ").Trim()}\"")
                   + (image ? $" [{image.name}]" : "")
                   + string.Concat(x.element.GetClasses().Select(c => " ." + c))
                   + (opacity < 1 ? $" (opacity {opacity})" : "");
        }));

        /// <summary>
        /// A press and release of the button on the element (0 left, 1 right): pointer down, pointer up
        /// to the element that holds the pointer, and a click event for the left button.
        /// </summary>
        public static void Click(VisualElement target, int button)
        {
            new PointerDownEvent { button = button }.Dispatch(target);
            new PointerUpEvent { button = button }.Dispatch(VisualElement.CapturedBy(0) ?? target);
            if (button == (int)MouseButton.LeftMouse) new ClickEvent { button = button }.Dispatch(target);
        }
    }
}
