using Telvibex.Datamodel.PolTolerances;
using Xunit;

namespace VelvaTra.Tests.Base
{
    public class ToleranceAndContainerTests
    {
        [Theory]
        [InlineData("> 6 bis ≤ 10", 10.0, true)]
        [InlineData("> 6 bis ≤ 10", 6.0, false)]
        [InlineData("≥ 3...< 6", 3.0, true)]
        [InlineData("≤ 3", 3.5, false)]
        public void MeasurementIsInsideOrOutsideTheSizeRange(string bereich, double masz, bool inside)
        {
            var tolerance = new Tolerance { MaszBereich = new MaszBereich { Designation = bereich } };

            Assert.Equal(inside, tolerance.IsInMaszBereich(masz));
        }

        [Fact]
        public void TextWithoutAVersionGivesNoDataVersion()
        {
            Assert.Null(Telvibex.DataContainer.DataContainer.GetDataVersion("{\"Project\":{}}"));
        }
    }
}
