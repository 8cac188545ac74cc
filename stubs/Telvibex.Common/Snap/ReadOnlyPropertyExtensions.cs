// Stand-in for the maker's Telvibex.Common type extension that tells whether a view model property
// is marked [ReadOnlyProperty] (only calculated, never entered).
using System;
using System.Reflection;

namespace Telvibex.Common
{
    public static partial class ReadOnlyPropertyExtensions
    {
        /// <summary>
        /// True when the type has a public instance property of that name carrying
        /// <see cref="ReadOnlyPropertyAttribute"/> (inherited declarations included).
        /// </summary>
        public static bool IsItReadOnlyProperty(this Type type, string propertyName)
        {
            if (type == null || string.IsNullOrEmpty(propertyName))
                return false;

            PropertyInfo property = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            return property != null && property.IsDefined(typeof(ReadOnlyPropertyAttribute), true);
        }
    }
}
