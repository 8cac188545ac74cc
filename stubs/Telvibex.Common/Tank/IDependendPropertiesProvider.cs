/*
 * Stand-in for the maker's dependent-properties provider contract (Telvibex.Common.Provider): a
 * view model reports each changed property by name; the provider turns it into hint texts for the
 * inputs that depend on it and hands them to OnHinweise.
 */
using System;
using System.Collections.Generic;

namespace Telvibex.Common.Provider
{
    public partial interface IDependendPropertiesProvider
    {
        Action<List<string>> OnHinweise { get; set; }

        bool IsEnabled { get; }

        void EnablePropertyChangedEvents(bool enable);

        void PropertyChanged(object sender, string propertyName);
    }
}
