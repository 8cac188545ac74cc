// Stand-in for Telvibex.Common.Property (maker's framework): sets a public property of an object
// by its name, converting the value to the property's type.
using System;
using System.Reflection;

namespace Telvibex.Common
{
    public static partial class Property
    {
        /// <summary>
        /// True when the object has a writable property of this name and the value was set; false
        /// otherwise (null object, unknown name, value not convertible).
        /// </summary>
        public static bool SetPropertyValue(this object obj, string propertyName, object value)
        {
            if (obj == null || string.IsNullOrEmpty(propertyName)) return false;
            var propertyInfo = obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (propertyInfo == null || !propertyInfo.CanWrite) return false;
            try
            {
                var targetType = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;
                object converted = value == null || targetType.IsInstanceOfType(value)
                    ? value
                    : targetType.IsEnum ? Enum.ToObject(targetType, value) : Convert.ChangeType(value, targetType);
                propertyInfo.SetValue(obj, converted);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
