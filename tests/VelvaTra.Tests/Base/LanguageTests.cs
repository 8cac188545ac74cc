using VelvaTra.Shared.Common;
using Xunit;

namespace VelvaTra.Tests.Base
{
    public class LanguageTests
    {
        [Fact]
        public void OrientationValueInfoReadsItsLabelFromTheLanguageResources()
        {
            Assert.Equal(VelvaTra.Language.Properties.Resources.E_Modul, Result.GetAbhaengigkeitsInfoOrientierungswerte(Definitions.ORIENTIERUNG_Querkontraktionszahl));
            Assert.False(string.IsNullOrEmpty(Result.GetAbhaengigkeitsInfoOrientierungswerte(Definitions.ORIENTIERUNG_Querkontraktionszahl_Umfang)));
            Assert.Null(Result.GetAbhaengigkeitsInfoOrientierungswerte("unknown"));
        }
    }
}
