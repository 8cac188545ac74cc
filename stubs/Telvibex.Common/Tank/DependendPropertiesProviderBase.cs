/*
 * Stand-in for the maker's base of dependent-properties providers (Telvibex.Common.Provider): keeps
 * the hint notes by time, can be switched off while a project is loaded (then PropertyChanged is
 * ignored by the derived provider), and hands the notes on through OnHinweise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvibex.Common.Provider
{
    public abstract partial class DependendPropertiesProviderBase : IDependendPropertiesProvider
    {
        public Action<List<string>> OnHinweise { get; set; }

        public bool IsEnabled { get; private set; } = true;

        /// <summary>
        /// Notes by the time they were given.
        /// </summary>
        public Dictionary<DateTime, string> Notes { get; } = new Dictionary<DateTime, string>();

        public void EnablePropertyChangedEvents(bool enable)
        {
            IsEnabled = enable;
        }

        /// <summary>
        /// Adds the note at the given time. With replaceSameText an earlier note of the same text is
        /// removed first, so a repeated hint appears once, at its latest time.
        /// </summary>
        public void InsertOrUpdateNote(DateTime time, string note, bool replaceSameText)
        {
            if (replaceSameText)
            {
                foreach (var key in Notes.Where(m => m.Value == note).Select(m => m.Key).ToList())
                    Notes.Remove(key);
            }

            Notes[time] = note;
        }

        public abstract void PropertyChanged(object sender, string propertyName);
    }
}
