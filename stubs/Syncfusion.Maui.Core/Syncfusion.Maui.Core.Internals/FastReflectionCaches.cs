// Stand-in for the vendor's FastReflectionCaches (Syncfusion.Maui.Core.Internals): only the members this repository calls.
using System.Collections.Concurrent;
using System.Reflection;

namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Caches property accessors by property.
    /// </summary>
    public static class FastReflectionCaches
    {
        public static class PropertyAccessorCache
        {
            static readonly ConcurrentDictionary<PropertyInfo, IPropertyAccessor> accessors = new ConcurrentDictionary<PropertyInfo, IPropertyAccessor>();

            public static IPropertyAccessor Get(PropertyInfo property)
            {
                return accessors.GetOrAdd(property, p => new PropertyAccessor(p));
            }
        }

        sealed class PropertyAccessor : IPropertyAccessor
        {
            readonly PropertyInfo property;

            public PropertyAccessor(PropertyInfo property)
            {
                this.property = property;
            }

            public object? GetValue(object target)
            {
                return property.GetValue(target);
            }

            public void SetValue(object target, object? value)
            {
                property.SetValue(target, value);
            }
        }
    }
}
