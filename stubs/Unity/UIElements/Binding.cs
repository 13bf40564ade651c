// A stand-in for Unity's data binding and property paths.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity.Properties;

namespace Unity.Properties
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CreatePropertyAttribute : Attribute
    {
    }

    public readonly struct PropertyPath
    {
        private readonly string path;
        public PropertyPath(string path) => this.path = path;
        public override string ToString() => path;
    }
}

namespace UnityEngine.UIElements
{
    /// <summary>
    /// Copies from the source to the element only, and only when RefreshAll runs; Unity's
    /// DataBinding also has a binding mode and an update trigger, and the panel updates it itself.
    /// </summary>
    public class DataBinding
    {
        internal static readonly List<VisualElement> bound = new();

        public PropertyPath dataSourcePath { get; set; }

        /// <summary>
        /// Copies each binding's source value to its element's property path (style.display too),
        /// turned into text where the target is a string.
        /// </summary>
        internal static void RefreshAll()
        {
            foreach (var el in bound.ToList())
            {
                foreach (var (bindingId, binding) in el.bindings)
                {
                    var source = el.ResolvedDataSource;
                    if (source == null) continue;
                    var value = Get(source, binding.dataSourcePath.ToString());
                    var parts = bindingId.Split('.');
                    var target = parts.SkipLast(1).Aggregate((object)el, Get);
                    Set(target, parts.Last(), value);
                }
            }
        }

        private static MemberInfo Member(object obj, string name) =>
            (MemberInfo)obj.GetType().GetProperty(name) ?? obj.GetType().GetField(name);

        private static object Get(object obj, string name) => Member(obj, name) switch
        {
            PropertyInfo p => p.GetValue(obj),
            FieldInfo f => f.GetValue(obj),
            _ => throw new ArgumentException($"No member {name} on {obj.GetType()}")
        };

        private static void Set(object obj, string name, object value)
        {
            var member = Member(obj, name);
            var type = member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;
            var implicitFrom = type.GetMethods().FirstOrDefault(x => x.Name == "op_Implicit" && x.ReturnType == type
                && x.GetParameters()[0].ParameterType == value?.GetType());
            var converted = type == typeof(string) ? value?.ToString()
                : implicitFrom != null ? implicitFrom.Invoke(null, new[] { value })
                : Convert.ChangeType(value, type);
            if (member is PropertyInfo property) property.SetValue(obj, converted);
            else ((FieldInfo)member).SetValue(obj, converted);
        }
    }
}
