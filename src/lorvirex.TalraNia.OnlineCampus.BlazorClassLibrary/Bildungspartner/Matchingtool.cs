/*
 * Renders a Telerik grid of BildungspartnerBewerberSucheViewModel rows, or a GridSkeleton
 * placeholder while the parent reports loading. The component keeps no data of its own. The row
 * list, the Studiengang choices and the loading flag all come from the parent. The grid's create
 * and delete commands are handed back to the parent's callbacks with the affected row. Rendering
 * is built by hand with RenderTreeBuilder, and the grid's popup settings, toolbar and columns are
 * separate render fragments passed in as grid parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Bildungspartner;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.SvgIcons;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Bildungspartner
{
    public class Matchingtool : ComponentBase
    {
        /// <summary>
        /// When true, the grid is not rendered at all, so any open popup or selection is dropped
        /// when the flag changes.
        /// </summary>
        [Parameter] public bool IsLoading { get; set; } = false;
        [Parameter] [EditorRequired] public EventCallback<BildungspartnerBewerberSucheViewModel> OnAddItem { get; set; }
        [Parameter] [EditorRequired] public EventCallback<BildungspartnerBewerberSucheViewModel> OnDeleteItem { get; set; }
        /// <summary>
        /// Bound directly as the grid's Data. The component never adds to or removes from this
        /// list, so changes appear only after the parent updates it and re-renders.
        /// </summary>
        [Parameter] public List<BildungspartnerBewerberSucheViewModel> BewerberSucheListe { get; set; } = [];
        /// <summary>
        /// Source for the Studiengang dropdown editor: StudiengangKey is the stored value and Titel
        /// is the text shown.
        /// </summary>
        [Parameter][EditorRequired] public List<BildungspartnerAnmeldungStudiengang> StudiengangListe { get; set; } = [];

        private bool IsInEditMode { get; set; } = false;

        /// <summary>
        /// Sequence numbers are fixed literals that stay unique across the nested fragments below,
        /// so Blazor's diffing can match frames between renders; they must not be computed at
        /// runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mt-4");
            if (IsLoading)
            {
                builder.OpenComponent<GridSkeleton>(2);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<TelerikGrid<BildungspartnerBewerberSucheViewModel>>(3);
                builder.AddComponentParameter(4, "Data", BewerberSucheListe);
                builder.AddComponentParameter(5, "EditMode", GridEditMode.Popup);
                builder.AddComponentParameter(6, "SelectionMode", GridSelectionMode.Single);
                builder.AddComponentParameter(7, "Sortable", false);
                builder.AddComponentParameter(8, "Pageable", false);
                // Raised when the popup form is saved for a new row; OnCreateHandler forwards the
                // item to OnAddItem.
                builder.AddComponentParameter(9, "OnCreate", EventCallback.Factory.Create<GridCommandEventArgs>(this, OnCreateHandler));
                builder.AddComponentParameter(10, "OnDelete", EventCallback.Factory.Create<GridCommandEventArgs>(this, OnDeleteHandler));
                // The grid asks for confirmation before raising OnDelete, so OnDeleteItem is only
                // reached for confirmed deletions.
                builder.AddComponentParameter(11, "ConfirmDelete", true);
                builder.AddComponentParameter(12, "SortMode", SortMode.Multiple);
                // The method groups match the RenderFragment delegate signature, so the casts pass
                // them as child content without lambdas.
                builder.AddComponentParameter(13, "GridSettings", (RenderFragment)BuildGridSettings);
                builder.AddComponentParameter(21, "GridToolBarTemplate", (RenderFragment)BuildToolBar);
                builder.AddComponentParameter(27, "GridColumns", (RenderFragment)BuildColumns);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Gives the edit popup a fixed 600px width and lays its form out in a single column with
        /// 16px spacing.
        /// </summary>
        private static void BuildGridSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridPopupEditSettings>(14);
            builder.AddComponentParameter(15, "MinWidth", "600px");
            builder.AddComponentParameter(16, "Width", "600px");
            builder.CloseComponent();
            builder.OpenComponent<GridPopupEditFormSettings>(18);
            builder.AddComponentParameter(19, "Columns", 1);
            builder.AddComponentParameter(20, "ColumnSpacing", "16px");
            builder.CloseComponent();
        }

        /// <summary>
        /// The toolbar holds only the built-in Add command, which opens the popup form with a new
        /// empty item.
        /// </summary>
        private static void BuildToolBar(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridCommandButton>(22);
            builder.AddComponentParameter(23, "Command", "Add");
            builder.AddComponentParameter(24, "Icon", SvgIcon.Plus);
            builder.AddAttribute(25, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                // AddMarkupContent inserts the label as raw markup rather than encoded text.
                contentBuilder.AddMarkupContent(26, "hinzufügen");
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The first three columns are hidden and not editable. This keeps the id properties on
        /// each row while leaving them out of view and out of the popup form.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(28);
            builder.AddComponentParameter(29, "Field", nameof(BildungspartnerBewerberSucheViewModel.Id));
            builder.AddComponentParameter(30, "Visible", (bool?)false);
            builder.AddComponentParameter(31, "Editable", false);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(33);
            builder.AddComponentParameter(34, "Field", nameof(BildungspartnerBewerberSucheViewModel.BildungspartnerId));
            builder.AddComponentParameter(35, "Visible", (bool?)false);
            builder.AddComponentParameter(36, "Editable", false);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(38);
            builder.AddComponentParameter(39, "Field", nameof(BildungspartnerBewerberSucheViewModel.BildungspartnerKontaktId));
            builder.AddComponentParameter(40, "Visible", (bool?)false);
            builder.AddComponentParameter(41, "Editable", false);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(43);
            builder.AddComponentParameter(44, "Field", nameof(BildungspartnerBewerberSucheViewModel.Plz));
            builder.AddComponentParameter(45, "Editable", true);
            builder.AddComponentParameter(46, "Title", "PLZ");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(48);
            builder.AddComponentParameter(49, "Field", nameof(BildungspartnerBewerberSucheViewModel.STUDGANGKEY));
            builder.AddComponentParameter(50, "Editable", true);
            builder.AddComponentParameter(51, "Title", "Studiengang");
            // The display cell shows model.Studiengang, not the STUDGANGKEY value the column is
            // bound to. Rows that are not of the view model type render an empty cell.
            builder.AddAttribute(52, "Template", (RenderFragment<object>)(context => templateBuilder =>
            {
                if (context is BildungspartnerBewerberSucheViewModel model)
                {
                    templateBuilder.OpenElement(53, "span");
                    templateBuilder.AddContent(54, model.Studiengang);
                    templateBuilder.CloseElement();
                }
            }));
            // The editor binds straight to the row object the popup is editing, so a selection
            // changes that object before the grid raises OnCreate.
            builder.AddAttribute(55, "EditorTemplate", (RenderFragment<object>)(context => editorBuilder =>
            {
                var model = context as BildungspartnerBewerberSucheViewModel;
                editorBuilder.OpenComponent<TelerikDropDownList<BildungspartnerAnmeldungStudiengang, string>>(56);
                editorBuilder.AddComponentParameter(57, "Data", StudiengangListe);
                editorBuilder.AddComponentParameter(58, "ValueField", nameof(BildungspartnerAnmeldungStudiengang.StudiengangKey));
                editorBuilder.AddComponentParameter(59, "TextField", nameof(BildungspartnerAnmeldungStudiengang.Titel));
                editorBuilder.AddComponentParameter(60, "Value", model.STUDGANGKEY);
                // Writes the selected StudiengangKey into STUDGANGKEY. ValueExpression then lets
                // form validation locate the same property.
                editorBuilder.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                {
                    model.STUDGANGKEY = value;
                }));
                editorBuilder.AddComponentParameter(62, "ValueExpression", (Expression<Func<string>>)(() => model.STUDGANGKEY));
                // The dropdown popup sizes to its content but is capped at 300px, so long
                // Studiengang lists scroll.
                editorBuilder.AddComponentParameter(63, "DropDownListSettings", (RenderFragment)(settingsBuilder =>
                {
                    settingsBuilder.OpenComponent<DropDownListPopupSettings>(64);
                    settingsBuilder.AddComponentParameter(65, "Height", "auto");
                    settingsBuilder.AddComponentParameter(66, "MaxHeight", "300px");
                    settingsBuilder.CloseComponent();
                }));
                editorBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridCommandColumn>(68);
            builder.AddComponentParameter(69, "ShowColumnMenu", false);
            builder.AddComponentParameter(70, "Width", "60px");
            // Each row gets only a Delete button; the row context is not needed because the grid
            // supplies the item in OnDelete.
            builder.AddAttribute(71, "ChildContent", (RenderFragment<object>)(deleteContext => commandBuilder =>
            {
                commandBuilder.OpenComponent<GridCommandButton>(72);
                commandBuilder.AddComponentParameter(73, "Command", "Delete");
                commandBuilder.AddComponentParameter(74, "Icon", SvgIcon.Trash);
                commandBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Items that are not the view model type are ignored silently. Awaiting the parent
        /// callback keeps the grid's command pending until the parent has finished.
        /// </summary>
        private async Task OnCreateHandler(GridCommandEventArgs args)
        {
            if (args.Item is BildungspartnerBewerberSucheViewModel item)
            {
                await OnAddItem.InvokeAsync(item);
            }
        }

        private async Task OnDeleteHandler(GridCommandEventArgs args)
        {
            if (args.Item is BildungspartnerBewerberSucheViewModel item)
            {
                await OnDeleteItem.InvokeAsync(item);
            }
        }
    }
}
