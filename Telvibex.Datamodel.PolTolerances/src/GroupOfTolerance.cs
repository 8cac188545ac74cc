/*
 * Represents a tolerance group, adding only a free-text designation to what it inherits from
 * ObjBase.
 */
using Telvibex.Datamodel.Common;

namespace Telvibex.Datamodel.PolTolerances
{
    public class GroupOfTolerance : ObjBase
    {
        #region Private Variablen

        private string _designation;
        #endregion

        #region Public Eigenschaften

        public string Designation { get => _designation; set => _designation = value; }
        #endregion
    }
}
