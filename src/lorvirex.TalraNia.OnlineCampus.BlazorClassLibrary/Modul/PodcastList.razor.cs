/*
 * Renders a module's podcasts as a deck of Telerik cards by building the render tree by hand.
 * BuildRenderTree shows a loader while Podcasts is null. Once the list is set, it picks one of
 * three card bodies for each item: an audio player when the MP3 exists and its release date has
 * passed, a locked card showing that date, or an error card when no MP3 exists. All three cards
 * share KopfFragment for title and subtitle, and each fragment reads its item only when Blazor
 * invokes it.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Media;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul
{
    /// <summary>
    /// Component zur Ausgabe der Podcasts als Karten
    /// </summary>
    public class PodcastList : ComponentBase
    {
        /// <summary>
        /// Podcasts des Moduls
        /// </summary>
        [Parameter, EditorRequired]
        public List<ModulDokumenteViewModel> Podcasts { get; set; }

        /// <summary>
        /// Campusrolle des aktuell angemeldeten Benutzers
        /// </summary>
        [Parameter, EditorRequired]
        public CampusRolle Rolle { get; set; }

        /// <summary>
        /// Einstellungen
        /// </summary>
        [Parameter, EditorRequired]
        public A1SettingsCollection Settings { get; set; }

        /// <summary>
        /// Supplies the icon class strings for the information and duration icons; they are read
        /// inside the fragments when those render.
        /// </summary>
        [Inject]
        private FontAwesomeIconClasses fontawesome { get; set; }

        /// <summary>
        /// Ausgabe der Karten
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The outer div reserves at least 40 percent of the viewport height, so the loader has
            // room before any cards exist.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "min-height:40vH;");

            builder.OpenComponent<TelerikLoaderContainer>(2);
            // The loader is visible exactly while Podcasts is null; an empty list hides it and
            // renders an empty deck.
            builder.AddComponentParameter(3, "Visible", Podcasts == null);
            builder.AddComponentParameter(4, "OverlayThemeColor", "light");
            builder.CloseComponent();

            if (Podcasts != null)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "k-card-deck flex-center flex-wrap justify-content-center");

                foreach (var item in Podcasts)
                {
                    if (item.DateiVorhandenMP3)
                    {
                        // Für alle außer Mitarbeitern ist der Podcast erst ab einer Frist verfügbar
                        bool mitFrist = Rolle != CampusRolle.Mitarbeiter;
                        // Staff get DateTime.MinValue and skip the date check. Otherwise the
                        // release date is DatumVon minus the configured days, or minus 3 when
                        // Settings is null. Example: DatumVon on the 10th with a setting of 5
                        // releases on the 5th. DatumVon keeps its time of day, while
                        // DateTime.Today is midnight, so a 08:00 release date only passes the
                        // check on the following day.
                        DateTime fristDatum = mitFrist
                            ? item.DatumVon.AddDays(Settings == null ? -3 : -Settings.AnzahlTageDownloadVorVersandDatum)
                            : DateTime.MinValue;

                        if (!mitFrist || DateTime.Today >= fristDatum)
                        {
                            // The fixed sequence starts 7, 36 and 66 keep the three card kinds
                            // apart in the render diff; RenderCard uses its start value up to
                            // start plus 2, so the ranges cannot overlap.
                            RenderCard(builder, 7, VerfuegbarFragment(item));
                        }
                        else
                        {
                            RenderCard(builder, 36, GesperrtFragment(item, fristDatum));
                        }
                    }
                    else
                    {
                        RenderCard(builder, 66, FehltFragment(item));
                    }
                }

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Ausgabe einer Karte
        /// </summary>
        private static void RenderCard(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            // Every card gets the same fixed width, and the chosen fragment becomes its child
            // content.
            builder.OpenComponent<TelerikCard>(sequence);
            builder.AddComponentParameter(sequence + 1, "Width", "400px");
            builder.AddAttribute(sequence + 2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Karteninhalt für einen verfügbaren Podcast
        /// </summary>
        private RenderFragment VerfuegbarFragment(ModulDokumenteViewModel item) => builder =>
        {
            builder.OpenComponent<CardHeader>(0);
            // For a playable podcast the subtitle shows the duration; the last argument is only
            // the whitespace placed between title and subtitle.
            builder.AddAttribute(1, "ChildContent", KopfFragment(item, DauerFragment(item), "\r\n                                "));
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\r\n                            ");
            builder.OpenComponent<CardBody>(3);
            // The cast types the lambda as a RenderFragment, because AddAttribute accepts a plain
            // object here.
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenComponent<PodcastItem>(0);
                // Autoplay is off, so no player on the page starts by itself.
                body.AddComponentParameter(1, "Source", item.VirtualFilePathMP3);
                body.AddComponentParameter(2, "Autoplay", false);
                body.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\r\n                            ");
            builder.OpenComponent<CardActions>(6);
            // An empty actions area keeps the layout the same as the error card.
            builder.CloseComponent();
        };

        /// <summary>
        /// Karteninhalt für einen noch nicht freigegebenen Podcast
        /// </summary>
        private RenderFragment GesperrtFragment(ModulDokumenteViewModel item, DateTime fristDatum) => builder =>
        {
            builder.OpenComponent<CardHeader>(0);
            builder.AddAttribute(1, "ChildContent", KopfFragment(item, DauerFragment(item), "\r\n                                "));
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\r\n                            ");
            builder.OpenComponent<CardFooter>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(footer =>
            {
                footer.OpenElement(0, "span");
                footer.AddAttribute(1, "class", "k-text-warning small k-font-weight-bold");
                footer.OpenElement(2, "i");
                // The icon class is the injected information icon plus size, spacing and colour
                // classes.
                footer.AddAttribute(3, "class", fontawesome.Information + " fa-2x me-2 k-text-primary");
                footer.CloseElement();
                footer.AddContent(4, " ");
                // The short date pattern follows the current culture, and fristDatum is the value
                // computed in BuildRenderTree for this item.
                footer.AddContent(5, $"Verfügbar ab {fristDatum:d}");
                footer.CloseElement();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Karteninhalt, wenn keine MP3-Datei vorhanden ist
        /// </summary>
        private RenderFragment FehltFragment(ModulDokumenteViewModel item) => builder =>
        {
            builder.OpenComponent<CardHeader>(0);
            // Without a file there is no duration to show, so the subtitle is a plain dash.
            builder.AddAttribute(1, "ChildContent", KopfFragment(item, sub => sub.AddMarkupContent(0, "<span>-</span>"), "\r\n                            "));
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\r\n                        ");
            builder.OpenComponent<CardBody>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(body =>
                body.AddMarkupContent(0, "<div class=\"alert alert-danger\" role=\"alert\">\r\n                                Der Podcast steht aktuell nicht zur Verfügung. Bitte wende Dich an Deinen Studienbetreuer.\r\n                            </div>")));
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\r\n                        ");
            builder.OpenComponent<CardActions>(6);
            builder.CloseComponent();
        };

        /// <summary>
        /// Titel und Untertitel des Kartenkopfes
        /// </summary>
        private RenderFragment KopfFragment(ModulDokumenteViewModel item, RenderFragment untertitel, string abstand) => builder =>
        {
            builder.OpenComponent<CardTitle>(0);
            builder.AddAttribute(1, "ChildContent", TitelFragment(item));
            builder.CloseComponent();
            builder.AddMarkupContent(2, abstand);
            builder.OpenComponent<CardSubTitle>(3);
            // The subtitle fragment from the caller is rendered unchanged inside CardSubTitle.
            builder.AddAttribute(4, "ChildContent", untertitel);
            builder.CloseComponent();
        };

        /// <summary>
        /// Titel des Podcasts
        /// </summary>
        private static RenderFragment TitelFragment(ModulDokumenteViewModel item) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "text-truncate fs-6");
            // The full title is repeated as a tooltip because text-truncate may cut it off
            // visually.
            builder.AddAttribute(2, "title", item.Titel);
            builder.AddContent(3, item.Titel);
            builder.CloseElement();
        };

        /// <summary>
        /// Dauer des Podcasts, sofern bekannt
        /// </summary>
        private RenderFragment DauerFragment(ModulDokumenteViewModel item) => builder =>
        {
            // When Dauer has no value the fragment renders nothing, which leaves the subtitle
            // empty.
            if (item.Dauer.HasValue)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "small");
                builder.OpenElement(2, "i");
                builder.AddAttribute(3, "class", "me-1 " + fontawesome.Dauer);
                builder.AddAttribute(4, "title", "Dauer");
                builder.CloseElement();
                builder.AddMarkupContent(5, "\r\n                                            ");
                // The colons are escaped for the TimeSpan custom format. Example: 1 hour 5 minutes
                // 30 seconds gives 01:05:30.
                builder.AddContent(6, item.Dauer.Value.ToString("hh\\:mm\\:ss"));
                builder.CloseElement();
            }
        };
    }
}
