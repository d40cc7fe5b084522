/*
 * Declares the inputs and outputs of a Blazor component for a participant's module content. The
 * parent passes in data through parameters: the template item, role, module details, display
 * flags, settings, poster path and tracking switch. User actions go back to the parent through
 * EventCallback parameters, such as document clicks, position changes, unsubscribing, event
 * registration and iCal export.
 */
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Enums;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Texte;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels.Teilnehmer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul;

public partial class TeilnehmerModulContent
{
    /// <summary>
    /// Holds the one text key this component declares as required. A new list is built on every
    /// read, so a caller that changes the returned list affects only its own copy.
    /// </summary>
    public static List<string> A1TexteKeysRequired => new List<string>()
                                                      {
                                                          A1Texte.Keys.TeilnehmerCampusModulAbmeldung
                                                      };
    /// <summary>
    /// EditorRequired only makes the tooling warn when a parent leaves these out. Nothing enforces
    /// them at runtime, so an omitted reference-type parameter here is still null.
    /// </summary>
    [Parameter] [EditorRequired] public ContentTemplateItem contentTemplateItem { get; set; }
    [Parameter] [EditorRequired] public CampusRolle Rolle { get; set; }
    [Parameter] [EditorRequired] public TeilnehmerModulDetailsViewModel TeilnehmerModulItem { get; set; }
    [Parameter] [EditorRequired] public bool IsHochschule { get; set; }
    [Parameter] [EditorRequired] public bool isSmallDown { get; set; }
    [Parameter] [EditorRequired] public A1SettingsCollection Settings { get; set; }
    [Parameter] [EditorRequired] public string DefaultPosterPath { get; set; }
    [Parameter] [EditorRequired] public bool TrackingEnabled { get; set; }

    #region Parameter Studienmaterial

    /// <summary>
    /// An EventCallback the parent leaves unbound has HasDelegate false, and invoking it completes
    /// without doing anything.
    /// </summary>
    [Parameter] public EventCallback<StudiumLhModulViewModel> GetDokumentDetails { get; set; }

    #endregion

    [Parameter] public EventCallback<ModulDokumenteViewModel> DokumentPositionChanged { get; set; }
    [Parameter] public EventCallback ModulAbmeldenClick { get; set; }
    [Parameter] public EventCallback<TeilnehmerEvent> TerminRowClicked { get; set; }
    [Parameter] public EventCallback<ModulDokumenteViewModel> GetMaterialDokumentDetails { get; set; }
    [Parameter] public EventCallback<TeilnehmerSeminarEinheitViewModel> OnLoadVeranstaltungsDozenten { get; set; }
    [Parameter] public EventCallback<TeilnehmerEvent> OnVeranstaltungAnmelden { get; set; }
    [Parameter] [EditorRequired] public EventCallback<List<TeilnehmerEvent>> OnIcalExportClicked { get; set; }
    private lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Teilnehmer.TeilnehmerTermineList teilnehmerTermineList { get; set; }

    #region Parameters

    #region Studienmaterial

    /// <summary>
    ///     Für den Parameter ShowRatingControl
    /// </summary>
    [Parameter] public EventCallback<StudiumLhModulViewModel> ShowRatingControl { get; set; }

    /// <summary>
    ///     Event wird gefeuert, wenn auf einen A-Z Studienmaterial Eintrag geklickt wird
    /// </summary>
    [Parameter] public EventCallback<StudiumLhModulViewModel> OnStudienmaterialClicked { get; set; }

    #endregion

    #region OnlineVorlesung

    [Parameter] public EventCallback<ModulDokumenteViewModel> OnModulDokumentClicked { get; set; }

    #endregion

    #region Webbased Training und Webcast

    /// <summary>
    /// Starts as a fresh instance, so reads see a non-null object until a parent supplies its own
    /// value, which replaces this default.
    /// </summary>
    [Parameter]
    public TeilnehmerLeistungParameterViewModel TeilnehmerLeistungParameter { get; set; } = new();

    #endregion

    #endregion
}
