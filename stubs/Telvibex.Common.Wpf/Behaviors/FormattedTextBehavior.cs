/*
 * Stand-in for the maker's formatted text behaviour (Telvibex.Common.Wpf.Behaviors): turns a text
 * with simple markup (<b>, <i>, <u>, <br/>) into WPF inlines.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;

namespace Telvibex.Common.Wpf.Behaviors
{
    public static partial class FormattedTextBehavior
    {
        public static IEnumerable<Inline> CreateInlines(string text)
        {
            var inlines = new List<Inline>();
            if (string.IsNullOrEmpty(text)) return inlines;
            bool bold = false, italic = false, underline = false;
            foreach (var part in Regex.Split(text, @"(<[^>]+>)"))
            {
                if (part.Length == 0) continue;
                switch (part.Replace(" ", string.Empty).ToLowerInvariant())
                {
                    case "<b>": bold = true; continue;
                    case "</b>": bold = false; continue;
                    case "<i>": italic = true; continue;
                    case "</i>": italic = false; continue;
                    case "<u>": underline = true; continue;
                    case "</u>": underline = false; continue;
                    case "<br>":
                    case "<br/>": inlines.Add(new LineBreak()); continue;
                }
                var run = new Run(part);
                if (bold) run.FontWeight = FontWeights.Bold;
                if (italic) run.FontStyle = FontStyles.Italic;
                if (underline) run.TextDecorations = TextDecorations.Underline;
                inlines.Add(run);
            }
            return inlines;
        }
    }
}
