/*
 * Builds chart curves that show how selected calculation results change when one design parameter
 * of a cloned snap-fit project is swept over a range around its current value. Picking an X
 * parameter clears the range, takes a fresh clone of the current project, derives lower and upper
 * bounds and a step count from the parameter's current value, and then recomputes one curve per
 * selected Y result. Each point comes from the OnGetYValue delegate, and GetYValue here writes the
 * x value into a project and runs the snap calculation for a single named result. Curves leave
 * only through OnDataPointsChanged and OnResultUnselected, so while these delegates are unassigned
 * every update is silently dropped. The bounds, step count, clone and validator are fields shared
 * by all paths, and every recalculation reads whatever range was last stored.
 */
using Telvibex.MVVM;
using Telvibex.LoggingService;
using Telvibex.VelvaTra.Logic.Snap;
using Telvibex.PrismServices;
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Graphics;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Ui.ItemViewModels;
using VelvaTra.Snap.Validation;
using Visiblox.Charts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using VelvaTra.Snap.Ui.UiDomain;
using VelvaTra.Snap.Ui.Provider;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain.Interfaces;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using System.Reflection;

namespace VelvaTra.Snap.Ui.ViewModels.Graphics
{
    /// <summary>
    /// View model for the dependency charts; the range fields below are only meaningful together,
    /// and a curve is produced only when lower bound, upper bound and step count all have values.
    /// </summary>
    public class AbhängigkeitsChartsViewModel : BaseViewmodel
    {
        private readonly ILoggingService _loggingService;
        /// <summary>
        /// Result choices for the Y axis; items are kept across refreshes by name, so their
        /// Selected flags survive changes of the spring element.
        /// </summary>
        private readonly ObservableCollection<YResultItem> _possibleYResultItems = new ObservableCollection<YResultItem>();
        /// <summary>
        /// Decides whether the elastic-modulus range is forced to fixed bounds and whether
        /// NotUseableParameterSelectedInDemoVersion can become true.
        /// </summary>
        private readonly SnapDemoVersionProvider _snapDemoVersionProvider;
        private ICommand _cmdYResultItemSelected;
        /// <summary>
        /// Rebuilt every time _snapProjectCloned is replaced, so manual bound entries are checked
        /// against the current spring element.
        /// </summary>
        private BaseFederElementInputValidation _federElementInputValidation;
        /// <summary>
        /// Upper end of the sweep; null means no range has been derived for the current X parameter
        /// yet.
        /// </summary>
        private double? _higherValue;
        /// <summary>
        /// Displayed step width, rounded to two decimals; CreateDataPoints computes its own
        /// unrounded step, so this value only feeds the bound limits below.
        /// </summary>
        private double _increment;
        private string _invalidInputsInfo;
        /// <summary>
        /// Lower end of the sweep; null means no range yet, just like _higherValue.
        /// </summary>
        private double? _lowerValue;
        private ObservableCollection<ChartXParameterItemViewModel> _possibleXItems = new ObservableCollection<ChartXParameterItemViewModel>();
        private ChartXParameterItemViewModel _selectedXItem;
        /// <summary>
        /// Project the ranges are read from; XParameterChanged replaces it with a new clone of the
        /// main project each time the X parameter changes.
        /// </summary>
        private SnapProject _snapProjectCloned;
        /// <summary>
        /// Number of intervals between the bounds, so a curve normally has this count plus one
        /// points; null blocks all curve updates.
        /// </summary>
        private int? _stepsCountXAxis;

        /// <summary>
        /// Both services are resolved once from the Prism container; logging calls elsewhere
        /// tolerate a missing logger through null-conditional calls.
        /// </summary>
        public AbhängigkeitsChartsViewModel()
        {
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            _snapDemoVersionProvider = PrismServiceManager.Instance.Resolve<SnapDemoVersionProvider>();
        }

        /// <summary>
        /// Created lazily on first access and reused afterwards; the command expects a YResultItem
        /// as parameter and ignores anything else.
        /// </summary>
        public ICommand CmdResultItemSelected => _cmdYResultItemSelected ?? (_cmdYResultItemSelected = new RelayCommand(CmdYResultItemSelected_Execute, CmdYResultItemSelected_CanExecute));

        /// <summary>
        /// Upper bound minus one increment, e.g. 25 - 1 = 24; null while _higherValue is null
        /// because nullable arithmetic lifts the null through.
        /// </summary>
        public double? FromMaximumValue
        {
            get
            {
                return _higherValue - Increment;
            }
        }

        /// <summary>
        /// Manually entered upper bound; a value that fails validation is dropped without being
        /// stored, and InvalidInputsInfo then holds the message.
        /// </summary>
        public double? HigherValue
        {
            get => _higherValue;
            set
            {
                if (TheValueIsValid(value))
                {
                    if (SetField(ref _higherValue, value, nameof(HigherValue)))
                    {
                        OnPropertyChanged(nameof(FromMaximumValue));
                        // Reuses the stored step count, so a wider range gives wider steps;
                        // Increment is not recomputed here and keeps the step of the last derived
                        // range.
                        UpdateDataPoints();
                    }
                }
            }
        }

        /// <summary>
        /// Raises change notifications for both derived bounds because each of them is computed
        /// from this value.
        /// </summary>
        public double Increment
        {
            get => _increment;
            set
            {
                if (SetField(ref _increment, value, nameof(Increment)))
                {
                    OnPropertyChanged(nameof(FromMaximumValue));
                    OnPropertyChanged(nameof(ToMinimumValue));
                }
            }
        }

        /// <summary>
        /// Validation message from the last check; empty or whitespace means the last entered bound
        /// was accepted.
        /// </summary>
        public string InvalidInputsInfo { get => _invalidInputsInfo; set => SetField(ref _invalidInputsInfo, value, nameof(InvalidInputsInfo)); }

        /// <summary>
        /// Manually entered lower bound; follows the same validate-store-recalculate path as
        /// HigherValue.
        /// </summary>
        public double? LowerValue
        {
            get => _lowerValue;
            set
            {
                if (TheValueIsValid(value))
                {
                    if (SetField(ref _lowerValue, value, nameof(LowerValue)))
                    {
                        OnPropertyChanged(nameof(ToMinimumValue));
                        UpdateDataPoints();
                    }
                }
            }
        }

        /// <summary>
        /// True only in the demo version and only for the elastic modulus and snap height
        /// parameters; the range is still derived, and for the modulus it is pinned to fixed
        /// bounds.
        /// </summary>
        public bool NotUseableParameterSelectedInDemoVersion => (_selectedXItem?.XParameterItem?.NameOf == "SekantenEModul" || _selectedXItem?.XParameterItem?.NameOf == "SchnappHöhe") && _snapDemoVersionProvider.IsDemoVersion;

        /// <summary>
        /// Receives each freshly computed curve with its X parameter and Y result; the list may be
        /// null when no points could be produced.
        /// </summary>
        public Action<List<DataPoint<double, double>>, XParameterItem, YResultItem> OnDataPointsChanged { get; set; }

        /// <summary>
        /// Supplies the y value for one x value; whoever assigns it decides which project is
        /// recalculated, and a null result removes that point from the curve.
        /// </summary>
        public Func<XParameterItem, YResultItem, double, double?> OnGetYValue { get; set; }

        /// <summary>
        /// Called before every recomputation of a curve and when the user deselects a result, so
        /// the receiver can discard the old series.
        /// </summary>
        public Action<YResultItem> OnResultUnselected { get; set; }

        /// <summary>
        /// Called before a new X parameter is processed, while the old range and clone are still in
        /// place.
        /// </summary>
        public Action OnXParameterChanging { get; set; }

        public ObservableCollection<ChartXParameterItemViewModel> PossibleXItems => _possibleXItems;

        public ObservableCollection<YResultItem> PossibleYResultItems => _possibleYResultItems;

        /// <summary>
        /// Setting a different, non-null item runs the full recalculation chain; setting null only
        /// stores it and leaves the old range fields as they were.
        /// </summary>
        public ChartXParameterItemViewModel SelectedXItem
        {
            get => _selectedXItem;
            set
            {
                if (SetField(ref _selectedXItem, value, nameof(SelectedXItem)))
                {
                    if (_selectedXItem != null)
                    {
                        // Invoked first, so the receiver can clear the chart before
                        // XParameterChanged pushes new curves through OnDataPointsChanged.
                        OnXParameterChanging?.Invoke();
                        // Derives the new range and recomputes every selected curve synchronously
                        // before the notifications below are raised.
                        XParameterChanged(_selectedXItem);
                        // The range fields were written directly, bypassing the bound setters, so
                        // the view learns about the new bounds only through these explicit
                        // notifications.
                        OnPropertyChanged(nameof(LowerValue));
                        OnPropertyChanged(nameof(HigherValue));
                        OnPropertyChanged(nameof(XValueFormat));
                        OnPropertyChanged(nameof(NotUseableParameterSelectedInDemoVersion));
                    }
                }
            }
        }

        /// <summary>
        /// Lower bound plus one increment, e.g. 15 + 1 = 16; null while _lowerValue is null.
        /// </summary>
        public double? ToMinimumValue
        {
            get
            {
                return _lowerValue + Increment;
            }
        }

        /// <summary>
        /// Display format of the selected parameter; null when nothing is selected.
        /// </summary>
        public string XValueFormat => _selectedXItem?.XParameterItem?.ValueFormat;

        /// <summary>
        /// Writes xValue into the matching property of the given project, then runs the snap
        /// calculation for a single result and returns its ValueVon; null on missing input, a
        /// failed calculation or an exception. The project is changed in place, so successive calls
        /// leave the last x value in it.
        /// </summary>
        public double? GetYValue(SnapProject projectCloneForCharts, YResultItem resultItem, XParameterItem paramItem, double xValue)
        {
            try
            {
                // Any missing argument ends the call before the project is touched.
                if (resultItem == null || paramItem == null || projectCloneForCharts == null)
                {
                    return null;
                }

                // Generic parameter names are tested before the type-specific branches; once a
                // branch matches, later branches are skipped, so a name not handled inside a
                // matching type branch leaves the project unchanged. A cast to the wrong element
                // type throws, is logged below, and yields null.
                if (paramItem.NameOf == "SekantenEModul")
                {
                    ((ISekantenModul)projectCloneForCharts.FederElement).SekantenEModul = (int)xValue;
                }
                else if (paramItem.NameOf == "ReibungsKoeffizient")
                {
                    // Values cast to int here and below are truncated, e.g. a modulus x value of
                    // 912.5 is written as 912.
                    projectCloneForCharts.FederElement.ReibungsKoeffizient = xValue;
                }
                else if (paramItem.NameOf == "SchnappHöhe")
                {
                    projectCloneForCharts.FederElement.SchnappHöhe = xValue;
                }
                else if (paramItem.NameOf == "FügeWinkel")
                {
                    projectCloneForCharts.FederElement.RastElement.FügeWinkel = xValue;
                }
                else if (paramItem.NameOf == "LöseWinkel")
                {
                    projectCloneForCharts.FederElement.RastElement.LöseWinkel = xValue;
                }
                else if (paramItem.NameOf == Domain.Definitions.CHART_X_PARAM_WULSTRASTE_WINKEL)
                {
                    // One x value drives both angles, matching the range derived from the release
                    // angle in UpdateTheDataPoints.
                    projectCloneForCharts.FederElement.RastElement.LöseWinkel = xValue;
                    projectCloneForCharts.FederElement.RastElement.FügeWinkel = xValue;
                }
                else if (paramItem.NameOf == "QuerkontraktionsZahl")
                {
                    ((IQuerkontraktion)projectCloneForCharts.FederElement).QuerkontraktionsZahl = xValue;
                }
                else if (paramItem.NameOf == "LastWippLänge")
                {
                    ((TorsionBase)projectCloneForCharts.FederElement).LastWippLänge = xValue;
                }
                else if (projectCloneForCharts.FederElement is TorsionBase && paramItem.NameOf == "RastWippLänge")
                {
                    ((TorsionBase)projectCloneForCharts.FederElement).RastWippLänge = xValue;
                }
                else if (projectCloneForCharts.FederElement is GeradeBiegeFeder && paramItem.NameOf == "RastWippLänge")
                {
                    ((GeradeBiegeFeder)projectCloneForCharts.FederElement).RastWippLänge = xValue;
                }
                else if (projectCloneForCharts.FederElement is BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme)
                {
                    // For this shape only the hook height can be swept; any other name falls
                    // through to the calculation with the current values.
                    var bf = (BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme)projectCloneForCharts.FederElement;

                    if (paramItem.NameOf == "HöheAmHaken")
                    {
                        bf.HöheAmHaken = xValue;
                    }
                }
                else if (projectCloneForCharts.FederElement is BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme)
                {
                    var bf = (BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme)projectCloneForCharts.FederElement;

                    if (paramItem.NameOf == "BreiteAmHaken")
                    {
                        bf.BreiteAmHaken = xValue;
                    }
                }
                else if (projectCloneForCharts.FederElement is BfQSchnittGestaltGleichbleibend_GleicheAbsätze)
                {
                    var bf = (BfQSchnittGestaltGleichbleibend_GleicheAbsätze)projectCloneForCharts.FederElement;

                    if (paramItem.NameOf == "AnzahlAbsätze")
                    {
                        bf.AnzahlAbsätze = (int)xValue;
                    }
                }
                else if (projectCloneForCharts.FederElement is BfQuerschnittGleichbleibendGekrümmt)
                {
                    var bf = (BfQuerschnittGleichbleibendGekrümmt)projectCloneForCharts.FederElement;

                    if (paramItem.NameOf == "BogenWinkel")
                    {
                        bf.BogenWinkel = xValue;
                    }
                    else if (paramItem.NameOf == "Radius")
                    {
                        bf.Radius = xValue;
                    }
                }
                else if (projectCloneForCharts.FederElement is BfQuerschnittGleichbleibend90GradAbgewinkelt)
                {
                    var bf = (BfQuerschnittGleichbleibend90GradAbgewinkelt)projectCloneForCharts.FederElement;

                    if (paramItem.NameOf == "Schenkellänge")
                    {
                        bf.Schenkellänge = xValue;
                    }
                }
                else if (paramItem.NameOf == "Torsionslänge")
                {
                    ((TorsionEinseitig)projectCloneForCharts.FederElement).Torsionslänge = xValue;
                }
                else if (paramItem.NameOf == "KleineTorsionslänge")
                {
                    ((TorsionZweiseitig)projectCloneForCharts.FederElement).KleineTorsionslänge = xValue;
                }
                else if (paramItem.NameOf == "GrosseTorsionslänge")
                {
                    ((TorsionZweiseitig)projectCloneForCharts.FederElement).GrosseTorsionslänge = xValue;
                }
                else if (projectCloneForCharts.FederElement is KugelGeschlossen kugelGeschlossen)
                {
                    // Delegated so the closed-sphere names stay together; names it does not know
                    // leave the project unchanged.
                    GetYValue_KugelGeschlossen(paramItem, xValue, kugelGeschlossen);
                }
                else if (projectCloneForCharts.FederElement is ZylinderGeschlitzt zylinderGeschlitzt)
                {
                    if (paramItem.NameOf == "SchaftHöhe")
                    {
                        zylinderGeschlitzt.SchaftHöhe = xValue;
                    }
                    else if (paramItem.NameOf == "AussenRadius")
                    {
                        zylinderGeschlitzt.AussenRadius = xValue;
                    }
                }
                else if (projectCloneForCharts.FederElement is ZylinderGeschlossen zylinderGeschlossen)
                {
                    // Covers both the inner and outer part of the closed cylinder, including their
                    // direction-dependent moduli.
                    GetYValue_ZylinderGeschlRastelementInnenteil(paramItem, xValue, zylinderGeschlossen);
                }

                // The calculation receives a list holding just this result, so only that value is
                // computed and read back.
                var resultList = CreateResultListWithOneItem(resultItem);
                // A false return means no usable result for this x value; the point is then
                // dropped from the curve.
                if (!LogicSchnappverbindung.SnapCalculation(projectCloneForCharts, resultList))
                {
                    return null;
                }
                // Only one entry was requested, so First is that result.
                return resultList.First().ValueVon as double?;
            }
            catch (System.Exception e)
            {
                // Errors are logged and turned into a null y value, so a single bad point does not
                // stop the curve.
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }

            return null;
        }

        /// <summary>
        /// First-time setup: fills both choice lists for the given clone and then marks every Y
        /// result as selected, so all curves appear once an X parameter is chosen.
        /// </summary>
        public void Init(SnapProject snapProjectCloned)
        {
            // Cleared before recollecting; the previously selected X item is still held in
            // _selectedXItem, so its name can be restored if the new list contains it.
            _possibleXItems.Clear();
            _snapProjectCloned = snapProjectCloned;
            _federElementInputValidation = BaseFederElementInputValidation.CreateInputValidationInstance(_snapProjectCloned.FederElement);

            // May trigger a full recalculation through the SelectedXItem setter when the earlier
            // parameter name still exists.
            ReCollectTheXParamItemViewModels_AndSelectTheLastOne(_snapProjectCloned.FederElement);
            ReCollectThePossibleYResultItemViewModels();

            // Runs after recollecting, so newly added results are selected too.
            _possibleYResultItems.ToList().ForEach(m => m.Selected = true);
        }

        /// <summary>
        /// Refreshes the choice lists after the material isotropy changes; unlike
        /// ProjectDataUpdated, it relies on a reselected X parameter for any recalculation.
        /// </summary>
        public void IsotropieChanged(SnapProject clonedSnapProject)
        {
            _snapProjectCloned = clonedSnapProject;
            this.InvalidInputsInfo = null;
            _federElementInputValidation = BaseFederElementInputValidation.CreateInputValidationInstance(_snapProjectCloned.FederElement);


            // The X list is rebuilt from the new element, so parameters that only exist for the
            // other isotropy state disappear or appear.
            this.ReCollectTheXParamItemViewModels_AndSelectTheLastOne(_snapProjectCloned?.FederElement);
            this.ReCollectThePossibleYResultItemViewModels();
        }

        /// <summary>
        /// Takes a new clone after the project data changed, rebuilds both choice lists and
        /// recalculates the curves with the current range.
        /// </summary>
        public void ProjectDataUpdated(SnapProject snapProjectCloned)
        {
            try
            {
                _snapProjectCloned = snapProjectCloned;
                InvalidInputsInfo = null;
                _federElementInputValidation = BaseFederElementInputValidation.CreateInputValidationInstance(_snapProjectCloned.FederElement);
                ReCollectTheXParamItemViewModels_AndSelectTheLastOne(_snapProjectCloned.FederElement);
                ReCollectThePossibleYResultItemViewModels();
                // Uses the stored range; does nothing if no X parameter has been selected yet.
                UpdateDataPoints();
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Empties both choice lists; setting SelectedXItem to null stores null without clearing
        /// the range fields.
        /// </summary>
        public void Reset()
        {
            _possibleXItems?.Clear();
            _possibleYResultItems?.Clear();

            SelectedXItem = null;
        }

        /// <summary>
        /// Produces a new curve when add is true and a range exists; when add is false it only
        /// notifies OnResultUnselected. dataPoints is null whenever nothing was produced.
        /// </summary>
        private void AddOrRemoveDataPoints(YResultItem resultItem, ChartXParameterItemViewModel paramItemViewModel, bool add, out List<DataPoint<double, double>> dataPoints)
        {
            dataPoints = null;

            try
            {
                // With add true but no range, neither branch runs and dataPoints stays null.
                if (add && _lowerValue.HasValue && _higherValue.HasValue && _stepsCountXAxis.HasValue)
                {
                    dataPoints = CreateDataPoints(paramItemViewModel?.XParameterItem, resultItem);
                }
                else if (!add)
                {
                    // Removal needs a result to name, so a null result produces no notification.
                    if (resultItem != null)
                    {
                        OnResultUnselected?.Invoke(resultItem);
                    }
                }
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Derives the range for bending-spring parameters; most use 10 steps around the value plus
        /// or minus a quarter, e.g. 20 gives 15 to 25 in steps of 1.
        /// </summary>
        private void Biegefeder_UpdateTheDataPoints(string nameOfParameter, FederElementBase federElement)
        {
            try
            {
                // This branch needs both the type and the name, so other names on such an element
                // continue to the shape-specific checks below.
                if (federElement is GeradeBiegeFeder geradeBiegefeder && nameOfParameter == "RastWippLänge")
                {
                    SetFromToAndUpdateDataPoints(geradeBiegefeder.RastWippLänge, 10, 4);
                }
                else if (federElement is BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme höhenBf)
                {
                    if (nameOfParameter == "HöheAmHaken")
                    {
                        SetFromToAndUpdateDataPoints(höhenBf.HöheAmHaken, 10, 4);
                    }
                    else if (nameOfParameter == "HöheAnEinspannstelle")
                    {
                        SetFromToAndUpdateDataPoints(höhenBf.HöheAnEinspannstelle, 10, 4);
                    }
                }
                else if (federElement is BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme breitenBf)
                {
                    if (nameOfParameter == "BreiteAmHaken")
                    {
                        SetFromToAndUpdateDataPoints(breitenBf.BreiteAmHaken, 10, 4);
                    }
                    else if (nameOfParameter == "BreitAnEinspannstelle")
                    {
                        SetFromToAndUpdateDataPoints(breitenBf.BreitAnEinspannstelle, 10, 4);
                    }
                }
                else if (federElement is BfQSchnittGestaltGleichbleibend_GleicheAbsätze absatzBf)
                {
                    if (nameOfParameter == "AnzahlAbsätze")
                    {
                        // The count of steps uses divisor 1 and 4 intervals: a count of 4 gives 0
                        // to 8 with x values 0, 2, 4, 6, 8.
                        SetFromToAndUpdateDataPoints(absatzBf.AnzahlAbsätze, 4, 1);
                    }
                    else if (nameOfParameter == "HöheAnEinspannstelle")
                    {
                        SetFromToAndUpdateDataPoints(absatzBf.HöheAnEinspannstelle, 10, 4);
                    }
                }
                else if (federElement is BfQuerschnittGleichbleibend90GradAbgewinkelt abgewinkeltBf)
                {
                    if (nameOfParameter == "Schenkellänge")
                    {
                        SetFromToAndUpdateDataPoints(abgewinkeltBf.Schenkellänge, 10, 4);
                    }
                }
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// A result can be toggled only after an X parameter exists, because a curve needs its
        /// range.
        /// </summary>
        private bool CmdYResultItemSelected_CanExecute(object obj)
        {
            return _selectedXItem != null;
        }

        /// <summary>
        /// Toggles one Y result: selecting computes and sends its curve, deselecting only notifies
        /// OnResultUnselected.
        /// </summary>
        private void CmdYResultItemSelected_Execute(object obj)
        {
            if (obj is YResultItem resultItem)
            {
                // The flag is flipped first, so AddOrRemoveDataPoints below sees the new state.
                resultItem.Selected = !resultItem.Selected;

                // When the range is still missing, the pushed curve is null.
                AddOrRemoveDataPoints(resultItem, _selectedXItem, resultItem.Selected, out var dataPoints);
                if (resultItem.Selected)
                {
                    OnDataPointsChanged?.Invoke(dataPoints, _selectedXItem?.XParameterItem, resultItem);
                }
            }
        }

        /// <summary>
        /// Walks x from the lower to the upper bound in equal steps and asks OnGetYValue for each
        /// y; points without a y value are skipped, so the list can be shorter than the step count
        /// plus one or empty.
        /// </summary>
        private List<DataPoint<double, double>> CreateDataPoints(XParameterItem parmItem, YResultItem resultItem)
        {
            try
            {
                if (!_lowerValue.HasValue || !_higherValue.HasValue || !_stepsCountXAxis.HasValue)
                {
                    return null;
                }
                var resultList = new List<DataPoint<double, double>>();
                // Unrounded step, e.g. (25 - 15) / 10 = 1, giving x = 15, 16, up to 25.
                var increment = (_higherValue.Value - _lowerValue.Value) / _stepsCountXAxis.Value;
                // Equal bounds, e.g. a current value of 0 or identical fixed bounds, would never
                // advance the loop, so no curve is returned.
                if (increment == 0)
                {
                    return null;
                }
                // Runs only while x stays within the upper bound; when the bounds are in reverse
                // order the loop body never runs and the list is empty.
                for (double xValue = _lowerValue.Value; xValue <= _higherValue.Value; xValue = xValue + increment)
                {
                    // Without an assigned OnGetYValue every y is null and the list stays empty.
                    var yValue = this.OnGetYValue?.Invoke(parmItem, resultItem, xValue);
                    if (yValue.HasValue)
                    {
                        var dataPoint = new DataPoint<double, double>(xValue, yValue.Value);
                        resultList.Add(dataPoint);
                    }
                }
                return resultList;
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }

            return null;
        }

        /// <summary>
        /// Builds the Y choices for the spring element; insertions at index 1 place each force
        /// right after the joining force, so the last one inserted comes first. A torsion spring
        /// with a non-bead catch element yields joining force, deflection force, release force,
        /// strain.
        /// </summary>
        private List<YResultItem> CreatePossibleYResultItemViewModels(FederElementBase federElementBase)
        {
            var result = new List<YResultItem>();

            try
            {
                // The joining force is always offered; each Name is later passed to the
                // calculation as the result name.
                result.Add(new YResultItem { KlarText = Resources.Fügekraft, Name = "Fügekraft", Unit = "N" });

                // Edge-fibre strain is only offered for these spring families.
                if (federElementBase is BiegeFeder || federElementBase is TorsionBase || federElementBase is KugelGeschlossen || federElementBase is ZylinderGeschlitzt)
                {
                    result.Add(new YResultItem { KlarText = Resources.maximale_Randfaserdehnung, Name = "MaxRandfaserDehnung %", Unit = "%" });
                }

                // The release force is skipped for the bead catch type, whose chart parameter sets
                // both angles together.
                if (federElementBase.RastElement != null)
                {
                    if (federElementBase.RastElement?.TypeOfRastelement != Domain.Definitions.ETypeOfRastelement.Wulstraste)
                    {
                        result.Insert(1, new YResultItem { KlarText = Resources.Lösekraft, Name = "Lösekraft", Unit = "N" });
                    }
                }

                // Inserted after the release force, so it ends up in front of it.
                if (federElementBase is TorsionBase)
                {
                    result.Insert(1, new YResultItem { KlarText = Resources.Auslenkkraft_für_Kippbewegung, Name = "AuslenkkraftFürKippbewegung", Unit = "N" });
                }

                // These spring families get the release force added by type, independent of the
                // catch element test above.
                if (federElementBase is KugelGeschlossen)
                {
                    result.Insert(1, new YResultItem { KlarText = Resources.Lösekraft, Name = "Lösekraft", Unit = "N" });
                }
                else if (federElementBase is ZylinderGeschlitzt)
                {
                    result.Insert(1, new YResultItem { KlarText = Resources.Lösekraft, Name = "Lösekraft", Unit = "N" });
                }
                else if (federElementBase is ZylinderGeschlossen zylinderGeschlossen)
                {
                    // Circumferential strain and compression are offered only for parts that are
                    // not of a metal material, one check per part.
                    if (!zylinderGeschlossen.AussenTeil.IsMetallWerkstoff())
                    {
                        result.Add(new YResultItem { KlarText = Resources.Umfangsdehnung, Name = "UmfangsDehnung %", Unit = "%" });
                    }
                    if (!zylinderGeschlossen.InnenTeil.IsMetallWerkstoff())
                    {
                        result.Add(new YResultItem { KlarText = Resources.Umfangsstauchung, Name = "UmfangsStauchung %", Unit = "%" });
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Wraps the chosen result name in a one-entry list, the form the snap calculation fills
        /// with its values.
        /// </summary>
        private List<VelvaTra.Shared.Common.Result> CreateResultListWithOneItem(YResultItem resultItem)
        {
            return new List<VelvaTra.Shared.Common.Result>() { new VelvaTra.Shared.Common.Result { Name = resultItem.Name } };
        }

        /// <summary>
        /// Curved bending springs sweep arc angle or radius by plus or minus a quarter in 10 steps.
        /// </summary>
        private void GekrümmteBiegefeder_UpdateTheDataPoints(string nameOfParameter, GekrümmteBiegeFeder biegeFeder)
        {
            try
            {
                if (nameOfParameter == "BogenWinkel")
                {
                    SetFromToAndUpdateDataPoints(biegeFeder.BogenWinkel, 10, 4);
                }
                else if (nameOfParameter == "Radius")
                {
                    SetFromToAndUpdateDataPoints(biegeFeder.Radius, 10, 4);
                }
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Writes the x value into the closed-sphere geometry field named by the parameter; other
        /// names are ignored.
        /// </summary>
        private void GetYValue_KugelGeschlossen(XParameterItem paramItem, double xValue, KugelGeschlossen kugelGeschlossen)
        {
            if (paramItem.NameOf == "AussenRadius")
            {
                kugelGeschlossen.AussenRadius = xValue;
            }
            else if (paramItem.NameOf == "InnenRadius")
            {
                kugelGeschlossen.InnenRadius = xValue;
            }
            else if (paramItem.NameOf == "KugelDurchmesser")
            {
                kugelGeschlossen.KugelDurchmesser = xValue;
            }
            else if (paramItem.NameOf == "ÖffnungsHöhe")
            {
                kugelGeschlossen.ÖffnungsHöhe = xValue;
            }
        }

        /// <summary>
        /// Routes closed-cylinder names to the inner or outer part; modulus values are truncated to
        /// int before being set.
        /// </summary>
        private void GetYValue_ZylinderGeschlRastelementInnenteil(XParameterItem paramItem, double xValue, ZylinderGeschlossen zylinderGeschlossen)
        {
            if (paramItem.NameOf == "Innenteil.InnenDurchmesser")
            {
                zylinderGeschlossen.InnenTeil.InnenDurchmesser = xValue;
            }
            else if (paramItem.NameOf == "Außenteil.AussenDurchmesser")
            {
                zylinderGeschlossen.AussenTeil.AussenDurchmesser = xValue;
            }
            else if (paramItem.NameOf == "Außenteil.SekantenEModul")
            {
                // The moduli go through setter methods of the part, not through direct properties.
                zylinderGeschlossen.AussenTeil.SetRechnEModul((int)xValue);
            }
            else if (paramItem.NameOf == "Innenteil.SekantenEModul")
            {
                zylinderGeschlossen.InnenTeil.SetRechnEModul((int)xValue);
            }
            else if (paramItem.NameOf == "Innenteil.SekantenEModul_Achsrichtung")
            {
                zylinderGeschlossen.InnenTeil.SetSekantenModulAxial((int)xValue);
            }
            else if (paramItem.NameOf == "Innenteil.SekantenEModul_Umfangsrichtung")
            {
                zylinderGeschlossen.InnenTeil.SetSekantenModulUmfang((int)xValue);
            }
            else if (paramItem.NameOf == "Außenteil.SekantenEModul_Achsrichtung")
            {
                zylinderGeschlossen.AussenTeil.SetSekantenModulAxial((int)xValue);
            }
            else if (paramItem.NameOf == "Außenteil.SekantenEModul_Umfangsrichtung")
            {
                zylinderGeschlossen.AussenTeil.SetSekantenModulUmfang((int)xValue);
            }
        }

        /// <summary>
        /// Sphere ranges: Poisson's ratio uses 20 steps and plus or minus a quarter, e.g. 0.4 gives
        /// 0.3 to 0.5 in steps of 0.01.
        /// </summary>
        private void KugelGeschlossen_UpdateTheDataPoints(string nameOfParameter, KugelGeschlossen federElementKugelGeschlossen)
        {
            try
            {
                if (nameOfParameter == "QuerkontraktionsZahl")
                {
                    SetFromToAndUpdateDataPoints(federElementKugelGeschlossen.QuerkontraktionsZahl, 20, 4);
                }
                if (nameOfParameter == "AussenRadius")
                {
                    SetFromToAndUpdateDataPoints(federElementKugelGeschlossen.AussenRadius, 10, 4);
                }
                if (nameOfParameter == "InnenRadius")
                {
                    SetFromToAndUpdateDataPoints(federElementKugelGeschlossen.InnenRadius, 10, 4);
                }
                if (nameOfParameter == "KugelDurchmesser")
                {
                    // Diameter and opening height vary only by a sixteenth, e.g. 32 gives 30 to 34
                    // with a step of 0.4.
                    SetFromToAndUpdateDataPoints(federElementKugelGeschlossen.KugelDurchmesser, 10, 16);
                }
                if (nameOfParameter == "ÖffnungsHöhe")
                {
                    SetFromToAndUpdateDataPoints(federElementKugelGeschlossen.ÖffnungsHöhe, 10, 16);
                }
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Syncs the Y choices with the current element by name: missing names are added, vanished
        /// names removed, and items that stay keep their object and Selected flag.
        /// </summary>
        private void ReCollectThePossibleYResultItemViewModels()
        {
            try
            {
                var actuallyNames = _possibleYResultItems.Select(x => x.Name).ToList();
                var newlyFiltered = CreatePossibleYResultItemViewModels(_snapProjectCloned.FederElement);
                // Names in the new list but not in the current one; new items keep the Selected
                // value a fresh YResultItem has, since only Init selects everything.
                var newlySelectedNames = newlyFiltered.Select(x => x.Name).Except(actuallyNames).ToList();
                var newlyRemovedNames = actuallyNames.Except(newlyFiltered.Select(x => x.Name)).ToList();

                // Single requires each name to occur once in the new list; otherwise it throws and
                // the exception is logged below.
                foreach (string newName in newlySelectedNames)
                {
                    _possibleYResultItems.Add(newlyFiltered.Single(m => m.Name == newName));
                }
                // Removal looks the item up by name in the current collection, so only names
                // present there are removed.
                foreach (string removeName in newlyRemovedNames)
                {
                    var itemToRemove = _possibleYResultItems.Single(x => x.Name == removeName);
                    _possibleYResultItems.Remove(itemToRemove);
                }
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Rebuilds the X choices from the element's parameter list and selects again the parameter
        /// with the same name, if it still exists.
        /// </summary>
        private void ReCollectTheXParamItemViewModels_AndSelectTheLastOne(FederElementBase federElement)
        {
            try
            {
                // Captured before clearing, because the old view model object is replaced by a new
                // one below.
                var nameActuallySelected = this._selectedXItem?.XParameterItem?.NameOf;
                // Cleared even when the element is null, leaving an empty list.
                _possibleXItems.Clear();
                if (federElement == null)
                {
                    return;
                }

                // Each parameter item gets a new wrapping view model, so the reselection below
                // assigns a different object than before.
                var filteredList = federElement.GetXParameterList();
                foreach (var item in filteredList)
                {
                    ChartXParameterItemViewModel offer = new ChartXParameterItemViewModel();
                    offer.XParameterItem = item;
                    _possibleXItems.Add(offer);
                }
                //StartwertSetzen
                if (!string.IsNullOrWhiteSpace(nameActuallySelected))
                {
                    // Goes through the setter, which recalculates the curves when it sees a
                    // change; no match assigns null, which skips the recalculation.
                    SelectedXItem = _possibleXItems.SingleOrDefault(m => m.XParameterItem?.NameOf == nameActuallySelected);
                }
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Derives a symmetric range of value plus or minus value divided by partVorUndNach,
        /// optionally overridden by fixed bounds, then stores the step count and recalculates.
        /// Example: 20 with 10 steps and divisor 4 gives 15 to 25 and Increment 1.
        /// </summary>
        private void SetFromToAndUpdateDataPoints(double? value, int stepsCountXAxis, int partVorUndNach, Func<(double from, double to)> onDemoVersionValues = null)
        {
            try
            {
                if (value == null)
                {
                    return;
                }

                // Nullable arithmetic; value is non-null here, so both bounds get values.
                this._lowerValue = value - value / partVorUndNach;
                this._higherValue = value + value / partVorUndNach;

                // Fixed bounds replace the derived ones, e.g. the demo modulus range of 900 to
                // 1400.
                var demoValues = onDemoVersionValues?.Invoke();
                if (demoValues != null)
                {
                    this._lowerValue = demoValues.Value.from;
                    this._higherValue = demoValues.Value.to;
                }

                // Stored before the increment, since UpdateDataPoints needs all three range
                // fields.
                _stepsCountXAxis = stepsCountXAxis;
                // Rounded to two decimals for the bound limits only, e.g. 0.35 with 20 steps gives
                // a real step of 0.00875 but Increment 0.01.
                this.Increment = Math.Round(((_higherValue.Value - _lowerValue.Value) / stepsCountXAxis), 2);

                // The range fields were set directly, so this call is what recomputes the selected
                // curves.
                UpdateDataPoints();
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Same as the overload above but with separate divisors below and above; a divisor of 0
        /// keeps that bound at the value, e.g. 40 with 0 and 8 gives 40 to 45 in steps of 0.5.
        /// </summary>
        private void SetFromToAndUpdateDataPoints(double? value, int stepsCountXAxis, int partVor, int partNach, Func<(double from, double to)> onDemoVersionValues = null)
        {
            try
            {
                if (value == null)
                {
                    return;
                }

                // The zero test also prevents a division by zero on the lower side.
                if (partVor != 0)
                {
                    this._lowerValue = value - (value / partVor);
                }
                else
                {
                    this._lowerValue = value;
                }

                if (partNach != 0)
                {
                    this._higherValue = value + (value / partNach);
                }
                else
                {
                    this._higherValue = value;
                }

                var demoValues = onDemoVersionValues?.Invoke();
                if (demoValues != null)
                {
                    this._lowerValue = demoValues.Value.from;
                    this._higherValue = demoValues.Value.to;
                }

                _stepsCountXAxis = stepsCountXAxis;
                this.Increment = Math.Round(((_higherValue.Value - _lowerValue.Value) / stepsCountXAxis), 2);

                UpdateDataPoints();
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Validates a manually entered bound by writing it temporarily into the validator under
        /// the selected parameter name and running the full validation; without a selected
        /// parameter every value is rejected.
        /// </summary>
        private bool TheValueIsValid(object value)
        {
            if (string.IsNullOrWhiteSpace(_selectedXItem?.XParameterItem?.NameOf))
            {
                return false;
            }

            var nameToValidate = _selectedXItem.XParameterItem.NameOf;
            // The temporary value replaces the previous one, so entering the upper bound after the
            // lower one checks only the most recent entry.
            _federElementInputValidation.SetInputsValueTemporär(nameToValidate, value);
            InvalidInputsInfo = _federElementInputValidation.InputsValidation();

            // Any non-empty message means the value is rejected and the setter does not store it.
            return string.IsNullOrWhiteSpace(this.InvalidInputsInfo);
        }

        /// <summary>
        /// Torsion ranges are derived with independent if statements, since the names are distinct
        /// only one of them applies.
        /// </summary>
        private void Torsion_UpdateTheDataPoints(FederElementBase federElement, string nameOfParameter, TorsionBase federElementTorsion)
        {
            try
            {
                if (nameOfParameter == "QuerkontraktionsZahl")
                {
                    SetFromToAndUpdateDataPoints(federElementTorsion.QuerkontraktionsZahl, 20, 4);
                }
                if (nameOfParameter == "Torsionslänge")
                {
                    // For a one-sided torsion spring this is its length; otherwise the cast yields
                    // null and the range method returns without changing anything.
                    SetFromToAndUpdateDataPoints((federElementTorsion as TorsionEinseitig)?.Torsionslänge, 10, 4);
                }
                if (nameOfParameter == "LastWippLänge")
                {
                    SetFromToAndUpdateDataPoints(federElementTorsion.LastWippLänge, 10, 4);
                }
                if (nameOfParameter == "RastWippLänge")
                {
                    SetFromToAndUpdateDataPoints(federElementTorsion.RastWippLänge, 10, 4);
                }
                // The short and long torsion lengths exist only on the two-sided variant.
                if (federElement is TorsionZweiseitig torsionZweiseitig)
                {
                    if (nameOfParameter == "KleineTorsionslänge")
                    {
                        SetFromToAndUpdateDataPoints(torsionZweiseitig.KleineTorsionslänge, 10, 4);
                    }
                    if (nameOfParameter == "GrosseTorsionslänge")
                    {
                        SetFromToAndUpdateDataPoints(torsionZweiseitig.GrosseTorsionslänge, 10, 4);
                    }
                }
            }
            catch(System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Recomputes every selected curve with the stored range: for each result the receiver is
        /// first told to drop the old series, then the new one is created and sent.
        /// </summary>
        private void UpdateDataPoints()
        {
            try
            {
                if (!_lowerValue.HasValue || !_higherValue.HasValue || !_stepsCountXAxis.HasValue)
                {
                    return;
                }

                // Copied into a list first so the Selected flags are read once before the
                // callbacks run.
                var selectedItems = _possibleYResultItems.Where(m => m.Selected).ToList();
                foreach (var yResultItem in selectedItems)
                {
                    // The output of the removal call is always null; the call only triggers
                    // OnResultUnselected.
                    AddOrRemoveDataPoints(yResultItem, _selectedXItem, false, out var outPoints);
                    AddOrRemoveDataPoints(yResultItem, _selectedXItem, true, out var newPoints);
                    // Sent even when the new curve is null, so the receiver sees the failed
                    // update.
                    OnDataPointsChanged?.Invoke(newPoints, _selectedXItem?.XParameterItem, yResultItem);
                }
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Picks the range rule for the selected parameter: shared parameter names first, then a
        /// helper per spring family for the family-specific names.
        /// </summary>
        private void UpdateTheDataPoints(FederElementBase federElement, string nameOfParameter)
        {
            try
            {
                // Friction uses 20 steps and plus or minus a quarter of the current value.
                if (nameOfParameter == "ReibungsKoeffizient")
                {
                    SetFromToAndUpdateDataPoints(federElement?.ReibungsKoeffizient, 20, 4);
                }
                else if (nameOfParameter == "SekantenEModul")
                {
                    if (_snapDemoVersionProvider.IsDemoVersion)
                    {
                        // In the demo version the modulus range is fixed to 900 to 1400, which
                        // with 20 steps gives a step of 25.
                        SetFromToAndUpdateDataPoints((double?)((ISekantenModul)federElement)?.SekantenEModul, 20, 4, onDemoVersionValues: () => { return (900, 1400); });
                    }
                    else
                    {
                        SetFromToAndUpdateDataPoints((double?)((ISekantenModul)federElement)?.SekantenEModul, 20, 4);
                    }
                }
                else if (nameOfParameter == "SchnappHöhe")
                {
                    SetFromToAndUpdateDataPoints(federElement?.SchnappHöhe, 10, 4);
                }
                else if (nameOfParameter == "FügeWinkel")
                {
                    // Angles vary by an eighth, e.g. 30 degrees gives 26.25 to 33.75 with a step
                    // of 0.75.
                    SetFromToAndUpdateDataPoints(federElement?.RastElement?.FügeWinkel, 10, 8);
                }
                else if (nameOfParameter == "LöseWinkel")
                {
                    SetFromToAndUpdateDataPoints(federElement?.RastElement?.LöseWinkel, 10, 8);
                }
                else if (nameOfParameter == Domain.Definitions.CHART_X_PARAM_WULSTRASTE_WINKEL)
                {
                    // The bead catch parameter starts from the release angle, because GetYValue
                    // writes the same x value into both angles.
                    SetFromToAndUpdateDataPoints(federElement?.RastElement?.LöseWinkel, 10, 8);
                }
                else if (federElement is KugelGeschlossen kugelGeschlossen)
                {
                    KugelGeschlossen_UpdateTheDataPoints(nameOfParameter, kugelGeschlossen);
                }
                else if (federElement is ZylinderGeschlitzt zylinderGeschlitzt)
                {
                    ZylinderGeschlitzt_UpdateTheDataPoints(nameOfParameter, zylinderGeschlitzt);
                }
                else if (federElement is GeradeBiegeFeder geradeBiegefeder)
                {
                    Biegefeder_UpdateTheDataPoints(nameOfParameter, geradeBiegefeder);
                }
                else if (federElement is GekrümmteBiegeFeder gekrümmteBiegefeder)
                {
                    GekrümmteBiegefeder_UpdateTheDataPoints(nameOfParameter, gekrümmteBiegefeder);
                }
                else if (federElement is TorsionBase torsionFeder)
                {
                    Torsion_UpdateTheDataPoints(federElement, nameOfParameter, torsionFeder);
                }
                else if (federElement is ZylinderGeschlossen zylinderGeschlossen)
                {
                    Zylindergeschlossen_UpdateTheDataPoints(nameOfParameter, zylinderGeschlossen);
                }
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Resets the range, replaces the clone with a fresh copy of the main project, marks the
        /// chosen parameter as selected and derives a new range, which in turn recalculates the
        /// curves.
        /// </summary>
        private void XParameterChanged(ChartXParameterItemViewModel xParameterItemViewModel)
        {
            try
            {
                // Clearing all three range fields first means no curve is computed from the old
                // parameter's bounds if the new range cannot be derived.
                _lowerValue = default(double?);
                _stepsCountXAxis = default(int?);
                _higherValue = default(double?);

                if (xParameterItemViewModel == null)
                {
                    return;
                }

                // A new clone is taken from the main project, so values written into an earlier
                // clone by GetYValue do not shift the new range.
                _snapProjectCloned = ProjectViewModel.Instance.Project.Clone();
                _federElementInputValidation = BaseFederElementInputValidation.CreateInputValidationInstance(_snapProjectCloned.FederElement);
                // Exactly one X parameter item carries the Selected flag afterwards.
                _possibleXItems.ToList().ForEach(x => x.XParameterItem.Selected = false);
                xParameterItemViewModel.XParameterItem.Selected = true;

                // The range is derived from the fresh clone's current value of this parameter.
                UpdateTheDataPoints(_snapProjectCloned.FederElement, xParameterItemViewModel.XParameterItem.NameOf);
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Slotted-cylinder ranges: Poisson's ratio in 20 steps, outer radius and shank height in
        /// 10 steps, each plus or minus a quarter.
        /// </summary>
        private void ZylinderGeschlitzt_UpdateTheDataPoints(string nameOfParameter, ZylinderGeschlitzt federElementZylinderGeschlitzt)
        {
            try
            {
                if (nameOfParameter == "QuerkontraktionsZahl")
                {
                    SetFromToAndUpdateDataPoints(federElementZylinderGeschlitzt.QuerkontraktionsZahl, 20, 4);
                }
                if (nameOfParameter == "AussenRadius")
                {
                    SetFromToAndUpdateDataPoints(federElementZylinderGeschlitzt.AussenRadius, 10, 4);
                }
                if (nameOfParameter == "SchaftHöhe")
                {
                    SetFromToAndUpdateDataPoints(federElementZylinderGeschlitzt.SchaftHöhe, 10, 4);
                }
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Closed-cylinder ranges grow only upward, from the current value to an eighth above it,
        /// in 10 steps.
        /// </summary>
        private void Zylindergeschlossen_UpdateTheDataPoints(string nameOfParameter, ZylinderGeschlossen federElement)
        {
            try
            {
                if (nameOfParameter == "Innenteil.InnenDurchmesser")
                {
                    // 1. Fall: vom Außendurchmesser ausgehen
                    var innenDurchmesser = federElement.InnenTeil.InnenDurchmesser.Value;
                    // A zero start value would give equal bounds and no curve, so half the gap
                    // between the part's outer and inner diameter is used instead, e.g. 20 and 0
                    // give 10.
                    if (Math.Abs(innenDurchmesser) < 0.0001)
                    {
                        var diff = federElement.InnenTeil.AussenDurchmesser.Value - federElement.InnenTeil.InnenDurchmesser.Value;
                        innenDurchmesser = diff / 2;
                    }

                    // With the start value 10 the range is 10 to 11.25 in steps of 0.125, rounded
                    // to 0.13 for Increment.
                    SetFromToAndUpdateDataPoints(innenDurchmesser, 10, 0, 8);
                }
                else if (nameOfParameter == "Außenteil.AussenDurchmesser")
                {
                    var durchmesser = federElement.AussenTeil.AussenDurchmesser.Value;
                    SetFromToAndUpdateDataPoints(durchmesser, 10, 0, 8);
                }
                else if (nameOfParameter == "Außenteil.SekantenEModul")
                {
                    SetFromToAndUpdateDataPoints(federElement.AussenTeil.GetRechnEModul(), 10, 0, 8);
                }
                else if (nameOfParameter == "Innenteil.SekantenEModul")
                {
                    SetFromToAndUpdateDataPoints(federElement.InnenTeil.GetRechnEModul(), 10, 0, 8);
                }
                else if (nameOfParameter == "Innenteil.SekantenEModul_Achsrichtung")
                {
                    SetFromToAndUpdateDataPoints(federElement.InnenTeil.GetSekantenModulAxial(), 10, 0, 8);
                }
                else if (nameOfParameter == "Innenteil.SekantenEModul_Umfangsrichtung")
                {
                    SetFromToAndUpdateDataPoints(federElement.InnenTeil.GetSekantenModulUmfang(), 10, 0, 8);
                }
                else if (nameOfParameter == "Außenteil.SekantenEModul_Achsrichtung")
                {
                    SetFromToAndUpdateDataPoints(federElement.AussenTeil.GetSekantenModulAxial(), 10, 0, 8);
                }
                else if (nameOfParameter == "Außenteil.SekantenEModul_Umfangsrichtung")
                {
                    SetFromToAndUpdateDataPoints(federElement.AussenTeil.GetSekantenModulUmfang(), 10, 0, 8);
                }
            }
            catch (System.Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
            }
        }
    }
}
