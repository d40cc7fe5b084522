/*
 * Tests the Azubi overview page against one shared azubi model whose five detail lists hold one to
 * five rows. RenderUebersicht routes every Save, Update, Delete, GenerateLebenslauf and
 * DownloadFile callback into the raised list as name and item pairs, so each test can assert
 * exactly which callback fired and with what. Helpers reach into the markup by tab panel. Panel
 * picks the panel by index (0 is Stammdaten, 1 to 5 are the grids), Zeilen returns a grid's data
 * rows and Zelle returns a cell by column title. The grids edit the azubi lists in place, so tests
 * compare those lists with the rendered rows.
 */
using System.Collections;
using AngleSharp.Dom;
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.AspNetCore.Components.Forms;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Azubi;

public class AzubiUebersichtTests : CampusTestContext
{
    private const string UploadUrl = "https://campus.test/api/azubi/upload";

    /// <summary>
    /// The length of each list equals its tab number: one Taetigkeit, two Ausbildungen, up to five
    /// uploads. This matches the badge counts in Abschnitte and the mapping in Liste.
    /// </summary>
    private readonly AzubiViewModel azubi = new()
    {
        AzubiId = 42, Vorname = "Lena", Name = "Berg",
        TaetigkeitenDetails = Rows(1, i => new AzubiTaetigkeitDetailViewModel { TaetigkeitDetailId = i, AzubiId = 42, TaetigkeitId = 1, Anmerkung = $"Anmerkung {i}" }),
        AusbildungenDetails = Rows(2, i => new AzubiAusbildungDetailViewModel { AusbildungId = i, AzubiId = 42, AubArt = 1, AusbildungText = $"Schule {i}" }),
        BerufserfahrungDetails = Rows(3, i => new AzubiBerufserfahrungDetailViewModel { BerufserfahrungId = i, AzubiId = 42, JobArtId = 1, Branche = $"Branche {i}" }),
        PlzGebieteDetails = Rows(4, i => new AzubiPlzGebieteDetailsViewModel { PlzGebietDetailId = i, AzubiId = 42, PlzGebietId = 1, PlzGebiet = $"Gebiet {i}" }),
        UploadDetails = Rows(5, i => new AzubiUploadDetailViewModel { UploadId = i, AzubiId = 42, UploadTypId = 1, Titel = $"Titel {i}", FileName = $"datei{i}.pdf" }),
    };

    /// <summary>
    /// Entries are stored in firing order, so a whole sequence can be compared at once.
    /// </summary>
    private readonly List<(string Callback, object? Item)> raised = new();

    /// <summary>The first property of every row type is its id, null until the backend saved the row.</summary>
    private static object? Id(object row) => row.GetType().GetProperties()[0].GetValue(row);
    /// <summary>
    /// Reads a property by name through reflection; an unknown name makes GetProperty return null,
    /// and the call on it throws.
    /// </summary>
    private static object? Wert(object row, string property) => row.GetType().GetProperty(property)!.GetValue(row);

    /// <summary>
    /// Rows(3, f) calls f(1), f(2), f(3), so generated ids start at 1 and the row at index 1 has id
    /// 2.
    /// </summary>
    private static List<T> Rows<T>(int count, Func<int, T> row) => Enumerable.Range(1, count).Select(row).ToList();

    /// <summary>
    /// Tab 5, and any other number, maps to UploadDetails. The result is the non-generic IList so a
    /// test can count and index any of the five typed lists.
    /// </summary>
    private static IList Liste(AzubiViewModel a, int tab) => tab switch
    {
        1 => a.TaetigkeitenDetails, 2 => a.AusbildungenDetails, 3 => a.BerufserfahrungDetails, 4 => a.PlzGebieteDetails, _ => a.UploadDetails,
    };

    private IRenderedComponent<AzubiUebersicht> RenderUebersicht() => Render<AzubiUebersicht>(p => p
        .Add(x => x.Azubi, azubi)
        .Add(x => x.AzubiTaetigkeiten, [new() { TaetigkeitId = 1, Bezeichnung = "Fitnessstudio" }])
        .Add(x => x.AzubiAusbildungen, [new() { AusbildungId = 1, Ausbildung = "Abitur" }])
        .Add(x => x.AzubiJobarten, [new() { JobartId = 1, Jobart = "Minijob" }])
        .Add(x => x.AzubiPlzGebiete, [new() { PlzGebietId = 1, PlzGebiet = "Berlin" }])
        .Add(x => x.AzubiUploadTypen, [new() { UploadTypId = 1, Bezeichnung = "Zeugnis" }, new() { UploadTypId = 2, Bezeichnung = "Lizenz" }])
        .Add(x => x.Laender, [new() { LandId = 1, Land = "Deutschland" }])
        .Add(x => x.KontaktArten, [new() { KontaktartId = 1, Bezeichnung = "E-Mail" }])
        .Add(x => x.UploadSaveUrl, UploadUrl)
        .Add(x => x.OnSave, (AzubiViewModel a) => raised.Add(("OnSave", a)))
        .Add(x => x.UpdateTaetigkeit, (AzubiTaetigkeitDetailViewModel i) => raised.Add(("UpdateTaetigkeit", i)))
        .Add(x => x.DeleteTaetigkeit, (AzubiTaetigkeitDetailViewModel i) => raised.Add(("DeleteTaetigkeit", i)))
        .Add(x => x.UpdateAusbildung, (AzubiAusbildungDetailViewModel i) => raised.Add(("UpdateAusbildung", i)))
        .Add(x => x.DeleteAusbildung, (AzubiAusbildungDetailViewModel i) => raised.Add(("DeleteAusbildung", i)))
        .Add(x => x.UpdateBerufserfahrung, (AzubiBerufserfahrungDetailViewModel i) => raised.Add(("UpdateBerufserfahrung", i)))
        .Add(x => x.DeleteBerufserfahrung, (AzubiBerufserfahrungDetailViewModel i) => raised.Add(("DeleteBerufserfahrung", i)))
        .Add(x => x.UpdatePlzDetail, (AzubiPlzGebieteDetailsViewModel i) => raised.Add(("UpdatePlzDetail", i)))
        .Add(x => x.DeletePlzDetail, (AzubiPlzGebieteDetailsViewModel i) => raised.Add(("DeletePlzDetail", i)))
        .Add(x => x.UpdateUploadDetail, (AzubiUploadDetailViewModel i) => raised.Add(("UpdateUploadDetail", i)))
        .Add(x => x.DeleteUploadDetail, (AzubiUploadDetailViewModel i) => raised.Add(("DeleteUploadDetail", i)))
        .Add(x => x.GenerateLebenslauf, () => raised.Add(("GenerateLebenslauf", null)))
        .Add(x => x.DownloadFile, (int id) => raised.Add(("DownloadFile", id))));

    /// <summary>The tab panel of a section (PersistTabContent renders all six).</summary>
    private static IElement Panel(IRenderedComponent<AzubiUebersicht> cut, int tab) => cut.FindAll("div[role=tabpanel]")[tab];

    /// <summary>
    /// Leaves out the row currently being inserted, so the count covers only rows that exist in the
    /// list.
    /// </summary>
    private static IElement[] Zeilen(IRenderedComponent<AzubiUebersicht> cut, int tab)
        => Panel(cut, tab).QuerySelectorAll("tbody tr.k-master-row:not(.k-grid-add-row)").ToArray();

    /// <summary>
    /// Finds the column by header text, then takes the cell at that position in the chosen row. In
    /// the upload grid, for example, "Dokument" in row 1 gives the button of the upload with id 2.
    /// </summary>
    private static IElement Zelle(IRenderedComponent<AzubiUebersicht> cut, int tab, string spalte, int zeile = 0)
    {
        var titel = Panel(cut, tab).QuerySelectorAll("thead th").Select(th => th.TextContent).ToList();
        return Zeilen(cut, tab)[zeile].Children[titel.IndexOf(spalte)];
    }

    /// <summary>
    /// Joins the header text with the badge count when there is one, e.g. "Ausbildung 2".
    /// Stammdaten has no badge, which is why Abschnitte lists it bare.
    /// </summary>
    private static IEnumerable<string> Kopfzeilen(IRenderedComponent<AzubiUebersicht> cut, string item) => cut.FindAll(item).Select(li =>
        li.QuerySelector(".panelbar-header")!.TextContent + (li.QuerySelector(".badge") is { } badge ? " " + badge.TextContent : ""));

    private static readonly string[] Abschnitte =
        ["Stammdaten", "Deine Präferenzen! 1", "Ausbildung 2", "Berufserfahrung 3", "Region 4", "Deine Bewerbungsunterlagen (Dokumente) 5"];

    [Fact]
    public void Shows_six_sections_with_counts_and_saves_changed_master_data_through_OnSave()
    {
        var cut = RenderUebersicht();
        Assert.Equal(Abschnitte, Kopfzeilen(cut, "li[role=tab]"));

        // Changing a field marks the form as unsaved, shown by the asterisk on the submit button,
        // and a successful submit removes it.
        cut.WaitForElement("#Vorname").Change("Mia");
        var speichern = () => Panel(cut, 0).QuerySelector("button[type=submit]")!.TextContent;
        Assert.Equal("Speichern*", speichern());
        Panel(cut, 0).QuerySelector("form")!.Submit();

        var (callback, item) = Assert.Single(raised);
        Assert.Equal(("OnSave", "Mia"), (callback, ((AzubiViewModel)item!).Vorname));
        Assert.Equal("Speichern", speichern());
    }

    [Fact]
    public void Small_screens_show_the_sections_as_panels_and_keep_the_open_one_when_parameters_are_set_again()
    {
        var cut = RenderUebersicht();
        // only the page's own query: switching it disposes the tab contents with their queries (SetMediaQueries would touch those)
        var query = cut.FindComponent<TelerikMediaQuery>().Instance;
        // Reporting a matching small-screen query replaces the tab strip with a panel bar holding
        // the same six headers.
        cut.InvokeAsync(() => query.OnMediaChange(true));
        Assert.Empty(cut.FindAll("li[role=tab]"));
        Assert.Equal(Abschnitte, Kopfzeilen(cut, "li[role=treeitem]"));

        // Index 4 is the Region section, counting Stammdaten as 0.
        cut.FindAll("li[role=treeitem] .k-link")[4].Click();
        Assert.Contains("In Welcher Region", cut.Find("li.k-expanded .k-panelbar-content").TextContent);

        // Setting the parameters again must not collapse the panel the user opened.
        cut.Render(p => p.Add(x => x.Azubi, azubi));
        Assert.Contains("Region", cut.Find("li.k-expanded .panelbar-header").TextContent);
    }

    [Theory]
    [InlineData(1, "DeleteTaetigkeit", false)]
    [InlineData(2, "DeleteAusbildung", false)]
    [InlineData(3, "DeleteBerufserfahrung", true)]
    [InlineData(4, "DeletePlzDetail", true)]
    [InlineData(5, "DeleteUploadDetail", false)]
    public void Each_grid_adds_a_row_for_the_azubi_and_deletes_a_row_raising_its_Delete_callback(int tab, string deleteCallback, bool popup)
    {
        var cut = RenderUebersicht();
        var liste = Liste(azubi, tab);
        var anzahl = liste.Count;

        // Grids 3 and 4 edit in a popup that is submitted; the others commit the new row when
        // focus moves to another cell.
        Panel(cut, tab).QuerySelector("button.k-grid-add-command")!.Click();
        if (popup)
            Panel(cut, tab).QuerySelector(".k-grid-edit-window form")!.Submit();
        else
            Zeilen(cut, tab)[0].Children[0].Click(); // leaving the new row creates it

        Assert.Equal(anzahl + 1, liste.Count);
        var neu = liste[anzahl]!;
        // The new row is appended at the end with a null id, meaning not yet saved, and AzubiId
        // already set to 42.
        Assert.Equal((null, (object)42), (Id(neu), Wert(neu, "AzubiId")));
        Assert.Equal(anzahl + 1, Zeilen(cut, tab).Length);

        var erste = liste[0];
        // Deleting the first row must raise the tab's Delete callback with that same instance and
        // remove it from the model list.
        Zeilen(cut, tab)[0].QuerySelector("button.k-grid-delete-command")!.Click();

        Assert.Equal((deleteCallback, erste), Assert.Single(raised));
        Assert.DoesNotContain(erste, liste.Cast<object>());
        Assert.Equal(anzahl, Zeilen(cut, tab).Length);
    }

    [Theory]
    [InlineData(1, "Anmerkung", "Anmerkung", "textarea", "UpdateTaetigkeit")]
    [InlineData(2, "Anmerkung", "AusbildungText", "textarea", "UpdateAusbildung")]
    [InlineData(5, "Titel", "Titel", "input", "UpdateUploadDetail")]
    public void Editing_a_cell_raises_Update_with_the_edited_copy_then_applies_it_and_an_unchanged_edit_raises_nothing(
        int tab, string spalte, string property, string editor, string updateCallback)
    {
        var cut = RenderUebersicht();
        var original = Liste(azubi, tab)[0]!;

        // Column title and property can differ: in tab 2 the "Anmerkung" column edits
        // AusbildungText.
        Zelle(cut, tab, spalte).Click();
        Zelle(cut, tab, spalte).QuerySelector(editor)!.Change("geändert");
        Zeilen(cut, tab)[^1].Children[0].Click(); // leaving the cell

        var (callback, kopie) = Assert.Single(raised);
        Assert.Equal(updateCallback, callback);
        // Update receives a copy, not the row itself, yet the original shows the new value too
        // once the edit is applied.
        Assert.NotSame(original, kopie);
        Assert.Equal(("geändert", "geändert"), (Wert(kopie!, property), Wert(original, property)));
        Assert.Contains("geändert", Zelle(cut, tab, spalte).TextContent);

        // Opening and leaving the cell again without a change must not raise a second Update.
        Zelle(cut, tab, spalte).Click();
        Zeilen(cut, tab)[^1].Children[0].Click();
        Assert.Single(raised);
    }

    [Fact]
    public void Documents_upload_into_the_row_download_by_id_and_generate_the_Lebenslauf()
    {
        // The JS upload answers "gespeichert" to every call made in this test.
        var upload = JSInterop.Setup<string?>("telerikStandIn.upload", _ => true);
        upload.SetResult("gespeichert");
        var cut = RenderUebersicht();

        Panel(cut, 5).QuerySelectorAll("button").Single(b => b.TextContent == "Lebenslauf erstellen").Click();
        // Row 1 holds the upload with id 2, so DownloadFile receives the id, not the row index.
        Zelle(cut, 5, "Dokument", zeile: 1).QuerySelector("button")!.Click();
        Assert.Equal([("GenerateLebenslauf", null), ("DownloadFile", (object?)2)], raised);

        Zelle(cut, 5, "Datei").Click();
        // The upload control is chosen by its SaveUrl because other TelerikUpload components may
        // be rendered as well.
        cut.FindComponents<TelerikUpload>().Single(u => u.Instance.SaveUrl == UploadUrl)
            .FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("Zeugnis", "zeugnis.pdf"));

        // The upload finishes asynchronously, so the test waits for the third callback.
        cut.WaitForAssertion(() => Assert.Equal(3, raised.Count));
        var gesendet = upload.Invocations.Single().Arguments;
        Assert.Equal((UploadUrl, "file"), (gesendet[1], gesendet[2]));
        // Besides the file, the request carries the row's upload id and the azubi id as extra
        // data.
        Assert.Equal(new Dictionary<string, object> { ["uploadid"] = 1, ["azubiid"] = 42 }, gesendet[3]);
        var (callback, item) = raised[2];
        // The Update receives row 1 with the uploaded file name, and the model row itself now has
        // that name as well.
        Assert.Equal(("UpdateUploadDetail", 1, "zeugnis.pdf"), (callback, ((AzubiUploadDetailViewModel)item!).UploadId, ((AzubiUploadDetailViewModel)item).FileName));
        Assert.Equal("zeugnis.pdf", azubi.UploadDetails[0].FileName);
    }
}
