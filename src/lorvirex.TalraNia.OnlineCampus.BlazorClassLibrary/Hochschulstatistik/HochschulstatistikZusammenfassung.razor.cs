/*
 * Renders a read-only summary of one participant's university statistics record as a vertical
 * Telerik stack inside a form fieldset. BuildRenderTree emits the heading and fieldset and hands
 * RenderInhalt to the stack as its child content. RenderInhalt reads the Hochschulstatistik
 * parameter and emits labelled rows through RenderFeld and section headings through
 * RenderUeberschrift. Optional rows are dropped when their text is blank, and whole sections are
 * dropped when their text is blank or their flag is false. Values that pack several parts
 * separated by '~' are split into separate rows by Teil.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor;
using Telerik.Blazor.Components;

using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Hochschulstatistik
{
    public class HochschulstatistikZusammenfassung : ComponentBase
    {

        /// <summary>
        /// EditorRequired only makes tooling warn when the parameter is left out; RenderInhalt
        /// dereferences it without a null check, so a missing value throws during rendering.
        /// </summary>
        [Parameter, EditorRequired]
        public HochschulstatistikTeilnehmerViewModel Hochschulstatistik { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Zusammenfassung</h3>\r\n\r\n");
            builder.OpenElement(1, "fieldset");
            builder.AddAttribute(2, "class", "k-form-fieldset");
            builder.AddMarkupContent(3, "<legend class=\"k-form-legend\">Zusammenfassung</legend>");
            builder.OpenComponent<TelerikStackLayout>(4);
            builder.AddComponentParameter(5, nameof(TelerikStackLayout.Orientation), StackLayoutOrientation.Vertical);
            builder.AddComponentParameter(6, nameof(TelerikStackLayout.Spacing), "10px");
            // Casting the method group to RenderFragment defers RenderInhalt until the stack
            // layout renders its child content, so the rows are written with the builder the stack
            // supplies.
            builder.AddComponentParameter(7, nameof(TelerikStackLayout.ChildContent), (RenderFragment)RenderInhalt);
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void RenderInhalt(RenderTreeBuilder builder)
        {
            // Read once into a local so every row of one render pass comes from the same object.
            var statistik = Hochschulstatistik;

            // The sequence numbers 0 to 52 are fixed per call site and stay unique even when rows
            // are skipped; Blazor's diff matches frames by sequence, so a new row needs an unused
            // literal number rather than a renumbering or a computed value.
            RenderFeld(builder, 0, "Aktuelle Einschreibungsart: ", statistik.EF033Wert);
            RenderFeld(builder, 1, "Schultyp: ", statistik.EF118Wert);
            RenderFeld(builder, 2, "Jahr des Erwerbs: ", statistik.HochschulzugangsberechtigungJahr);
            RenderFeld(builder, 3, "Ort des Erwerbs: ", statistik.EF119Wert);

            RenderUeberschrift(builder, 4, "Angaben zur ersten Ersteinschreibung in Deutschland");
            // Hochschule and Land rows appear only when filled, while the unconditional rows
            // render even with an empty value, showing just their label.
            if (!string.IsNullOrWhiteSpace(statistik.EF017Wert))
                RenderFeld(builder, 5, "Hochschule: ", statistik.EF017Wert);
            if (!string.IsNullOrWhiteSpace(statistik.EF018Wert))
                RenderFeld(builder, 6, "Land: ", statistik.EF018Wert);
            RenderFeld(builder, 7, "Semesterart: ", statistik.EF019Wert);
            RenderFeld(builder, 8, "Jahr der Ersteinschreibung: ", statistik.AndereHochschuleEingeschriebenJahr);
            RenderFeld(builder, 9, "Anzahl der Semester: ", statistik.EF021Wert);
            if (!string.IsNullOrWhiteSpace(statistik.EF022Wert))
                RenderFeld(builder, 10, "Anzahl der Urlaubssemester: ", statistik.EF022Wert);
            if (!string.IsNullOrWhiteSpace(statistik.EF023Wert))
                RenderFeld(builder, 11, "Anzahl der Praxissemester: ", statistik.EF023Wert);

            // The section appears when either field has non-whitespace text, and then both rows
            // render, an empty one as label only.
            if (!string.IsNullOrWhiteSpace(statistik.EF025Wert) || !string.IsNullOrWhiteSpace(statistik.EF026Wert))
            {
                RenderUeberschrift(builder, 12, "Angaben zum Studium im gleichen Studiengang");
                RenderFeld(builder, 13, "Anzahl der Unterbrechungssemester: ", statistik.EF025Wert);
                RenderFeld(builder, 14, "Art der Unterbrechung: ", statistik.EF026Wert);
            }

            // Gated only by the flag, so a set flag with empty fields still shows the heading and
            // bare labels.
            if (statistik.IsZweithoerer)
            {
                RenderUeberschrift(builder, 15, "Zweithörerangaben");
                // EF062Wert holds three parts separated by '~'; for "a~b~c" indices 0, 1 and 2
                // give a, b and c, and a value with fewer parts leaves the later rows empty.
                RenderFeld(builder, 16, "Angestrebte Abschlussart: ", Teil(statistik.EF062Wert, 0));
                RenderFeld(builder, 17, "Angestrebter Abschluss: ", Teil(statistik.EF062Wert, 1));
                RenderFeld(builder, 18, "Einschreibungsart: ", Teil(statistik.EF062Wert, 2));
                if (!string.IsNullOrWhiteSpace(statistik.EF060Wert))
                    RenderFeld(builder, 19, "Hochschule: ", statistik.EF060Wert);
                if (!string.IsNullOrWhiteSpace(statistik.EF061Wert))
                    RenderFeld(builder, 20, "Land: ", statistik.EF061Wert);
                RenderFeld(builder, 21, "1. Studienfach: ", statistik.EF063Wert);
                RenderFeld(builder, 22, "2. Studienfach: ", statistik.EF064Wert);
            }

            // Any one of the five fields being non-blank shows the whole section, including the
            // three rows split from EF073Wert.
            if (!string.IsNullOrWhiteSpace(statistik.EF071Wert) || !string.IsNullOrWhiteSpace(statistik.EF072Wert)
                || !string.IsNullOrWhiteSpace(statistik.EF073Wert) || !string.IsNullOrWhiteSpace(statistik.EF074Wert)
                || !string.IsNullOrWhiteSpace(statistik.EF075Wert))
            {
                RenderUeberschrift(builder, 23, "Angaben zum vorherigen Semester");
                if (!string.IsNullOrWhiteSpace(statistik.EF071Wert))
                    RenderFeld(builder, 24, "Hochschule: ", statistik.EF071Wert);
                if (!string.IsNullOrWhiteSpace(statistik.EF072Wert))
                    RenderFeld(builder, 25, "Land: ", statistik.EF072Wert);
                RenderFeld(builder, 26, "Angestrebte Abschlussart: ", Teil(statistik.EF073Wert, 0));
                RenderFeld(builder, 27, "Angestrebter Abschluss: ", Teil(statistik.EF073Wert, 1));
                RenderFeld(builder, 28, "Einschreibungsart: ", Teil(statistik.EF073Wert, 2));
                RenderFeld(builder, 29, "1. Studienfach: ", statistik.EF074Wert);
                RenderFeld(builder, 30, "2. Studienfach: ", statistik.EF075Wert);
            }

            if (statistik.HasAbgeschlossenePruefungen)
            {
                RenderUeberschrift(builder, 31, "Angaben der letzten Prüfungen an anderen Hochschulen");
                if (!string.IsNullOrWhiteSpace(statistik.EF089Wert))
                    RenderFeld(builder, 32, "Hochschule: ", statistik.EF089Wert);
                if (!string.IsNullOrWhiteSpace(statistik.EF090Wert))
                    RenderFeld(builder, 33, "Land: ", statistik.EF090Wert);
                RenderFeld(builder, 34, "Prüfungsart der 1. Prüfung: ", Teil(statistik.EF091Wert, 0));
                RenderFeld(builder, 35, "Prüfung: ", Teil(statistik.EF091Wert, 1));
                RenderFeld(builder, 36, "Einschreibungsart: ", Teil(statistik.EF091Wert, 2));
                // The null-conditional operator makes a missing date render an empty label instead
                // of throwing; ToShortDateString formats with the current culture.
                RenderFeld(builder, 37, "Prüfungsdatum der 1. Prüfung: ", statistik.PruefungsdatumErstePruefung?.ToShortDateString());
                RenderFeld(builder, 38, "Prüfungsergebnis der 1. Prüfung: ", statistik.EF097Wert);
                RenderFeld(builder, 39, "Prüfungsnote der 1. Prüfung: ", statistik.EF098Wert);
                RenderFeld(builder, 40, "1. Studienfach: ", statistik.EF092Wert);
                RenderFeld(builder, 41, "2. Studienfach: ", statistik.EF093Wert);
                // Visually separates the first and second exam blocks, which repeat labels such as
                // "Hochschule: ".
                builder.AddMarkupContent(42, "<br>");
                if (!string.IsNullOrWhiteSpace(statistik.EF103Wert))
                    RenderFeld(builder, 43, "Hochschule: ", statistik.EF103Wert);
                if (!string.IsNullOrWhiteSpace(statistik.EF104Wert))
                    RenderFeld(builder, 44, "Land: ", statistik.EF104Wert);
                RenderFeld(builder, 45, "Prüfungsart der 2. Prüfung: ", Teil(statistik.EF105Wert, 0));
                RenderFeld(builder, 46, "Prüfung: ", Teil(statistik.EF105Wert, 1));
                RenderFeld(builder, 47, "Einschreibungsart: ", Teil(statistik.EF105Wert, 2));
                RenderFeld(builder, 48, "Prüfungsdatum der 2. Prüfung: ", statistik.PruefungsdatumZweitePruefung?.ToShortDateString());
                RenderFeld(builder, 49, "Prüfungsergebnis der 2. Prüfung: ", statistik.EF111Wert);
                RenderFeld(builder, 50, "Prüfungsnote der 2. Prüfung: ", statistik.EF112Wert);
                RenderFeld(builder, 51, "1. Studienfach: ", statistik.EF106Wert);
                RenderFeld(builder, 52, "2. Studienfach: ", statistik.EF107Wert);
            }
        }

        /// <summary>
        /// The region gives the inner frames their own sequence space, so every row can reuse 0 to
        /// 4 while the outer sequence tells rows apart. AddContent with an object writes its string
        /// form, and a null value leaves the label empty.
        /// </summary>
        private static void RenderFeld(RenderTreeBuilder builder, int sequence, string bezeichnung, object wert)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "b");
            builder.AddContent(2, bezeichnung);
            builder.CloseElement();
            builder.OpenElement(3, "label");
            builder.AddContent(4, wert);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Uses the same region pattern as RenderFeld; the heading sits between a line break above
        /// and a horizontal rule below.
        /// </summary>
        private static void RenderUeberschrift(RenderTreeBuilder builder, int sequence, string titel)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddMarkupContent(1, "<br>");
            builder.OpenElement(2, "h6");
            builder.AddContent(3, titel);
            builder.CloseElement();
            builder.AddMarkupContent(4, "<hr>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// StringSplitOptions.None keeps empty parts so positions stay aligned: "a~~c" yields "" at
        /// index 1, not c. A null input or an index past the last part returns null.
        /// </summary>
        private static string Teil(string wert, int index)
        {
            return wert?.Split('~', StringSplitOptions.None).ElementAtOrDefault(index);
        }
    }
}
