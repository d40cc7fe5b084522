/*
 * Renders an editable in-cell grid of a trainee's activity-detail rows and keeps the
 * parent-supplied list in step with the user's edits. The grid reads AzubiTaetigkeitenDetails and
 * shows each row's activity name by looking up its TaetigkeitId in AzubiTaetigkeiten. The grid's
 * add, create, update and delete commands go to the private handlers, which change the local list
 * and raise the DeleteTaetigkeit or UpdateTaetigkeit callbacks. A media query sets isSmall, which
 * switches between separate activity and note columns and one combined column. Some editors save
 * when they lose focus through CloseEditorAndSave, which depends on the Grid reference captured
 * during rendering.
 */
#pragma warning disable 1591
#nullable enable

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi 
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;
    using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
    using Telerik.Blazor;
    using Telerik.Blazor.Components;
    using Telerik.SvgIcons;

    /// <summary>
    /// Holds no data of its own beyond isSmall and the Grid reference; the rows and the lookup list
    /// come from the parent as parameters.
    /// </summary>
    public class AzubiTaetigkeitsfeld : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the whole UI on every render; the integer arguments are render-tree sequence
        /// numbers that Blazor uses to diff one render against the next, so each must stay fixed
        /// for its position.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<TelerikMediaQuery>(0);
            __builder.AddComponentParameter(1, "Media", WindowBreakPoints.SmallDown);
            // The media query reports whether the window matches the small breakpoint; because the
            // callback targets this component, Blazor re-renders it afterwards, and the columns
            // below re-evaluate their Visible flags from the new isSmall.
            __builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<bool>(this, (bool matches) => { isSmall = matches; }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n\r\n\r\n");
            __builder.AddMarkupContent(4, "<div class=\"alert alert-info k-bg-primary k-text-light\" role=\"alert\">\r\n    In dieser Sport-, Gesundheits- oder Fitnessanlage möchtest Du gerne Deine Ausbildung starten!\r\n</div>\r\n");

            // The grid is bound directly to the parent's list object, so the Add and Remove calls
            // in the handlers change what the grid shows on its next render.
            __builder.OpenComponent<TelerikGrid<AzubiTaetigkeitDetailViewModel>>(5);
            __builder.AddComponentParameter(6, "Navigable", true);
            __builder.AddComponentParameter(7, "Data", AzubiTaetigkeitenDetails);
            __builder.AddComponentParameter(8, "EditMode", GridEditMode.Incell);
            __builder.AddComponentParameter(9, "Resizable", true);
            __builder.AddComponentParameter(10, "ConfirmDelete", true);
            __builder.AddComponentParameter(11, "OnUpdate", EventCallback.Factory.Create<GridCommandEventArgs>(this, UpdateTaetigkeitItem));
            __builder.AddComponentParameter(12, "OnDelete", EventCallback.Factory.Create<GridCommandEventArgs>(this, DeleteTaetigkeitItem));
            __builder.AddComponentParameter(13, "OnCreate", EventCallback.Factory.Create<GridCommandEventArgs>(this, CreateTaetigkeitItem));
            // OnAdd fires when the Add button is pressed, before the new row is edited; OnCreate
            // fires later, when that new row is saved.
            __builder.AddComponentParameter(14, "OnAdd", EventCallback.Factory.Create<GridCommandEventArgs>(this, AddTaetigkeitItem));
            __builder.AddComponentParameter(15, "GridToolBarTemplate", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridCommandButton>(16);
                __builder2.AddComponentParameter(17, "Command", "Add");
                __builder2.AddComponentParameter(18, "Icon", (object)SvgIcon.Plus);
                __builder2.AddAttribute(19, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.AddMarkupContent(20, "hinzufügen");
                }));
                __builder2.CloseComponent();
            }));
            __builder.AddComponentParameter(21, "GridSettings", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridValidationSettings>(22);
                // Turns on the grid's validation of the edited row.
                __builder2.AddComponentParameter(23, "Enabled", true);
                __builder2.CloseComponent();
            }));
            __builder.AddComponentParameter(24, "GridColumns", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridCommandColumn>(25);
                __builder2.AddComponentParameter(26, "Width", "50px");
                __builder2.AddAttribute(27, "ChildContent", (RenderFragment<object>)(context => __builder3 =>
                {
                    __builder3.OpenComponent<GridCommandButton>(28);
                    __builder3.AddComponentParameter(29, "Command", "Delete");
                    __builder3.AddComponentParameter(30, "Icon", (object)SvgIcon.Trash);
                    __builder3.AddComponentParameter(31, "Size", "sm");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(32, "\r\n        ");

                // AzubiId is kept as a hidden, read-only column; its value is filled in by
                // AddTaetigkeitItem rather than by the user.
                __builder2.OpenComponent<GridColumn>(33);
                __builder2.AddComponentParameter(34, "Field", "AzubiId");
                __builder2.AddComponentParameter(35, "Editable", false);
                __builder2.AddComponentParameter(36, "Visible", (bool?)false);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(37, "\r\n        ");

                __builder2.OpenComponent<GridColumn>(38);
                __builder2.AddComponentParameter(39, "Field", "TaetigkeitId");
                __builder2.AddComponentParameter(40, "Title", "Art");
                __builder2.AddComponentParameter(41, "Width", "310px");
                // Shown only on wider screens; the second TaetigkeitId column below uses the
                // opposite flag, so exactly one of the two is visible at a time.
                __builder2.AddComponentParameter(42, "Visible", (bool?)!isSmall);
                __builder2.AddAttribute(43, "Template", (RenderFragment<object>)(context => __builder3 =>
                {
                    if (context is AzubiTaetigkeitDetailViewModel taetDetail)
                    {
                        // Resolves the display name. Example: a row with TaetigkeitId 3 and a
                        // lookup entry {3, "X"} shows "X". With no match, taetigkeit is null and
                        // the span is empty. SingleOrDefault throws if the lookup list holds two
                        // entries with the same id.
                        var taetigkeit = AzubiTaetigkeiten.SingleOrDefault(p => p.TaetigkeitId == taetDetail.TaetigkeitId);
                        __builder3.OpenElement(44, "span");
                        __builder3.AddContent(45, taetigkeit?.Bezeichnung);
                        __builder3.CloseElement();
                    }
                }));
                __builder2.AddAttribute(46, "EditorTemplate", (RenderFragment<object>)(context => __builder3 =>
                {
                    if (context is AzubiTaetigkeitDetailViewModel taetDetail)
                    {
                        __builder3.OpenComponent<TelerikDropDownList<AzubiTaetigkeitViewModel, int?>>(47);
                        __builder3.AddComponentParameter(48, "AdaptiveMode", AdaptiveMode.None);
                        __builder3.AddComponentParameter(49, "Data", AzubiTaetigkeiten);
                        __builder3.AddComponentParameter(50, "TextField", "Bezeichnung");
                        __builder3.AddComponentParameter(51, "ValueField", "TaetigkeitId");
                        // Losing focus on the dropdown saves the row at once through
                        // CloseEditorAndSave.
                        __builder3.AddComponentParameter(52, "OnBlur", EventCallback.Factory.Create(this, CloseEditorAndSave));
                        __builder3.AddComponentParameter(53, "Value", taetDetail.TaetigkeitId);
                        // The selected id is written straight onto the row object the editor
                        // context refers to, so CloseEditorAndSave later sees the new value
                        // through the grid state.
                        __builder3.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? __value) => { taetDetail.TaetigkeitId = __value; }));
                        __builder3.AddComponentParameter(55, "ValueExpression", (Expression<Func<int?>>)(() => taetDetail.TaetigkeitId));
                        __builder3.AddComponentParameter(56, "DropDownListSettings", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<DropDownListPopupSettings>(57);
                            __builder4.AddComponentParameter(58, "Height", "auto");
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(59, "\r\n        ");

                __builder2.OpenComponent<GridColumn>(60);
                __builder2.AddComponentParameter(61, "Field", "TaetigkeitId");
                __builder2.AddComponentParameter(62, "Title", "Tätigkeitsfeld");
                __builder2.AddComponentParameter(63, "Visible", (bool?)isSmall);
                // On small screens, activity name and note are stacked in this one cell, because
                // the separate note column is hidden there.
                __builder2.AddAttribute(64, "Template", (RenderFragment<object>)(context => __builder3 =>
                {
                    if (context is AzubiTaetigkeitDetailViewModel taetDetail)
                    {
                        var taetigkeit = AzubiTaetigkeiten.SingleOrDefault(p => p.TaetigkeitId == taetDetail.TaetigkeitId);
                        __builder3.OpenComponent<TelerikStackLayout>(65);
                        __builder3.AddComponentParameter(66, "Orientation", StackLayoutOrientation.Vertical);
                        __builder3.AddComponentParameter(67, "Spacing", "6px");
                        __builder3.AddAttribute(68, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenElement(69, "div");
                            __builder4.AddContent(70, taetigkeit?.Bezeichnung);
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(71, "\r\n                        ");
                            __builder4.OpenElement(72, "div");
                            __builder4.AddContent(73, taetDetail.Anmerkung);
                            __builder4.CloseElement();
                        }));
                        __builder3.CloseComponent();
                    }
                }));
                // This combined editor puts the dropdown and the note field side by side or
                // stacked. Neither control has a blur handler, so the change is committed through
                // the grid's in-cell editing, which raises OnUpdate.
                __builder2.AddAttribute(74, "EditorTemplate", (RenderFragment<object>)(context => __builder3 =>
                {
                    if (context is AzubiTaetigkeitDetailViewModel taetDetail)
                    {
                        __builder3.OpenComponent<TelerikStackLayout>(75);
                        __builder3.AddComponentParameter(76, "Orientation", isSmall ? StackLayoutOrientation.Vertical : StackLayoutOrientation.Horizontal);
                        __builder3.AddComponentParameter(77, "Spacing", "8px");
                        __builder3.AddComponentParameter(78, "Class", "mb-2");
                        __builder3.AddAttribute(79, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenElement(80, "div");
                            __builder4.OpenComponent<TelerikDropDownList<AzubiTaetigkeitViewModel, int?>>(81);
                            __builder4.AddComponentParameter(82, "AdaptiveMode", AdaptiveMode.None);
                            __builder4.AddComponentParameter(83, "Data", AzubiTaetigkeiten);
                            __builder4.AddComponentParameter(84, "TextField", "Bezeichnung");
                            __builder4.AddComponentParameter(85, "ValueField", "TaetigkeitId");
                            __builder4.AddComponentParameter(86, "Value", taetDetail.TaetigkeitId);
                            __builder4.AddComponentParameter(87, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? __value) => { taetDetail.TaetigkeitId = __value; }));
                            __builder4.AddComponentParameter(88, "ValueExpression", (Expression<Func<int?>>)(() => taetDetail.TaetigkeitId));
                            __builder4.AddComponentParameter(89, "DropDownListSettings", (RenderFragment)(__builder5 =>
                            {
                                __builder5.OpenComponent<DropDownListPopupSettings>(90);
                                __builder5.AddComponentParameter(91, "Height", "auto");
                                __builder5.CloseComponent();
                            }));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(92, "\r\n                        ");
                            __builder4.OpenElement(93, "div");
                            __builder4.OpenComponent<TelerikTextArea>(94);
                            __builder4.AddComponentParameter(95, "AutoSize", "true");
                            __builder4.AddComponentParameter(96, "Value", taetDetail.Anmerkung);
                            __builder4.AddComponentParameter(97, "ValueChanged", EventCallback.Factory.Create<string>(this, (string __value) => { taetDetail.Anmerkung = __value; }));
                            __builder4.AddComponentParameter(98, "ValueExpression", (Expression<Func<string>>)(() => taetDetail.Anmerkung));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                        }));
                        __builder3.CloseComponent();
                    }
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(99, "\r\n        ");

                __builder2.OpenComponent<GridColumn>(100);
                __builder2.AddComponentParameter(101, "Field", "Anmerkung");
                __builder2.AddComponentParameter(102, "Title", "Anmerkung");
                __builder2.AddComponentParameter(103, "EditorType", (GridEditorType?)GridEditorType.TextArea);
                __builder2.AddComponentParameter(104, "Visible", (bool?)!isSmall);
                __builder2.AddAttribute(105, "Template", (RenderFragment<object>)(context => __builder3 =>
                {
                    if (context is AzubiTaetigkeitDetailViewModel taetDetail)
                    {
                        __builder3.OpenElement(106, "div");
                        // text-wrap lets long notes break across lines instead of widening the
                        // column.
                        __builder3.AddAttribute(107, "class", "text-wrap");
                        __builder3.AddContent(108, taetDetail.Anmerkung);
                        __builder3.CloseElement();
                    }
                }));
                __builder2.AddAttribute(109, "EditorTemplate", (RenderFragment<object>)(context => __builder3 =>
                {
                    if (context is AzubiTaetigkeitDetailViewModel taetDetail)
                    {
                        __builder3.OpenComponent<TelerikTextArea>(110);
                        __builder3.AddComponentParameter(111, "AutoSize", "true");
                        // As with the activity dropdown, leaving the note field saves the row
                        // through CloseEditorAndSave.
                        __builder3.AddComponentParameter(112, "OnBlur", EventCallback.Factory.Create(this, CloseEditorAndSave));
                        __builder3.AddComponentParameter(113, "Value", taetDetail.Anmerkung);
                        __builder3.AddComponentParameter(114, "ValueChanged", EventCallback.Factory.Create<string>(this, (string __value) => { taetDetail.Anmerkung = __value; }));
                        __builder3.AddComponentParameter(115, "ValueExpression", (Expression<Func<string>>)(() => taetDetail.Anmerkung));
                        __builder3.CloseComponent();
                    }
                }));
                __builder2.CloseComponent();
            }));
            // Stores the grid instance after it renders; Grid stays null until then, which is why
            // CloseEditorAndSave reads it with a null-conditional.
            __builder.AddComponentReferenceCapture(116, __value => { Grid = (TelerikGrid<AzubiTaetigkeitDetailViewModel>)__value; });
            __builder.CloseComponent();
        }

    /// <summary>
    /// Stamped onto each newly added row by AddTaetigkeitItem.
    /// </summary>
    [Parameter][EditorRequired] public int AzubiId { get; set; }
    [Parameter][EditorRequired] public EventCallback<AzubiTaetigkeitDetailViewModel> DeleteTaetigkeit { get; set; }
    [Parameter][EditorRequired] public EventCallback<AzubiTaetigkeitDetailViewModel> UpdateTaetigkeit { get; set; }
    /// <summary>
    /// Owned by the parent but changed in place here: rows are added, removed and have their fields
    /// overwritten, so the parent's own reference sees every change.
    /// </summary>
    [Parameter][EditorRequired] public List<AzubiTaetigkeitDetailViewModel> AzubiTaetigkeitenDetails { get; set; } = new();
    /// <summary>
    /// Lookup list for the dropdowns and display names; it is matched on TaetigkeitId and displayed
    /// by Bezeichnung.
    /// </summary>
    [Parameter][EditorRequired]public List<AzubiTaetigkeitViewModel> AzubiTaetigkeiten { get; set; } = new ();

    public TelerikGrid<AzubiTaetigkeitDetailViewModel>? Grid { get; set; }
    /// <summary>
    /// Starts false, so the wide-screen columns show until the media query first reports.
    /// </summary>
    private bool isSmall { get; set; }
    /// <summary>
    /// Reads the grid's state. If a row is being edited and already has a TaetigkeitDetailId, it
    /// runs the normal update logic, then clears the edit fields and writes the state back so the
    /// grid leaves edit mode. A new row, whose id is still null, is left in edit mode so it goes
    /// through the create path instead.
    /// </summary>
    private async Task CloseEditorAndSave()
    {
        GridState<AzubiTaetigkeitDetailViewModel>? state = Grid?.GetState();
        if (state?.EditItem != null)
        {
            AzubiTaetigkeitDetailViewModel? editItem = state.EditItem;
            if (editItem != null)
            {
                if (editItem.TaetigkeitDetailId != null)
                {
                    GridCommandEventArgs args = new GridCommandEventArgs();
                    args.Item = state.EditItem;
                    await UpdateTaetigkeitItem(args);
                    // Both edit fields are cleared only after the update has read state.EditItem;
                    // SetStateAsync then applies the cleared state to the grid.
                    state.EditItem = null;
                    state.OriginalEditItem = null;
                    await Grid!.SetStateAsync(state);
                }
            }
        }
    }
    /// <summary>
    /// Adds the new row only when no row in the list lacks a TaetigkeitDetailId, so there is at
    /// most one unsaved row at a time. Example: if one row already has a null id, a second new item
    /// is dropped. No parent callback is raised here.
    /// </summary>
    private async Task CreateTaetigkeitItem(GridCommandEventArgs args)
    {
        if (!AzubiTaetigkeitenDetails.Any(a => a.TaetigkeitDetailId == null))
        {
            // A non-matching item type is ignored.
            if (args.Item is AzubiTaetigkeitDetailViewModel tItem) AzubiTaetigkeitenDetails!.Add(tItem);
        }
    }

    /// <summary>
    /// Runs before the new row is edited and sets its owner id to this component's AzubiId, so the
    /// row carries it when created.
    /// </summary>
    private void AddTaetigkeitItem(GridCommandEventArgs args)
    {
        if (args.Item is AzubiTaetigkeitDetailViewModel item)
        {
            item.AzubiId = AzubiId;
        }
    }

    /// <summary>
    /// Removes the row from the local list first, then notifies the parent. List.Remove matches by
    /// the view model's equality, which is reference equality unless that type overrides Equals; if
    /// nothing matches, the list is left unchanged but the parent is still notified.
    /// </summary>
    private async Task DeleteTaetigkeitItem(GridCommandEventArgs args)
    {
        if (args.Item is AzubiTaetigkeitDetailViewModel item)
        {
            AzubiTaetigkeitenDetails.Remove(item);
            await DeleteTaetigkeit.InvokeAsync(item);
        }
    }

    /// <summary>
    /// Finds the stored row by TaetigkeitDetailId. SingleOrDefault throws if two rows share an id.
    /// A null id matches the single unsaved row that CreateTaetigkeitItem allows. If no row
    /// matches, nothing happens.
    /// </summary>
    private async Task UpdateTaetigkeitItem(GridCommandEventArgs args)
    {
        if (args.Item is AzubiTaetigkeitDetailViewModel argsItem)
        {
            var taetigkeitDetail =
                AzubiTaetigkeitenDetails.SingleOrDefault(i => i.TaetigkeitDetailId == argsItem.TaetigkeitDetailId);
            if (taetigkeitDetail != null)
            {
                // Only a real change in activity or note counts as an update. Example: changing
                // Anmerkung from "a" to "b" notifies the parent and copies the new values into the
                // stored row. If both values are unchanged, the command is marked cancelled
                // instead.
                if (taetigkeitDetail.TaetigkeitId != argsItem.TaetigkeitId ||
                    taetigkeitDetail.Anmerkung != argsItem.Anmerkung)
                {
                    // The parent is notified before the stored row is overwritten; if the callback
                    // throws, the stored row keeps its old values.
                    await UpdateTaetigkeit.InvokeAsync(argsItem);
                    taetigkeitDetail.Anmerkung = argsItem.Anmerkung;
                    taetigkeitDetail.TaetigkeitId = argsItem.TaetigkeitId;
                    taetigkeitDetail.TaetigkeitDetailId = argsItem.TaetigkeitDetailId;
                }
                else
                {
                    // Setting IsCancelled tells the grid that this update command was cancelled.
                    args.IsCancelled = true;
                }
            }
        }
    }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
