// A stand-in for Unity's UI Toolkit assets: a small UXML loader and the UIDocument component.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine.UIElements
{
    /// <summary>
    /// A tag's type is its namespace URI and local name. The loader sets name, text, class and the
    /// properties written in kebab-case (max-count="100"), and adds the children.
    /// </summary>
    public class VisualTreeAsset : Object
    {
        private readonly XElement root;

        internal VisualTreeAsset(string uxml) => root = XDocument.Parse(uxml).Root;

        public TemplateContainer Instantiate()
        {
            var template = new TemplateContainer();
            foreach (var child in root.Elements()) template.Add(Create(child));
            return template;
        }

        private static VisualElement Create(XElement xml)
        {
            var typeName = string.Join(".", new[] { xml.Name.NamespaceName, xml.Name.LocalName }.Where(x => x != ""));
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetType(typeName)).First(x => x != null);
            var el = (VisualElement)Activator.CreateInstance(type);
            foreach (var attribute in xml.Attributes().Where(x => !x.IsNamespaceDeclaration))
            {
                if (attribute.Name.LocalName == "class")
                {
                    foreach (var className in attribute.Value.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                        el.AddToClassList(className);
                    continue;
                }

                // An attribute with no matching public property, style included, makes First
                // throw; Unity reads a style attribute as inline USS.
                var property = type.GetProperties().First(x =>
                    string.Equals(x.Name, attribute.Name.LocalName.Replace("-", ""), StringComparison.OrdinalIgnoreCase));
                var value = property.PropertyType.IsEnum
                    ? Enum.Parse(property.PropertyType, attribute.Value, true)
                    : Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture);
                property.SetValue(el, value);
            }

            foreach (var child in xml.Elements()) el.Add(Create(child));
            return el;
        }
    }

    public class UIDocument : MonoBehaviour
    {
        private VisualElement root;

        public VisualTreeAsset visualTreeAsset { get; set; }

        public VisualElement rootVisualElement
        {
            get
            {
                if (root != null) return root;
                root = new VisualElement();
                root.Add(visualTreeAsset.Instantiate());
                return root;
            }
        }
    }
}
