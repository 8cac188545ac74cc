/*
 * Stand-in for the maker's user setting entry (Telvibex.Common.App.DataExchange): one named value
 * of a given type, kept as text.
 */
using System;

namespace Telvibex.Common.App.DataExchange
{
    public partial class UserSetting
    {
        public string Key { get; set; }

        public Type Type { get; set; }

        public string Value { get; set; }
    }
}
