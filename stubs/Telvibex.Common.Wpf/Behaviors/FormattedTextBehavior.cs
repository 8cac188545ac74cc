/*
 * Stand-in for the maker's formatted text behaviour (Telvibex.Common.Wpf.Behaviors): turns a text
 * with simple markup (<b>, <i>, <u>, <br/>) into WPF inlines, and attaches a bound list of inlines
 * to a TextBlock (BindableInlines).
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Telvibex.Common.Wpf.Behaviors
{
    public static partial class FormattedTextBehavior
    {
        public static readonly DependencyProperty BindableInlinesProperty = DependencyProperty.RegisterAttached("BindableInlines", typeof(IEnumerable<Inline>), typeof(FormattedTextBehavior),
            new PropertyMetadata(null, (d, e) => SetTextBlockInlines(d as TextBlock, e.NewValue as IEnumerable<Inline>)));

        public static IEnumerable<Inline> GetBindableInlines(DependencyObject element) => (IEnumerable<Inline>)element.GetValue(BindableInlinesProperty);

        public static void SetBindableInlines(DependencyObject element, IEnumerable<Inline> value) => element.SetValue(BindableInlinesProperty, value);

        private static void SetTextBlockInlines(TextBlock textBlock, IEnumerable<Inline> inlines)
        {
            if (textBlock == null) return;
            textBlock.Inlines.Clear();
            if (inlines == null) return;
            // An inline can belong to one text block only, so a bound list is shown as copies.
            foreach (var inline in inlines)
            {
                if (inline is Run run)
                {
                    textBlock.Inlines.Add(new Run(run.Text) { FontWeight = run.FontWeight, FontStyle = run.FontStyle, TextDecorations = run.TextDecorations });
                }
                else if (inline is LineBreak)
                {
                    textBlock.Inlines.Add(new LineBreak());
                }
            }
        }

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
