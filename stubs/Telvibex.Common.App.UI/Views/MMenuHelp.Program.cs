/*
 * Stand-in piece for the maker's help menu (Telvibex.Common.App.UI.Views.MMenuHelp): the entries
 * bound to the main view model's commands: help (also F1), help of the producer products, and for
 * developers the window of the logged results.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telvibex.Common.App.UI.Views
{
    public partial class MMenuHelp
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Items.Insert(0, CommandItem("Hilfe (F1)", "CmdLocalHelp", null));
            Items.Insert(1, CommandItem("Hilfe Handelsprodukte", "CmdLocalHelpHandelsProdukteDb", null));
            Items.Insert(2, new Separator());
            Items.Add(CommandItem("Ergebnis-Änderungen (Entwickler)", "CmdShowErgebnisAenderungsWindow", "DeveloperExtrasUseable"));
        }

        /// <summary>An entry bound to a command of the data context, shown only while the optional flag is true.</summary>
        private static MenuItem CommandItem(string header, string commandPath, string visibleFlagPath)
        {
            var item = new MenuItem { Header = header };
            item.SetBinding(CommandProperty, new Binding(commandPath));
            if (visibleFlagPath != null)
                item.SetBinding(VisibilityProperty, new Binding(visibleFlagPath) { Converter = new BooleanToVisibilityConverter(), FallbackValue = Visibility.Collapsed });
            return item;
        }
    }
}
