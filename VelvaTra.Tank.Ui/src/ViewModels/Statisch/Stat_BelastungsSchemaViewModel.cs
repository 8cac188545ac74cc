/*
 * Backs the static load-schedule dialog. It copies the project's static load data into an editable
 * list and keeps a separate deep snapshot of that data as it was when the dialog opened, so the
 * caller can compare before and after. It also holds the chosen fill height, which passes the
 * demo-version limit check whenever it is set, including in the constructor.
 */
#region Using Directives

using Telvibex.MVVM;
using Telvibex.PrismServices;

using Newtonsoft.Json;

using VelvaTra.Tank.Domain.BelastungData;
using VelvaTra.Tank.Ui.Shared;
using VelvaTra.Tank.Ui.Shared.DomainItems;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;

#endregion

namespace VelvaTra.Tank.Ui.ViewModels.Statisch
{
   public class Stat_BelastungsSchemaViewModel : BaseViewmodel
   {
      #region Instance Fields

      private readonly DmiProject _dmiProject;
      private readonly List<StatBelastungData> _originalData;
      private readonly TankDemoVersionProvider _tankDemoVersionProvider;

      private RenderTargetBitmap _chartImageSource;
      private List<StatBelastungData> _belastungsDaten = [];
      private int? _statischeFüllstandshöhe;

      #endregion

      #region Construction

      public Stat_BelastungsSchemaViewModel(DmiProject dmiProject)
      {
         _dmiProject = dmiProject;
         _tankDemoVersionProvider = PrismServiceManager.Instance.Resolve<TankDemoVersionProvider>();

         var belastungsdaten = _dmiProject.BelastungStatisch?.GetBelastungsDaten();

         // The list is filled in place, so the dialog edits the same data item objects the project
         // returned, while the list itself is separate from the project's.
         if (belastungsdaten != null)
         {
            BelastungsDaten.AddRange(belastungsdaten);
         }

         // The initial fill height comes from the first load entry and is null when there are no
         // entries; it goes through the property setter and so through the demo-version check.
         StatischeFüllstandshöhe = _belastungsDaten?.FirstOrDefault()?.Füllhöhe;

         // Serialising and deserialising the list produces new objects, so later edits to the
         // dialog's items do not alter this snapshot used by the caller's change comparison.
         _originalData = JsonConvert.DeserializeObject<List<StatBelastungData>>(JsonConvert.SerializeObject(belastungsdaten));
      }

      #endregion

      #region Properties

      public List<StatBelastungData> BelastungsDaten
      {
         get => _belastungsDaten;
         set => SetField(ref _belastungsDaten, value);
      }
      public RenderTargetBitmap ChartImageSource
      {
         get => _chartImageSource;
         set => SetField(ref _chartImageSource, value);
      }
      public List<StatBelastungData> OriginalData => _originalData;
      public int? StatischeFüllstandshöhe
      {
         get => _statischeFüllstandshöhe;
         set
         {
            // If the provider is not resolved, the comparison with false fails and the entered
            // value is stored unchanged. If the check returns false, the height it supplies in
            // newHeight is stored instead of the entered one.
            if (_tankDemoVersionProvider?.CheckMaximaleFüllhöheAgainstDemoVersion(value, out int newHeight) == false)
            {
               SetField(ref _statischeFüllstandshöhe, newHeight);
            }
            else
            {
               SetField(ref _statischeFüllstandshöhe, value);
            }
         }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Replaces the contents of the existing list instance without raising PropertyChanged; null
      /// or empty input leaves the list empty.
      /// </summary>
      public void UpdateData(List<StatBelastungData> data)
      {
         _belastungsDaten.Clear();

         if (data != null && data.Any())
         {
            _belastungsDaten.AddRange(data);
         }
      }

      #endregion
   }
}
