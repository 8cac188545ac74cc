/*
 * Pairs an ETypeOfQuerschnitt value with a resource file name; both are set by the constructor and
 * stay writable afterwards.
 */
using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Snap.Ui.UiDomain
{
	public class QuerschnittImageItem
	{
		public string ResourceFileName { get; set; }
		public ETypeOfQuerschnitt TypeOfQuerschnitt { get; set; }

		public QuerschnittImageItem(ETypeOfQuerschnitt typeOfQuerschnitt, string resourceFileName)
		{
			TypeOfQuerschnitt = typeOfQuerschnitt;
			ResourceFileName = resourceFileName;
		}
	}
}
