/*
 * Describes one extra input parameter for display: NameOf holds the property's name, along with
 * its label, unit, value type and .NET format string.
 */
namespace VelvaTra.Snap.Domain.Graphics
{
    public class XParameterItem
    {
        public string NameOf { get; set; }
        public string KlarText { get; set; }
        public Definitions.ETypeOfParameterValue TypeOfParameterValue { get; set; }
        public string Unit { get; set; }

        public bool Selected { get; set; }

        public string ValueFormat { get; set; }
    }
}
