/*
 * Pairs an ETypeOfFederElement value with a resource file name and an InArbeit flag. All three are
 * set by the constructor and stay writable afterwards.
 */
using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Snap.Ui.UiDomain
{
	public class FederElementImageItem
	{
		public string ResourceFileName { get; set; }
		public ETypeOfFederElement TypeOfFederElement { get; set; }
		public bool InArbeit { get; set; }

		public FederElementImageItem(ETypeOfFederElement typeOfFederElement, string resourceFileName, bool inArbeit)
		{
			TypeOfFederElement = typeOfFederElement;
			ResourceFileName = resourceFileName;
			InArbeit = inArbeit;
		}
	}
}
