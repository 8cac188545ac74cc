// Stand-in for the maker's Telvibex.Common.ReadOnlyPropertyAttribute: marks a view model property
// that is only calculated, never entered.
using System;

namespace Telvibex.Common
{
    [AttributeUsage(AttributeTargets.Property)]
    public partial class ReadOnlyPropertyAttribute : Attribute
    {
    }
}
