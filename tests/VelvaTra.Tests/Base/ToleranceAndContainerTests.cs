using Xunit;

namespace VelvaTra.Tests.Base
{
    public class ToleranceAndContainerTests
    {
        [Fact]
        public void TextWithoutAVersionGivesNoDataVersion()
        {
            Assert.Null(Telvibex.DataContainer.DataContainer.GetDataVersion("{\"Project\":{}}"));
        }
    }
}
