/*
 * Mostly static factory switches turn a nullable spring-element or cross-section enum into a
 * domain object, view or window, and return null for a missing value or an unlisted case. The
 * per-type view builders create the view, build its view model from the domain object cast to the
 * expected subtype and the shared CalculationParameters, initialise it, and then assign it as
 * DataContext. CreateContentViewOfOtherInputData relies on that last step to read the view model
 * back from the view. Snap-element image view models live in static lists filled by
 * CreateRastelementImageItems and CreateSnapImageItems, and the instance lookups read those same
 * lists, so the lists must be filled before a snap-element control is built. The lazily created
 * Instance also resolves the logging service. The dialog methods open modal windows owned by the
 * main window and report accepted values through a callback and a returned input record, or return
 * null on cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telvibex.Common.Logics;
using static Telvibex.Common.Logics.Deformationskennwerte;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using Telvibex.VelvaTra.Logic;
using VelvaTra.Language.Properties;
using VelvaTra.Shared.Wpf.Deformation.ViewModels;
using VelvaTra.Shared.Wpf.Deformation.Views;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Ui.ItemViewModels;
using VelvaTra.Snap.Ui.UiDomain;
using VelvaTra.Snap.Ui.ViewModels.Calculations;
using VelvaTra.Snap.Ui.ViewModels.FederElement.BF;
using VelvaTra.Snap.Ui.ViewModels.FederElement.KugelSnap;
using VelvaTra.Snap.Ui.ViewModels.FederElement.TF;
using VelvaTra.Snap.Ui.ViewModels.FederElement.ZylinderSnap;
using VelvaTra.Snap.Ui.ViewModels.FederElement.ZylinderSnap.Geschlossen;
using VelvaTra.Snap.Ui.Views.Calculations;
using VelvaTra.Snap.Ui.Views.FederElement;
using VelvaTra.Snap.Ui.Views.FederElement.BF;
using VelvaTra.Snap.Ui.Views.FederElement.KugelSnap;
using VelvaTra.Snap.Ui.Views.FederElement.TF;
using VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap;
using VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap.Geschlossen;
using VelvaTra.Snap.Ui.Views.Querschnitte;
using VelvaTra.Snap.Ui.Views.Querschnitte.BF;
using VelvaTra.Snap.Ui.Views.Querschnitte.TF;
using VelvaTra.Snap.Ui.Views.Rastelemente;
using System.Windows;
using System.Windows.Controls;
using VelvaTra.Snap.Ui.Interfaces;
using static VelvaTra.Snap.Domain.Definitions;
using static Telvibex.Common.Logics.LogicDefinitions;

namespace VelvaTra.Snap.Ui;

/// <summary>
/// The stateless factories are static, while the image lookups and dialog methods are instance
/// members reached through the Instance property.
/// </summary>
public class SnapUiHelper
{
    #region FEDERELEMENT

    /// <summary>
    /// Both torsion types share TfResultView, all six bending types share BfResultView, and the two
    /// closed-cylinder types share one view. The readOnly flag is copied to the view's ReadOnly
    /// property. A null type, or any enum value not listed, gives null.
    /// </summary>
    public static UserControl? CreateContentOfHinweiseUndErgebnisse(ETypeOfFederElement? typeOfFederElement, bool readOnly  )
    {
        if (!typeOfFederElement.HasValue) 
            return null;
        
        switch (typeOfFederElement.Value)
        {
            case ETypeOfFederElement.ZweiseitigeTorsionsfeder:
                case ETypeOfFederElement.EinseitigeTorsionsfeder:
                    return new TfResultView {ReadOnly = readOnly};
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße:
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme:
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme:
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen:
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt:
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt:
                    return new BfResultView {ReadOnly = readOnly};                    
                case ETypeOfFederElement.KugelGeschlossen:
                    return new KugelResultView{ReadOnly = readOnly};
                case ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt:
                    return new ZylinderGeschlitztResultView{ReadOnly = readOnly};
                case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil:
                case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil:
                    return new ZylinderGeschlossenResultView{ReadOnly = readOnly};
                default:
                    return null;
        }
    }
    
    /// <summary>
    /// Each type gets its own graphic-input view, unlike the shared result views. federElement is
    /// only checked for null and is never handed to the view, so the new view has no data context
    /// and the caller must attach one.
    /// </summary>
    public static FederElementBaseGraphicInputsView? CreateContentOfFederElementGraphicInputs(ETypeOfFederElement? typeOfFederElement, FederElementBase federElement)
    {
        if (!typeOfFederElement.HasValue || federElement == null)
            return null;

        switch (typeOfFederElement.Value)
        {

            case ETypeOfFederElement.EinseitigeTorsionsfeder:
                return new TorsionEinseitigGraphicInputsView();

            case ETypeOfFederElement.ZweiseitigeTorsionsfeder:
                return new TorsionZweiseitigGraphicInputsView();
            
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße:
                return new BfQuerschnittGleichbleibendInputView();
            
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt:
                return new BfAbgewinkeltQuerschnittGleichbleibendInputView();
            
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt:
                return new BfGekrümmtQuerschnittGleichbleibendInputView();
            
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme:
                return new BfQuerschnittGleichbleibend_LineareHöhenabnahmeInputView();
            
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme:
                return new BfQuerschnittGleichbleibend_LineareBreitenabnahmeInputView();
            
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen:
                return new BfQuerschnittGleichbleibend_GleicheAbsätzeInputView();

            case ETypeOfFederElement.KugelGeschlossen:
                return new KugelSnapInputView();

            case ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt:
                return new ZylinderGeschlitztInputView();

            case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil:
                return new ZylinderGeschlossenAmInnenteilInputView();
            
            case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil:
                return new ZylinderGeschlossenAmAußenteilInputView();

            default:
                return null;
        }
    }

    public static UIElement? CreateContentOfRastElementInputs(IFederElementViewModel federElementViewModel, FederElementBase federElement, bool readOnly = false)
    {
        // A missing element or a missing snap element gives null before the image lookup runs.
        if (federElement?.RastElement == null)
            return null;

        // The image is looked up by type in the static list filled by CreateRastelementImageItems.
        // SingleOrDefault returns null when no item matches and throws InvalidOperationException
        // when two items share the type.
        var rastElementImageItem =
            Instance.GetRastelementImageItem(federElement.RastElement.TypeOfRastelement);
        
        // The three fixed-geometry types share a read-only display view and ignore the readOnly
        // argument, while only Wulstraste gets an input view that honours it. Any other type,
        // including ZylinderUndKugelraste, falls through to null.
        switch (federElement.RastElement.TypeOfRastelement)
            {
            case ETypeOfRastelement.Trapezraste:
            case ETypeOfRastelement.Dreiecksraste:
            case ETypeOfRastelement.Rasthaken:
                
                var readOnlyView = new RastElementReadOnlyView {DataContext = federElementViewModel};
                // The image URI is written into the view model that was just set as the view's
                // DataContext, not into the view itself.
                federElementViewModel.RastElementImageUri = rastElementImageItem.ImageUri;
                
                return readOnlyView;
            
            case ETypeOfRastelement.Wulstraste:
                
                // WulstrasteInputView receives the view model twice, once through its constructor
                // and once as DataContext.
                var wulstrasteView = new WulstrasteInputView(federElementViewModel) {DataContext = federElementViewModel };
                
                federElementViewModel.RastElementImageUri = rastElementImageItem.ImageUri;
                // readOnly defaults to false, so callers that omit it get an editable snap-element
                // view.
                wulstrasteView.IsReadOnly = readOnly;
                
                return wulstrasteView;
            }

        return null;
    }

    public static UserControl? CreateContentViewOfOtherInputData(ETypeOfFederElement? typeOfFederElement,
        CalculationParameters calculationParameters, FederElementBase federElement, bool readOnly,
        out IFederElementViewModel? federElementViewModel, Action<UserControl>? onViewCreated)
    {
        // An out parameter must be assigned on every path, so it starts as null and stays null for
        // a missing type.
        federElementViewModel = null;
        
        if (!typeOfFederElement.HasValue)
            return null;

        // Erstellung der views & viewmodels lt. Schnappverbindungstyp
        UserControl? view = null;
        // Each case delegates to a per-type builder that returns the view with its view model
        // already set as DataContext. An enum value not listed leaves view null.
        switch (typeOfFederElement.Value)
        {
            case ETypeOfFederElement.ZweiseitigeTorsionsfeder:
                {
                    view = CreateViewTorisonZweiseitig(calculationParameters, federElement, readOnly);
                    break;
                }

            case ETypeOfFederElement.EinseitigeTorsionsfeder:
                {
                    view = CreateViewTorsionEinseitig(calculationParameters, federElement, readOnly);
                    break;
                }

            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße:
                {
                    view = CreateView_BiegefederGleichbleibenderQuerschnitt(calculationParameters, federElement,
                        readOnly);
                    break;
                }

            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme:
                {
                    view = CreateView_BiegefederMitLinearerHöhenabnahme(calculationParameters, federElement, readOnly);
                    break;
                }

            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme:
                {
                    view = CreateView_BiegefederMitLinearerBreitenabnahme(calculationParameters, federElement,
                        readOnly);
                    break;
                }
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen:
                {
                    view = CreateView_BiegefederMitGleichenAbsätzen(calculationParameters, federElement, readOnly);
                    break;
                }

            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt:
                {
                    view = CreateView_BiegefederAbgewinkeltGleichbleibenderQuerschnitt(calculationParameters,
                        federElement, readOnly);
                    break;
                }

            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt:
                {
                    view = CreateView_BiegefederGekrümmtGleichbleibenderQuerschnitt(calculationParameters, federElement,
                        readOnly);
                    break;
                }

            case ETypeOfFederElement.KugelGeschlossen:
                {
                    view = CreateViewKugelGeschlossen(calculationParameters, federElement, readOnly);
                    break;
                }

            case ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt:
                {
                    view = CreateViewZylinderGeschlitzt(calculationParameters, federElement, readOnly);
                    break;
                }

            case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil:
                {
                    // The two closed-cylinder builders catch exceptions and return null, so view
                    // can be null here even for a listed type.
                    view = CreateViewZylinderGeschlossen_RastelementAmInnenteil(calculationParameters, federElement,
                        readOnly);
                    break;
                }

            case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil:
                {
                    view = CreateViewZylinderGeschlossen_RastelementAmAußenteil(calculationParameters, federElement,
                        readOnly);
                    break;
                }
            
        }
        
        if( view != null)
        {
            // The callback runs only for a created view and before the view model is read back, so
            // any DataContext change it makes is what the out parameter receives.
            onViewCreated?.Invoke(view);
        }
        // The builders do not return the view model, so it is recovered from DataContext. If that
        // object does not implement IFederElementViewModel, the out value is null even though the
        // view is still returned.
        federElementViewModel = view?.DataContext as IFederElementViewModel;
        return view;
    }

    /// <summary>
    /// Each call returns a fresh, default-constructed domain object. For several bending types the
    /// enum and class names differ; for example, Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt gives
    /// BfQuerschnittGleichbleibend90GradAbgewinkelt. A null or unlisted value gives null.
    /// </summary>
    public static FederElementBase? CreateFederElementInstance(ETypeOfFederElement? value)
    {
        if (!value.HasValue)
            return null;
   
        switch (value.Value)
        {
            case ETypeOfFederElement.EinseitigeTorsionsfeder:
                return new TorsionEinseitig();

            case ETypeOfFederElement.ZweiseitigeTorsionsfeder:
                return new TorsionZweiseitig();

            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße:
                return new BfQuerschnittGleichbleibend();
            
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme:
                return new BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme();
            
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme:
                return new BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme();

            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen:
                return new BfQSchnittGestaltGleichbleibend_GleicheAbsätze();
            
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt:
                return new BfQuerschnittGleichbleibend90GradAbgewinkelt();
            
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt:
                return new BfQuerschnittGleichbleibendGekrümmt();

            case ETypeOfFederElement.KugelGeschlossen:
                return new KugelGeschlossen();

            case ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt:
                return new ZylinderGeschlitzt();

            case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil:
                return new ZylinderGeschlossenRastelementAmInnenteil();
            
            case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil:
                return new ZylinderGeschlossenRastelementAmAussenteil();

            default:
                return null;
        }
    }
    #endregion FEDERELEMENT

    #region QUERSCHNITT
    
    /// <summary>
    /// Each call returns a new cross-section object. Only the half circle receives its own enum
    /// value as a constructor argument. A null or unlisted type gives null.
    /// </summary>
    public static QuerschnittBase? CreateQuerschnittsObject(ETypeOfQuerschnitt? typeOfQuerschnitt)
    {
        if (!typeOfQuerschnitt.HasValue)
            return null;

        switch(typeOfQuerschnitt.Value)
        {
            case ETypeOfQuerschnitt.Tf_Kreis:
                return new QKreis();
            case ETypeOfQuerschnitt.Bf_Kreissegment:
                return new QKreisRingSegment();
            case ETypeOfQuerschnitt.Rechteck:
                return new QRechteck();
            case ETypeOfQuerschnitt.Bf_Trapez:
                return new QTrapez();
            case ETypeOfQuerschnitt.Tf_RegelmäßigesSechseck:
                return new QSechseck();
            case ETypeOfQuerschnitt.GleichseitigesDreieck:
                return new QGleichseitigesDreieck();
            case ETypeOfQuerschnitt.GleichschenkligesDreieck:
                return new QGleichschenkligesDreieck();
            case ETypeOfQuerschnitt.Halbkreis:
                return new QHalbkreis(ETypeOfQuerschnitt.Halbkreis);
        }
        return null;
    }
    
    /// <summary>
    /// Creates a new view for the given type of querschnitt.
    /// </summary>
    public static Window? CreateQuerschnittsWindow(ETypeOfQuerschnitt? typeOfQuerschnitt, ref QuerschnittBase? querschnittDataContext)
    {
        if (!typeOfQuerschnitt.HasValue)
            return null;
     
        // For each type, the ref argument is kept when it is already of the matching class, so
        // values entered earlier survive when the window is reopened. A null object, or one of
        // another class, is replaced by a new default one. For example, passing Rechteck with an
        // existing QKreis replaces it with a new QRechteck and returns TF_RechteckInputWindow.
        switch(typeOfQuerschnitt.Value)
        {
            case ETypeOfQuerschnitt.Tf_Kreis:
                if (querschnittDataContext == null || !(querschnittDataContext is QKreis))
                    querschnittDataContext = new QKreis();
                
                // The window is returned without a DataContext, so the caller must bind it to the
                // possibly replaced querschnittDataContext.
                return new TF_KreisInputWindow();
            
            case ETypeOfQuerschnitt.Bf_Kreissegment:
                if (querschnittDataContext == null || !(querschnittDataContext is QKreisRingSegment))
                    querschnittDataContext = new QKreisRingSegment();
                
                // KreisRingSegment and Trapez open BF input windows, while circle, rectangle and
                // hexagon open TF input windows.
                return new BF_KreisRingSeqmentInputWindow();
            
            case ETypeOfQuerschnitt.Rechteck:
                if (querschnittDataContext == null || !(querschnittDataContext is QRechteck))
                    querschnittDataContext = new QRechteck();
                
                return new TF_RechteckInputWindow();
            
            case ETypeOfQuerschnitt.Bf_Trapez:
                if (querschnittDataContext == null || !(querschnittDataContext is QTrapez))
                    querschnittDataContext = new QTrapez();
                
                return new BF_TrapezInputWindow();
            
            case ETypeOfQuerschnitt.Tf_RegelmäßigesSechseck:
                if (querschnittDataContext == null || !(querschnittDataContext is QSechseck))
                    querschnittDataContext = new QSechseck();
                
                return new TF_SechseckInputWindow();
            
            case ETypeOfQuerschnitt.GleichseitigesDreieck:
                if (querschnittDataContext == null || !(querschnittDataContext is QGleichseitigesDreieck))
                    querschnittDataContext = new QGleichseitigesDreieck();
                
                return new GleichseitigesDreieckInputWindow();
            
            case ETypeOfQuerschnitt.GleichschenkligesDreieck:
                if (querschnittDataContext == null || !(querschnittDataContext is QGleichschenkligesDreieck))
                    querschnittDataContext = new QGleichschenkligesDreieck();
                
                return new GleichschenkligesDreieckInputWindow();
            
            case ETypeOfQuerschnitt.Halbkreis:
                // The is check accepts any existing QHalbkreis, whatever type argument it was
                // built with, so such an object is kept unchanged.
                if (querschnittDataContext == null || !(querschnittDataContext is QHalbkreis))
                    querschnittDataContext = new QHalbkreis(ETypeOfQuerschnitt.Halbkreis);

                return new HalbkreisInputWindow();
        }
        
        // A type not listed in the switch leaves the ref argument untouched and returns null.
        return null;
    }
    #endregion QUERSCHNITT
    
    public static UIElement? CreateRastElementControl_UpdateFügeUndLöseWinkel(
        FederElementBase federElement, IFederElementViewModel viewModel)
    {
        // Without a view model, no control is built and no angles are forwarded.
        if (viewModel == null)
            return null;
        
        // The control is always built editable, because readOnly is left at its default of false.
        // It can be null when there is no snap element or its type has no view.
        var rastelementControl = CreateContentOfRastElementInputs(viewModel, federElement);
        // The join and release angles are forwarded even when the control is null. With no snap
        // element, both arguments are null.
        viewModel.UpdateFügeUndLöseWinkel(federElement?.RastElement?.FügeWinkel, federElement?.RastElement?.LöseWinkel);
        return rastelementControl;
    }
    
    #region SNAPIMAGES    
    public static List<RastElementImageItemViewModel> CreateRastelementImageItems(List<RastElementImageItem> imageItems)
    {
        // Each call appends to the shared static list and returns that same list instance, so the
        // caller and GetRastelementImageItem work on one list.
        foreach (var item in imageItems)
        {
            // The designation comes from the enum text helper. The URI uses the WPF pack form
            // /Assembly;component/path, so the image loads from this assembly's resources folder
            // by its file name.
            var vm = new RastElementImageItemViewModel(item.TypeOfRastElement)
            {
                Designation = Definitions.GetTypeOfRastelementAsReadableText(item.TypeOfRastElement),
                ImageUri = @"/VelvaTra.Snap.Ui;component/resources/" + item.ResourceFileName,
            };
            rastelementImageItems.Add(vm);
        }
        return rastelementImageItems;
    }

    /// <summary>
    /// This follows the same pattern as the snap-element images, but fills the spring-element list.
    /// </summary>
    public static List<FederElementImageItemViewModel> CreateSnapImageItems(List<FederElementImageItem> imageItems)
    {
        foreach (var item in imageItems)
        {
            // InArbeit is passed through unchanged to the item view model together with the
            // element type.
            var vm = new FederElementImageItemViewModel(item.TypeOfFederElement, item.InArbeit)
            {
                Designation = Definitions.GetTypeOfSchnappverbindungAsReadableText(item.TypeOfFederElement),
                ImageUri = @"/VelvaTra.Snap.Ui;component/resources/" + item.ResourceFileName,
            };
            // This is the same static list that the FederElementImageItems property exposes.
            federElementImageItems.Add(vm);
        }
        return federElementImageItems;
    }
    #endregion SNAPIMAGES
    
    #region CREATIONVIEW
    /// <summary>
    /// All builders in this region follow the same order: create the view, build the view model,
    /// initialise it, set ReadOnly, and assign the DataContext last.
    /// </summary>
    public static BfAbgewinkeltQuerschnittGleichbleibendView CreateView_BiegefederAbgewinkeltGleichbleibenderQuerschnitt(
        CalculationParameters calculationParameters,
        FederElementBase federElement, bool readOnly)
    {
        var view = new BfAbgewinkeltQuerschnittGleichbleibendView();
        // The as cast yields null when federElement is of another subtype, so the view model
        // receives null instead of the cast throwing.
        var viewModel = new BfAbgewinkeltQuerschnittGleichbleibendViewModel(
            federElement as BfQuerschnittGleichbleibend90GradAbgewinkelt, calculationParameters);

        // Init runs before the DataContext is assigned, so the view's first binding sees an
        // initialised view model.
        viewModel.Init();
        // The read-only flag is set only on the view; the view model never receives it.
        view.ReadOnly = readOnly;
        view.DataContext = viewModel;

        return view;
    }

    public static BfGekrümmtQuerschnittGleichbleibendView CreateView_BiegefederGekrümmtGleichbleibenderQuerschnitt(
        CalculationParameters calculationParameters,
        FederElementBase federElement, bool readOnly)
    {
        var view = new BfGekrümmtQuerschnittGleichbleibendView();
        // The curved variant follows the same cast, Init, ReadOnly and DataContext sequence as the
        // angled one.
        var viewModel = new BfGekrümmtQuerschnittGleichbleibendViewModel(
            federElement as BfQuerschnittGleichbleibendGekrümmt, calculationParameters);

        viewModel.Init();
        view.ReadOnly = readOnly;
        view.DataContext = viewModel;

        return view;
    }

    public static BfQuerschnittGleichbleibendView CreateView_BiegefederGleichbleibenderQuerschnitt(
        CalculationParameters calculationParameters,
        FederElementBase federElement, bool readOnly)
    {
        // The constant-cross-section view is also reused by the equal-steps, linear-width and
        // linear-height builders below. Only the view model class differs.
        var view = new BfQuerschnittGleichbleibendView();
        var viewModel = new BfQuerschnittGleichbleibendViewModel(federElement as BfQuerschnittGleichbleibend,
            calculationParameters);

        viewModel.Init();
        view.ReadOnly = readOnly;
        view.DataContext = viewModel;

        return view;
    }

    public static BfQuerschnittGleichbleibendView CreateView_BiegefederMitGleichenAbsätzen(
        CalculationParameters calculationParameters,
        FederElementBase federElement, bool readOnly)
    {
        var view = new BfQuerschnittGleichbleibendView();
        // The cast targets the equal-steps domain class, so any other element yields a null domain
        // object in this view model.
        var viewModel =
            new BfQuerschnittGleichbleibend_GleicheAbsätzeViewModel(
                federElement as BfQSchnittGestaltGleichbleibend_GleicheAbsätze,
                calculationParameters);

        viewModel.Init();
        view.ReadOnly = readOnly;
        view.DataContext = viewModel;

        return view;
    }

    public static BfQuerschnittGleichbleibendView CreateView_BiegefederMitLinearerBreitenabnahme(
        CalculationParameters calculationParameters, FederElementBase federElement, bool readOnly)
    {
        var view = new BfQuerschnittGleichbleibendView();
        // The linear-width variant differs from the constant cross-section only in its view model
        // and the domain class it casts to.
        var viewModel =
            new BfQuerschnittGleichbleibend_LineareBreitenabnahmeViewModel(
                federElement as BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme,
                calculationParameters);
        viewModel.Init();
        view.ReadOnly = readOnly;
        view.DataContext = viewModel;

        return view;
    }

    public static BfQuerschnittGleichbleibendView CreateView_BiegefederMitLinearerHöhenabnahme(
        CalculationParameters calculationParameters, FederElementBase federElement, bool readOnly)
    {
        var view = new BfQuerschnittGleichbleibendView();
        // The linear-height variant also casts to its own domain class and shares
        // BfQuerschnittGleichbleibendView.
        var viewModel =
            new BfQuerschnittGleichbleibend_LineareHöhenabnahmeViewModel(
                federElement as BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme, calculationParameters);
        viewModel.Init();
        view.ReadOnly = readOnly;
        view.DataContext = viewModel;

        return view;
    }

    public static KugelSnapView CreateViewKugelGeschlossen(CalculationParameters calculationParameters,
        FederElementBase federElement, bool readOnly)
    {
        var view = new KugelSnapView();
        // The closed ball element is paired with KugelSnapViewModel, and the cast to
        // KugelGeschlossen yields null for any other element.
        var viewModel = new KugelSnapViewModel(federElement as KugelGeschlossen, calculationParameters);

        viewModel.Init();
        view.ReadOnly = readOnly;
        view.DataContext = viewModel;

        return view;
    }

    public static TorsionZweiseitigView CreateViewTorisonZweiseitig(CalculationParameters calculationParameters,
        FederElementBase federElement, bool readOnly)
    {
        var view = new TorsionZweiseitigView();
        // The two-sided torsion builder casts to TorsionZweiseitig and pairs it with
        // TfZweiseitigViewModel.
        var viewModel = new TfZweiseitigViewModel(federElement as TorsionZweiseitig, calculationParameters);

        viewModel.Init();
        view.ReadOnly = readOnly;
        view.DataContext = viewModel;

        return view;
    }
    
    public static TorsionEinseitigView CreateViewTorsionEinseitig(CalculationParameters calculationParameters,
        FederElementBase federElement, bool readOnly)
    {
        var view = new TorsionEinseitigView();
        // The one-sided torsion builder casts to TorsionEinseitig and pairs it with
        // TfEinseitigViewModel.
        var viewModel = new TfEinseitigViewModel(federElement as TorsionEinseitig, calculationParameters);

        viewModel.Init();
        view.ReadOnly = readOnly;
        view.DataContext = viewModel;

        return view;
    }


    public static ZylinderGeschlitztSnapView CreateViewZylinderGeschlitzt(CalculationParameters calculationParameters,
        FederElementBase federElement, bool readOnly)
    {
        var view = new ZylinderGeschlitztSnapView();
        // The slotted cylinder is paired with ZylinderGeschlitztSnapViewModel, and the cast yields
        // null for any other element.
        var viewModel = new ZylinderGeschlitztSnapViewModel(federElement as ZylinderGeschlitzt, calculationParameters);

        viewModel.Init();
        view.ReadOnly = readOnly;
        view.DataContext = viewModel;

        return view;
    }

    public static ZylinderGeschlossenSnapView CreateViewZylinderGeschlossen_RastelementAmAußenteil(
        CalculationParameters calculationParameters, FederElementBase federElement, bool readOnly)
    {
        // Unlike the builders above, failures here are caught, logged with the method name and
        // exception message, and turned into a null view.
        try
        {
            var view = new ZylinderGeschlossenSnapView();
            var viewModel =
                new ZylinderGeschlossenAmAußenteilSnapViewModel(
                    federElement as ZylinderGeschlossenRastelementAmAussenteil, calculationParameters);

            // This builder calls CreateAndInitInputValidationObject instead of Init; within this
            // method it is the only initialisation the view model gets.
            viewModel.CreateAndInitInputValidationObject();
            view.ReadOnly = readOnly;
            view.DataContext = viewModel;

            return view;
        }
        catch (Exception ex)
        {
            // loggingService is assigned only when Instance is first read, so the null-conditional
            // call skips logging if that has not happened yet.
            loggingService?.ErrorFormat(typeof(SnapUiHelper),$"{MethodBase.GetCurrentMethod()?.Name}: {ex.Message}");
            return null;
        }
    }

    public static ZylinderGeschlossenSnapView CreateViewZylinderGeschlossen_RastelementAmInnenteil(
        CalculationParameters calculationParameters, FederElementBase federElement, bool readOnly)
    {
        try
        {
            var view = new ZylinderGeschlossenSnapView();
            var viewModel =
                new ZylinderGeschlossenAmInnenteilSnapViewModel(
                    federElement as ZylinderGeschlossenRastelementAmInnenteil, calculationParameters);
            // The inner-part variant shares ZylinderGeschlossenSnapView with the outer-part
            // variant and, unlike it, calls Init.
            viewModel.Init();
            view.ReadOnly = readOnly;
            view.DataContext = viewModel;

            return view;
        }
        catch (Exception ex)
        {
            loggingService?.ErrorFormat(typeof(SnapUiHelper),$"{MethodBase.GetCurrentMethod()?.Name}: {ex.Message}");
            return null;
        }
    }

    #endregion CREATIONVIEW

    /// <summary>
    /// Gets the image resource for the element and the cross-section
    /// </summary>
    public static string? GetImageResourceFileName(ETypeOfFederElement? typeOfFederElement,
        ETypeOfQuerschnitt? typeOfQuerschnitt)
    {
        // Both types are required; a null for either gives null.
        if (!typeOfFederElement.HasValue || !typeOfQuerschnitt.HasValue)
            return null;

        try
        {
            // Torsion types map five cross-sections and bending types map another five, and
            // Halbkreis and Rechteck use the same image in both groups. For example,
            // Torsion_einseitig with Kreis gives Qs_Tf_Kreis.png. A bending type with Kreis, or
            // any ball or cylinder type, falls through to null.
            if (typeOfFederElement == ETypeOfFederElement.EinseitigeTorsionsfeder ||
                typeOfFederElement == ETypeOfFederElement.ZweiseitigeTorsionsfeder)
            {
                if (typeOfQuerschnitt.HasValue)
                {
                    switch (typeOfQuerschnitt)
                    {
                        case ETypeOfQuerschnitt.Halbkreis:
                            return "Qs_Halbkreis.png";
                        case ETypeOfQuerschnitt.Tf_Kreis:
                            return "Qs_Tf_Kreis.png";
                        case ETypeOfQuerschnitt.Rechteck:
                            return "Qs_Rechteck.png";
                        case ETypeOfQuerschnitt.Tf_RegelmäßigesSechseck:
                            return "Qs_RegelmäßigesSechseck.png";
                        case ETypeOfQuerschnitt.GleichseitigesDreieck:
                            return "Qs_GleichseitigesDreieck.png";
                    }
                }
            }
            else if (typeOfFederElement == ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße ||
                     typeOfFederElement == ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme ||
                     typeOfFederElement == ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme ||
                     typeOfFederElement == ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt ||
                     typeOfFederElement == ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt ||
                     typeOfFederElement == ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen)
            {
                if (typeOfQuerschnitt.HasValue)
                {
                    switch (typeOfQuerschnitt)
                    {
                        case ETypeOfQuerschnitt.Halbkreis:
                            return "Qs_Halbkreis.png";
                        case ETypeOfQuerschnitt.Rechteck:
                            return "Qs_Rechteck.png";
                        case ETypeOfQuerschnitt.GleichschenkligesDreieck:
                            return "Qs_GleichschenkligesDreieck.png";
                        case ETypeOfQuerschnitt.Bf_Kreissegment:
                            return "Qs_Bf_Kreissegment.png";
                        case ETypeOfQuerschnitt.Bf_Trapez:
                            return "Qs_Bf_Trapez.png";
                    }
                }
            }
        }
        catch (Exception)
        {
            // Any exception during the lookup becomes null, the same result as an unmatched
            // combination.
            return null;
        }

        return null;
    }
    
    public static bool TryToShowTheEModulWindow(FederElementBase federElement, EModulInputs oldEModulInpus,
        out EModulInputs newModulInputs, Action<int?>? onAccept)
    {
        // The out value is set first, so it is null on every early return.
        newModulInputs = null;
        var message = default(string);
        // GetMaxDehnungProzent fills message with a reason when it cannot supply a strain. A null
        // federElement also yields no strain, and message then stays null.
        var maxDehnung = federElement?.GetMaxDehnungProzent(out message);
        if(!maxDehnung.HasValue)
        {
            // The reason is inserted into the localised text and shown in an information box. The
            // method then returns false without opening the modulus dialog.
            message = string.Format(Resources.Der_Sekanten_E_Modul_kann_aktuell__noch__nicht_überschlägig_berechnet_werden, message);
            MessageBox.Show(message, 
                Telvibex.Common.Language.Properties.Resources.Hinweis, 
                MessageBoxButton.OK, 
                MessageBoxImage.Asterisk);
            return false;
        }
        
        // The computed maximum strain seeds the dialog. ShowWindowEModul returns null on cancel,
        // which this method reports as false.
        newModulInputs = Instance.ShowWindowEModul(oldEModulInpus, federElement, maxDehnung.Value, onAccept);
        
        if (newModulInputs == null)
            return false;
        
        return true;
    }
    
    public static bool TryToShowTheEModulWindow(ZylinderGeschlossen zylinderGeschlossen, EModulInputs oldEModulInpus, bool haveToCalculateItByIteration, bool haveToCalculateItFürInnenteil, out EModulInputs newModulInputs, Action<int?> onAccept)
    {
        newModulInputs = null;
        var message = default(string);
        // The stored E0 modulus is passed only when iteration is requested, otherwise null is
        // passed, so oldEModulInpus is dereferenced only in the iterative case. The inner-part
        // flag is forwarded unchanged.
        var maxDehnung = zylinderGeschlossen?.GetMaxDehnungProzent(!haveToCalculateItByIteration ? null : oldEModulInpus.E0Modul, haveToCalculateItFürInnenteil, out message);

        if (!maxDehnung.HasValue)
        {
            message = string.Format(Resources.Der_Sekanten_E_Modul_kann_aktuell__noch__nicht_überschlägig_berechnet_werden, message);
            MessageBox.Show(message,
                Telvibex.Common.Language.Properties.Resources.Hinweis,
                MessageBoxButton.OK,
                MessageBoxImage.Asterisk);
            return false;
        }

        // The same dialog is used as in the general overload, and ShowWindowEModul selects the
        // shear modulus because the element is a ZylinderGeschlossen.
        newModulInputs = Instance.ShowWindowEModul(oldEModulInpus, zylinderGeschlossen, maxDehnung.Value, onAccept);

        if (newModulInputs == null)
            return false;

        return true;
    }
    /// <summary>
    /// Ermittelt vom definierten rastelement die verfügbaren rastelementbilder
    /// </summary>
    public RastElementImageItemViewModel GetRastelementImageItem(ETypeOfRastelement? typeOfRastelement)
    {
        // The result is null when no item has the type, including when the static list has not
        // been filled yet. More than one match makes SingleOrDefault throw.
        return rastelementImageItems.SingleOrDefault(m => m.TypeOfRastelement == typeOfRastelement);
    }
    
    /// <summary>
    /// Die verfügbaren rastelementbilder
    /// </summary>
    public List<RastElementImageItemViewModel> GetRastelementImageItems(ETypeOfFederElement? typeOfSchnappverbindung)
    {
        // A null type, and the ball and slotted-cylinder types missing from the switch, give null
        // instead of a list.
        if (!typeOfSchnappverbindung.HasValue)
            return null;

        switch (typeOfSchnappverbindung)
        {
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße:
            case ETypeOfFederElement.ZweiseitigeTorsionsfeder:
            case ETypeOfFederElement.EinseitigeTorsionsfeder:
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme:
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme:
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt:
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt:
            case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen:
            case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil:
            case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil:
                // Each call builds a new filtered list, so changing it leaves the static list
                // intact. Its entries are still the shared item view models.
                return rastelementImageItems.Where(m =>
                    m.TypeOfRastelement != ETypeOfRastelement.ZylinderUndKugelraste).ToList(); //alle bis auf die Zylinder- und Kugelraste
        }
        return null;
    }

    /// <summary>
    /// Öffnet ein neus rastelement und überschreibt das bestehende.
    /// </summary>
    public void SelectAnotherRastElement(SnapProject project, Action<ETypeOfRastelement> onRastElementChanged)
    {
        // The window receives the current element type. Setting the main window as owner keeps the
        // modal dialog above it.
        var selectWindow = new RastelementSelectWindow(project.TypeOfFederElement);
        selectWindow.Owner = Application.Current.MainWindow;

        // ShowDialog returns a nullable bool, and GetValueOrDefault treats both cancel (false) and
        // null as no choice.
        if (selectWindow.ShowDialog().GetValueOrDefault())
        {
            var tempTypeOfRastelement = selectWindow.GetSelectedTypeOfRastElement();
            // The callback fires only for a real change; no selection, or the same type as the
            // current snap element, does nothing. project.FederElement.RastElement is read here,
            // so it must be set.
            if (tempTypeOfRastelement != null && project.FederElement.RastElement.TypeOfRastelement != tempTypeOfRastelement.Value)
            {
                onRastElementChanged?.Invoke(tempTypeOfRastelement.Value);
            }
        }
    }
    
    public EModulInputs ShowWindowEModul(EModulInputs lastInputs, FederElementBase? federElement, double? maxDehnungProzent, Action<int?>? onAccept)
    {
        // Closed ball and cylinder elements get the shear modulus, while all others, and a null
        // element, get the elastic modulus.
        var deformationsModul = GetTypeOfDeformationsModul(federElement);
        
        var view = new CalcZulässigeDehnungStauchungUndEModulWindow();
        // The constructor gets true, no deformation type and the maximum strain, whereas the
        // permissible-strain dialog below uses the same window with false, a deformation type and
        // no strain. lastInputs is read without a null check, so it must be supplied.
        var viewmodel = new CalcZulässigeDehnungStauchungUndEModulViewModel(view, true, null, maxDehnungProzent, deformationsModul, ETypeOfZeitverlaufsArt.zügig_kurzzeitig, null, false)
        {
            AnwendungsTemperatur = lastInputs.AnwendungsTemperatur,
            WärmeformbeständigkeitsTemperatur = lastInputs.WärmeformbeständigkeitsTemperatur,
            E0Modul = lastInputs.E0Modul,
            AnwendungsTemperaturText = Resources.Füge__Anwendungs_Temperatur
        };

        view.DataContext = viewmodel;
        view.Owner = Application.Current.MainWindow;

        // ShowDialog blocks until the window closes, and only an explicit true counts as
        // acceptance.
        var result = view.ShowDialog();

        if (result == true)
        {
            // The callback receives the resulting modulus cast to int? before the inputs are
            // returned, so the caller can apply the result immediately.
            onAccept?.Invoke((int?)viewmodel.ResultEModul);

            // Only the three seeded inputs are stored, so the record can be passed back as
            // lastInputs the next time the dialog opens.
            return new EModulInputs
            {
                AnwendungsTemperatur = (int?)viewmodel.AnwendungsTemperatur,
                E0Modul = viewmodel.E0Modul,
                WärmeformbeständigkeitsTemperatur = viewmodel.WärmeformbeständigkeitsTemperatur
            };
        }

        return null;
    }
    
    public ReibwertInputs ShowWindowReibwert(ReibwertInputs lastInputs, string formmasseBezeichnung1, string formmasseBezeichnung2, ETypeOfWerkstoffKombination? typeOfWerkstoffKombination, Action<double?>? onAccept)
    {
        // Without a material combination, the dialog is not opened and null is returned.
        if (typeOfWerkstoffKombination == null)
            return null;

        var view = new CalcReibwertWindow();
        var viewModel = new CalcReibwertViewModel(view,  formmasseBezeichnung1, formmasseBezeichnung2, typeOfWerkstoffKombination);

        // lastInputs may be null on first use, and every field then starts as null.
        viewModel.ReibwertTrockgleitreibungStahlWerstoff1 = lastInputs?.ReibwertTrockgleitreibungStahlWerstoff1;
        viewModel.ReibwertTrockgleitreibungStahlWerstoff2 = lastInputs?.ReibwertTrockgleitreibungStahlWerstoff2;
        viewModel.TypeOfWerkstoffZuordnung1 = lastInputs?.TypeOfWerkstoffZuordnung1;
        viewModel.TypeOfWerkstoffZuordnung2 = lastInputs?.TypeOfWerkstoffZuordnung2;
        viewModel.TypeOfAnwendungsBedingungFügenLösen = lastInputs?.TypeOfAnwendungsBedingungFügenLösen;


        view.DataContext = viewModel;
        view.Owner = Application.Current.MainWindow;

        var result = view.ShowDialog();

        if (result == true)
        {
            // The friction result goes only to the callback; the returned record holds the inputs,
            // not the result.
            onAccept?.Invoke(viewModel.Result);

            return new ReibwertInputs
            {
                ReibwertTrockgleitreibungStahlWerstoff1 = viewModel.ReibwertTrockgleitreibungStahlWerstoff1,
                ReibwertTrockgleitreibungStahlWerstoff2 = viewModel.ReibwertTrockgleitreibungStahlWerstoff2,
                TypeOfAnwendungsBedingungFügenLösen = viewModel.TypeOfAnwendungsBedingungFügenLösen,
                TypeOfWerkstoffZuordnung1 = viewModel.TypeOfWerkstoffZuordnung1,
                TypeOfWerkstoffZuordnung2 = viewModel.TypeOfWerkstoffZuordnung2
            };
        }

        return null;
    }
    
    public ZulässigeDehnungInputs ShowWindowZulässigeDehnungStauchung(ZulässigeDehnungInputs lastInputs, ETypeOfVerformung typeOfVerformung, Action<double?, double?>? onAccept)
    {
        var view = new CalcZulässigeDehnungStauchungUndEModulWindow();
        // No maximum strain is passed and the elastic modulus is fixed. The stored
        // MontageDemontageZahl seeds the view model's LastWechselzahl, and lastInputs may be null,
        // leaving every field unset.
        var viewmodel = new CalcZulässigeDehnungStauchungUndEModulViewModel(view, false, typeOfVerformung, default, ETypeOfDeformationsModul.Elastizitätsmodul, ETypeOfZeitverlaufsArt.zügig_kurzzeitig, null, false)
        {
            TypeOfDeformationsTyp = lastInputs?.TypeOfDeformationsTyp,
            BruchOderStreckgrenzDehnung = lastInputs?.BruchOderStreckgrenzDehnung,
            WärmeformbeständigkeitsTemperatur = lastInputs?.WärmeformbeständigkeitsTemperatur,
            LastWechselzahl = lastInputs?.MontageDemontageZahl,
            Querkontraktionszahl = lastInputs?.Querkontraktionszahl,
        };

        view.DataContext = viewmodel;
        view.Owner = Application.Current.MainWindow;

        // The load-cycle title and editable state are set on the view after binding but before
        // ShowDialog, so they apply when the window opens.
        view.TitelLastwechselZahl = Resources.Montage__Demontage_Anzahl__Lastwechselzahl_;
        view.LastWechselzahlReadOnly = false;

        var result = view.ShowDialog();

        // On acceptance, the callback gets the permissible strain in percent and the modulus. The
        // returned record maps LastWechselzahl back to MontageDemontageZahl for the next call.
        if (result == true)
        {
            //provide eventhandler data
            onAccept?.Invoke(viewmodel.ResultZulässigeDehnungStauchungProzent, viewmodel.ResultEModul);

            //provide data
            return new ZulässigeDehnungInputs
            {
                AnwendungsTemperatur = (int?)viewmodel.AnwendungsTemperatur,
                TypeOfDeformationsTyp = viewmodel.TypeOfDeformationsTyp, 
                BruchOderStreckgrenzDehnung = viewmodel.BruchOderStreckgrenzDehnung, 
                WärmeformbeständigkeitsTemperatur = viewmodel.WärmeformbeständigkeitsTemperatur,
                MontageDemontageZahl = viewmodel.LastWechselzahl, 
                Querkontraktionszahl = viewmodel.Querkontraktionszahl
            };
        }

        return null;
    }

    /// <summary>
    /// The is operator is false for null, so a null element falls through to the elastic modulus.
    /// </summary>
    private ETypeOfDeformationsModul GetTypeOfDeformationsModul(FederElementBase federElement)
    {
        if (federElement is KugelGeschlossen || federElement is ZylinderGeschlossen)
        {
            return ETypeOfDeformationsModul.Schubmodul;
        }
        
        return ETypeOfDeformationsModul.Elastizitätsmodul;
    }

    #region PRIVATEFIELDS
    /// <summary>
    /// Created on the first read of Instance and reused afterwards.
    /// </summary>
    private static SnapUiHelper instance;
    /// <summary>
    /// Both image lists are static, so every instance and every static method shares them for the
    /// lifetime of the process.
    /// </summary>
    private static List<FederElementImageItemViewModel> federElementImageItems = new();
    private static List<RastElementImageItemViewModel> rastelementImageItems = new();
    /// <summary>
    /// Assigned together with instance, so it is null until Instance has been read once.
    /// </summary>
    static ILoggingService loggingService;
    #endregion PRIVATEFIELDS
    
    #region PROPERTIES

    /// <summary>
    /// Readonly schnappverbindungsbilder
    /// </summary>
    public static List<FederElementImageItemViewModel> FederElementImageItems => federElementImageItems;

    public static SnapUiHelper Instance
    {
        get
        {
            // The first read creates the instance and resolves the logging service from the Prism
            // container; later reads return the same object.
            if (instance == null)
            {
                instance = new SnapUiHelper();
                loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            }
            
            return instance;
        }
    }
    
    public string Language { get; set; }

    /// <summary>
    /// Ermittelt die Bezeichnungen lt der möglichen zuordnung
    /// </summary>
    public List<KeyValuePair<string, EKunststoffeWerkstoffGruppe>> MöglicheWerkstoffzuordnungen
    {
        get
        {
            // A new list is built on every read, with six material groups in a fixed order,
            // localised display text as the key and the enum as the value. Each thermoplastic
            // family appears twice, once for Shore D up to 60 and once for Shore D above 60.
            var items = new List<KeyValuePair<string, EKunststoffeWerkstoffGruppe>>();
            items.Add(new KeyValuePair<string, EKunststoffeWerkstoffGruppe>(Resources.Polytetrafluorethylen__PTFE_, EKunststoffeWerkstoffGruppe.PTFE));
            items.Add(new KeyValuePair<string, EKunststoffeWerkstoffGruppe>(Resources.Duroplaste, EKunststoffeWerkstoffGruppe.Duroplaste));
            items.Add(new KeyValuePair<string, EKunststoffeWerkstoffGruppe>(Resources.Teilkristalline_Thermoplaste_und_TPE__Shore_D_kgl_60_, EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDBis60));
            items.Add(new KeyValuePair<string, EKunststoffeWerkstoffGruppe>(Resources.Teilkristalline_Thermoplaste_und_TPE__Shore_D_g_60_, EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDGrößer60));
            items.Add(new KeyValuePair<string, EKunststoffeWerkstoffGruppe>(Resources.Amorphe_Thermoplaste_und_TPE__Shore_D_kgl_60_, EKunststoffeWerkstoffGruppe.AmorpheTP_Und_TPE_ShoreDBis60));
            items.Add(new KeyValuePair<string, EKunststoffeWerkstoffGruppe>(Resources.Amorphe_Thermoplaste_und_TPE__Shore_D_g_60_, EKunststoffeWerkstoffGruppe.AmorpheTP_Und_TPE_ShoreDGrößer60));
            

            return items;
        }
    }

    #endregion PROPERTIES
}
