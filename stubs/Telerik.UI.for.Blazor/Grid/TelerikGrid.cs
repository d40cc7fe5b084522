// Stand-in for Telerik UI for Blazor, written from the library's callers.
// A plain HTML table: no theme, no paging (all rows show), no virtual scrolling, no column menu.
using System.Globalization;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Telerik.Blazor.Components.Grid;
using Telerik.DataSource;

namespace Telerik.Blazor.Components;

/// <summary>
/// The grid. Columns, command buttons, the search box and the settings find it as a cascading value and
/// register in declaration order. Each render reads <see cref="Data"/> afresh and filters, searches and sorts it.
/// Editing (Incell or Popup) always works on a copy of the item; the grid never writes the copy back.
/// </summary>
public class TelerikGrid<TItem> : ComponentBase, IGridHost, IDisposable
{
    // ---------------------------------------------------------------- parameters

    /// <summary>The rows; <c>null</c> counts as empty. Lists changed in place show on the next render.</summary>
    [Parameter] public IEnumerable<TItem>? Data { get; set; }

    [Parameter] public GridEditMode EditMode { get; set; }
    /// <summary>
    /// Never read in this stub, so it adds no keyboard navigation beyond Enter, Tab and Esc in an
    /// edited cell; in Telerik it lets users move between cells with the keyboard.
    /// </summary>
    [Parameter] public bool Navigable { get; set; }
    /// <summary>
    /// Ignored here, so columns keep their widths; in Telerik, true lets users drag column borders
    /// to resize.
    /// </summary>
    [Parameter] public bool Resizable { get; set; }
    /// <summary>
    /// Ignored here, so columns stay in declaration order; in Telerik, true lets users drag headers
    /// to reorder columns.
    /// </summary>
    [Parameter] public bool Reorderable { get; set; }
    [Parameter] public bool Sortable { get; set; }
    [Parameter] public bool Pageable { get; set; }
    [Parameter] public bool ShowColumnMenu { get; set; }
    [Parameter] public bool ConfirmDelete { get; set; }
    [Parameter] public int PageSize { get; set; } = 10;
    [Parameter] public decimal RowHeight { get; set; }
    [Parameter] public GridScrollMode ScrollMode { get; set; }
    /// <summary>
    /// Never read here, so rows cannot be selected; in Telerik, Single or Multiple mode selects
    /// rows when they are clicked.
    /// </summary>
    [Parameter] public GridSelectionMode SelectionMode { get; set; }
    [Parameter] public SortMode SortMode { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Size { get; set; }

    [Parameter] public EventCallback<GridCommandEventArgs> OnAdd { get; set; }
    [Parameter] public EventCallback<GridCommandEventArgs> OnCreate { get; set; }
    [Parameter] public EventCallback<GridCommandEventArgs> OnUpdate { get; set; }
    [Parameter] public EventCallback<GridCommandEventArgs> OnDelete { get; set; }

    /// <summary>Raised for custom commands only (not for Add, Delete, ExcelExport).</summary>
    [Parameter] public EventCallback<GridCommandEventArgs> OnCommand { get; set; }

    [Parameter] public EventCallback<GridRowClickEventArgs> OnRowClick { get; set; }
    [Parameter] public Action<GridRowRenderEventArgs>? OnRowRender { get; set; }
    [Parameter] public EventCallback<GridStateEventArgs<TItem>> OnStateInit { get; set; }

    [Parameter] public RenderFragment? GridColumns { get; set; }
    [Parameter] public RenderFragment? GridToolBarTemplate { get; set; }

    /// <summary>Legacy name of <see cref="GridToolBarTemplate"/>.</summary>
    [Parameter] public RenderFragment? GridToolBar { get; set; }

    [Parameter] public RenderFragment? GridSettings { get; set; }
    [Parameter] public RenderFragment? GridExport { get; set; }
    [Parameter] public RenderFragment? NoDataTemplate { get; set; }

    /// <summary>Legacy name of <see cref="NoDataTemplate"/>.</summary>
    [Parameter] public RenderFragment? GridNoRecordsTemplate { get; set; }

    /// <summary>Columns declared directly inside the grid.</summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }

    [Parameter] public RenderFragment<TItem>? DetailTemplate { get; set; }

    [CascadingParameter] private DialogFactory? Dialogs { get; set; }

    [Inject] private IJSRuntime JS { get; set; } = default!;

    // ---------------------------------------------------------------- state

    private readonly List<object> columns = new();
    private readonly List<bool?> columnVisibility = new(); // state overrides by column index
    private bool collectingColumns = true;
    private bool rebuildColumns;
    private int columnsKey;
    private int collectedKey = -1;

    private List<SortDescriptor> sorts = new();
    private List<IFilterDescriptor> filters = new();
    private List<TItem> expanded = new();
    private string? searchText;
    private bool stateReady;

    private bool editing;
    private TItem? editItem;
    private TItem? editOriginal;
    private bool editIsNew;
    private object? editColumn;
    private EditContext? popupContext;

    private ElementReference root;
    private DotNetObjectReference<GridOutsideClickTarget>? outsideTarget;
    private int? outsideListenerId;
    private bool outsideBusy;
    private (string FileName, string Base64)? pendingDownload;
    private bool disposed;

    GridValidationSettings? IGridHost.ValidationSettings { get; set; }
    GridPopupEditSettings? IGridHost.PopupEditSettings { get; set; }
    GridPopupEditFormSettings? IGridHost.PopupEditFormSettings { get; set; }
    GridExcelExport? IGridHost.ExcelExport { get; set; }

    private IGridHost Host => this;

    // ---------------------------------------------------------------- public methods

    /// <summary>The current state: sorts, filters, column visibility, expanded rows and the live edit copy.</summary>
    public GridState<TItem> GetState()
    {
        var columnStates = new List<GridColumnState>();
        for (var i = 0; i < columns.Count; i++)
        {
            columnStates.Add(new GridColumnState { Visible = VisibilityOverride(i) ?? ParameterVisible(columns[i]) });
        }

        // The search text is left out of the state here, unlike Telerik, whose state carries it as
        // SearchFilter.
        return new GridState<TItem>
        {
            ColumnStates = columnStates,
            EditItem = editing ? editItem! : default!,
            OriginalEditItem = editing && !editIsNew ? editOriginal! : default!,
            ExpandedItems = new List<TItem>(expanded),
            SortDescriptors = new List<SortDescriptor>(sorts),
            FilterDescriptors = new List<IFilterDescriptor>(filters),
        };
    }

    /// <summary>
    /// Applies sorts, filters, column visibility and expanded rows, then re-renders. An <c>EditItem</c> of
    /// <c>null</c> leaves edit mode silently (no OnUpdate).
    /// </summary>
    public async Task SetStateAsync(GridState<TItem> state)
    {
        if (state is null)
        {
            return;
        }
        ApplyState(state, includeEdit: true);
        if (!disposed)
        {
            await InvokeAsync(StateHasChanged);
        }
    }

    // ---------------------------------------------------------------- lifecycle

    protected override async Task OnInitializedAsync()
    {
        if (OnStateInit.HasDelegate)
        {
            var args = new GridStateEventArgs<TItem> { GridState = GetState() };
            await OnStateInit.InvokeAsync(args);
            if (args.GridState is not null)
            {
                ApplyState(args.GridState, includeEdit: false);
            }
        }
        stateReady = true;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (disposed)
        {
            return;
        }

        if (pendingDownload is { } download)
        {
            pendingDownload = null;
            try
            {
                await JS.InvokeVoidAsync("telerikStandIn.downloadFile", download.FileName, "text/csv;charset=utf-8", download.Base64);
            }
            catch (Exception)
            {
                // no JS (prerendering, tests without interop set up): nothing to download to
            }
        }

        await UpdateOutsideClickListenerAsync();
    }

    private async Task UpdateOutsideClickListenerAsync()
    {
        if (outsideBusy)
        {
            return;
        }
        var wanted = editing && EditMode != GridEditMode.Popup;
        outsideBusy = true;
        try
        {
            if (wanted && outsideListenerId is null)
            {
                outsideTarget ??= DotNetObjectReference.Create(new GridOutsideClickTarget(OnOutsideClickAsync));
                outsideListenerId = await JS.InvokeAsync<int>("telerikStandIn.addOutsideClick", outsideTarget, root, null);
            }
            else if (!wanted && outsideListenerId is int id)
            {
                outsideListenerId = null;
                await JS.InvokeVoidAsync("telerikStandIn.removeOutsideClick", id);
            }
        }
        catch (Exception)
        {
            // no JS available: clicks inside the grid, Enter, Tab and Esc still end the edit
        }
        finally
        {
            outsideBusy = false;
        }
    }

    private Task OnOutsideClickAsync() => InvokeAsync(async () =>
    {
        if (editing && EditMode != GridEditMode.Popup)
        {
            await CommitEditAsync();
            StateHasChanged();
        }
    });

    void IDisposable.Dispose()
    {
        disposed = true;
        if (outsideListenerId is int id)
        {
            outsideListenerId = null;
            try
            {
                _ = JS.InvokeVoidAsync("telerikStandIn.removeOutsideClick", id).AsTask()
                    .ContinueWith(t => _ = t.Exception, TaskScheduler.Default);
            }
            catch (Exception)
            {
            }
        }
        outsideTarget?.Dispose();
    }

    // ---------------------------------------------------------------- column registration

    void IGridHost.RegisterColumn(object column)
    {
        if (columns.Contains(column))
        {
            return;
        }
        columns.Add(column);
        if (!collectingColumns)
        {
            // A column appeared after the others (e.g. inside an @if): its place is unknown, so the next
            // render re-creates all column declarations, which then register in declaration order.
            rebuildColumns = true;
            StateHasChanged();
        }
    }

    void IGridHost.UnregisterColumn(object column) => columns.Remove(column);

    // ---------------------------------------------------------------- rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (rebuildColumns)
        {
            rebuildColumns = false;
            columnsKey++;
            columns.Clear();
        }

        var css = "k-grid telerik-grid";
        if (!string.IsNullOrWhiteSpace(Class))
        {
            css += " " + Class;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", css);
        if (!string.IsNullOrEmpty(Id))
        {
            builder.AddAttribute(2, "id", Id);
        }
        if (!string.IsNullOrEmpty(Width))
        {
            builder.AddAttribute(3, "style", $"width: {Width};");
        }
        builder.AddElementReferenceCapture(4, r => root = r);

        builder.OpenComponent<CascadingValue<IGridHost>>(5);
        builder.AddComponentParameter(6, "Value", (IGridHost)this);
        builder.AddComponentParameter(7, "IsFixed", true);
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)RenderInsideCascade);
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderInsideCascade(RenderTreeBuilder builder)
    {
        if (collectedKey != columnsKey)
        {
            // This render creates a fresh set of declarations: they register in declaration order during
            // its diff, until the body (rendered after them) ends the collection.
            collectedKey = columnsKey;
            collectingColumns = true;
        }

        // The declarations (columns, settings, export) first; they render nothing visible.
        builder.OpenElement(0, "div");
        builder.SetKey(columnsKey);
        builder.AddAttribute(1, "class", "k-grid-declarations");
        builder.AddAttribute(2, "style", "display: none;");
        builder.AddContent(3, GridSettings);
        builder.AddContent(4, GridExport);
        builder.AddContent(5, GridColumns);
        builder.AddContent(6, ChildContent);
        builder.CloseElement();

        // The visible part renders after the declarations have their parameters for this pass.
        builder.OpenComponent<GridDefer>(7);
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)RenderBody);
        builder.CloseComponent();
    }

    private void RenderBody(RenderTreeBuilder builder)
    {
        collectingColumns = false;

        var visible = VisibleColumns();
        var rows = stateReady ? ComputeView() : new List<TItem>();
        var showNewRow = editing && editIsNew && EditMode != GridEditMode.Popup;

        // toolbar
        if (GridToolBarTemplate is not null || GridToolBar is not null)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "k-toolbar k-grid-toolbar");
            builder.AddContent(2, GridToolBarTemplate);
            builder.AddContent(3, GridToolBar);
            builder.CloseElement();
        }

        builder.OpenElement(10, "table");
        builder.AddAttribute(11, "class", "k-grid-table k-table");

        // header
        builder.OpenElement(12, "thead");
        builder.AddAttribute(13, "class", "k-grid-header k-table-thead");
        builder.OpenElement(14, "tr");
        builder.AddAttribute(15, "class", "k-table-row");
        foreach (var column in visible)
        {
            builder.OpenRegion(16);
            RenderHeaderCell(builder, column);
            builder.CloseRegion();
        }
        builder.CloseElement();
        builder.CloseElement();

        // rows
        builder.OpenElement(20, "tbody");
        builder.AddAttribute(21, "class", "k-table-tbody");
        var usedKeys = new HashSet<object>();
        if (showNewRow)
        {
            builder.OpenRegion(22);
            RenderRow(builder, editItem!, visible, isNewRow: true, index: -1, usedKeys);
            builder.CloseRegion();
        }
        for (var i = 0; i < rows.Count; i++)
        {
            builder.OpenRegion(23);
            RenderRow(builder, rows[i], visible, isNewRow: false, index: i, usedKeys);
            builder.CloseRegion();
        }
        if (rows.Count == 0 && !showNewRow)
        {
            builder.OpenElement(24, "tr");
            builder.AddAttribute(25, "class", "k-grid-norecords k-table-row");
            builder.OpenElement(26, "td");
            builder.AddAttribute(27, "colspan", Math.Max(1, visible.Count));
            if (NoDataTemplate is not null || GridNoRecordsTemplate is not null)
            {
                builder.AddContent(28, NoDataTemplate);
                builder.AddContent(29, GridNoRecordsTemplate);
            }
            else if (stateReady)
            {
                // Fixed German text here; Telerik takes this message from its localization
                // messages.
                builder.AddContent(30, "Keine Einträge vorhanden.");
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        // footer
        if (visible.Any(c => c is GridColumn { FooterTemplate: not null }))
        {
            builder.OpenElement(40, "tfoot");
            builder.AddAttribute(41, "class", "k-grid-footer k-table-tfoot");
            builder.OpenElement(42, "tr");
            builder.AddAttribute(43, "class", "k-table-row");
            foreach (var column in visible)
            {
                builder.OpenElement(44, "td");
                builder.AddAttribute(45, "class", "k-table-td");
                if (column is GridColumn { FooterTemplate: { } footer })
                {
                    // Passes the list of shown rows. Telerik passes a footer template context that
                    // holds the aggregate results instead.
                    builder.AddContent(46, footer(rows));
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement(); // table

        if (editing && EditMode == GridEditMode.Popup)
        {
            builder.OpenRegion(50);
            RenderPopup(builder);
            builder.CloseRegion();
        }
    }

    private void RenderHeaderCell(RenderTreeBuilder builder, object column)
    {
        var gridColumn = column as GridColumn;
        var field = gridColumn?.Field;
        var sortable = Sortable && gridColumn is not null && !string.IsNullOrEmpty(field);
        var sort = sortable ? sorts.FirstOrDefault(s => s.Member == field) : null;

        builder.OpenElement(0, "th");
        builder.AddAttribute(1, "class", "k-header k-table-th" + (sortable ? " k-sortable" : "") + (sort is not null ? " k-sorted" : ""));
        builder.AddAttribute(2, "style", CellStyle(column, header: true));
        if (gridColumn is not null && !string.IsNullOrEmpty(field))
        {
            builder.AddAttribute(3, "data-field", field);
        }
        if (sortable)
        {
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleSort(field!)));
        }
        builder.OpenElement(5, "span");
        builder.AddAttribute(6, "class", "k-column-title");
        builder.AddContent(7, gridColumn is null ? null : gridColumn.Title ?? gridColumn.Field);
        builder.CloseElement();
        if (sort is not null)
        {
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "k-sort-icon k-sort-" + (sort.SortDirection == ListSortDirection.Ascending ? "asc" : "desc"));
            builder.AddAttribute(10, "aria-label", sort.SortDirection == ListSortDirection.Ascending ? "aufsteigend" : "absteigend");
            builder.AddContent(11, sort.SortDirection == ListSortDirection.Ascending ? "\u25B2" : "\u25BC");
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private void RenderRow(RenderTreeBuilder builder, TItem item, List<object> visible, bool isNewRow, int index, HashSet<object> usedKeys)
    {
        var isEditRow = editing && EditMode != GridEditMode.Popup && IsEditRow(item, isNewRow);
        var display = isEditRow ? editItem! : item;

        var renderArgs = new GridRowRenderEventArgs { Item = item! };
        OnRowRender?.Invoke(renderArgs);

        var css = "k-master-row k-table-row" + (index % 2 == 1 ? " k-alt k-table-alt-row" : "");
        if (isNewRow)
        {
            css += " k-grid-add-row";
        }
        if (isEditRow)
        {
            css += " k-grid-edit-row";
        }
        if (!string.IsNullOrWhiteSpace(renderArgs.Class))
        {
            css += " " + renderArgs.Class;
        }

        builder.OpenElement(0, "tr");
        if (item is not null && usedKeys.Add(item))
        {
            builder.SetKey(item);
        }
        builder.AddAttribute(1, "class", css);
        if (OnRowClick.HasDelegate && !isNewRow)
        {
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RowClickAsync(item)));
        }

        foreach (var column in visible)
        {
            builder.OpenRegion(3);
            RenderCell(builder, column, item, display, isEditRow, isNewRow);
            builder.CloseRegion();
        }
        builder.CloseElement();

        // No expand or collapse button is rendered, so detail rows only open through state
        // (ExpandedItems). Telerik adds a hierarchy cell with an expand toggle to each row when a
        // DetailTemplate is set.
        if (DetailTemplate is not null && !isNewRow && expanded.Contains(item))
        {
            builder.OpenElement(10, "tr");
            builder.AddAttribute(11, "class", "k-detail-row k-table-row");
            builder.OpenElement(12, "td");
            builder.AddAttribute(13, "class", "k-detail-cell k-table-td");
            builder.AddAttribute(14, "colspan", Math.Max(1, visible.Count));
            builder.AddContent(15, DetailTemplate(item));
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    private void RenderCell(RenderTreeBuilder builder, object column, TItem item, TItem display, bool isEditRow, bool isNewRow)
    {
        // Outside Popup mode, only the one cell held in editColumn shows an editor. Telerik's
        // Inline mode opens editors in every editable cell of the row.
        var isEditCell = isEditRow && ReferenceEquals(editColumn, column);

        builder.OpenElement(0, "td");
        builder.AddAttribute(1, "class", "k-table-td" + (isEditCell ? " k-grid-edit-cell k-edit-cell" : "") + (column is GridCommandColumn ? " k-command-cell" : ""));
        var style = CellStyle(column, header: false);
        if (!string.IsNullOrEmpty(style))
        {
            builder.AddAttribute(2, "style", style);
        }
        if (IsIncell)
        {
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CellClickAsync(item, column, isNewRow)));
        }
        if (isEditCell)
        {
            builder.AddAttribute(4, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => EditKeyDownAsync(e, column)));
        }

        switch (column)
        {
            case GridColumn gridColumn when isEditCell:
                builder.AddContent(5, EditorFor(gridColumn, editItem!));
                break;
            case GridColumn gridColumn when gridColumn.Template is not null:
                builder.AddContent(6, gridColumn.Template(display!));
                break;
            case GridColumn gridColumn when !string.IsNullOrEmpty(gridColumn.Field):
                builder.AddContent(7, GridReflection.Format(GridReflection.GetValue(display, gridColumn.Field), gridColumn.DisplayFormat));
                break;
            case GridCommandColumn commandColumn when commandColumn.ChildContent is not null:
                builder.OpenComponent<CascadingValue<GridRowContext>>(8);
                builder.AddComponentParameter(9, "Value", new GridRowContext(this, item!));
                builder.AddComponentParameter(10, "ChildContent", commandColumn.ChildContent(item!));
                builder.CloseComponent();
                break;
        }

        builder.CloseElement();
    }

    private static RenderFragment EditorFor(GridColumn column, TItem item)
    {
        if (column.EditorTemplate is not null)
        {
            return column.EditorTemplate(item!);
        }
        return PropertyEditor.For(item!, column.Field!, column.EditorType == GridEditorType.TextArea);
    }

    private void RenderPopup(RenderTreeBuilder builder)
    {
        var item = editItem!;
        popupContext ??= new EditContext(item!);
        var popupSettings = Host.PopupEditSettings;
        var formSettings = Host.PopupEditFormSettings;
        var validate = Host.ValidationSettings?.Enabled ?? true;
        var fields = VisibleColumns().OfType<GridColumn>().Where(c => IsEditable(c, item)).ToList();

        var style = "position: fixed; top: 50%; left: 50%; transform: translate(-50%, -50%); z-index: 10002;";
        if (!string.IsNullOrEmpty(popupSettings?.Width))
        {
            style += $" width: {popupSettings.Width};";
        }
        if (!string.IsNullOrEmpty(popupSettings?.MinWidth))
        {
            style += $" min-width: {popupSettings.MinWidth};";
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-overlay");
        builder.AddAttribute(2, "style", "position: fixed; inset: 0; z-index: 10001;");
        builder.CloseElement();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "k-window k-dialog k-grid-edit-window");
        builder.AddAttribute(5, "role", "dialog");
        builder.AddAttribute(6, "style", style);

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "k-window-titlebar");
        builder.OpenElement(9, "span");
        builder.AddAttribute(10, "class", "k-window-title");
        // Fixed German titles and button texts here; Telerik takes these texts from its
        // localization messages.
        builder.AddContent(11, editIsNew ? "Hinzufügen" : "Bearbeiten");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "k-window-content");

        builder.OpenComponent<EditForm>(14);
        builder.AddComponentParameter(15, "EditContext", popupContext);
        builder.AddComponentParameter(16, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, PopupSubmitAsync));
        builder.AddComponentParameter(17, "class", "k-form k-grid-edit-form");
        builder.AddComponentParameter(18, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            if (validate)
            {
                form.OpenComponent<DataAnnotationsValidator>(0);
                form.CloseComponent();
            }

            var columnCount = Math.Max(1, formSettings?.Columns ?? 1);
            var gap = string.IsNullOrEmpty(formSettings?.ColumnSpacing) ? "16px" : formSettings.ColumnSpacing;
            form.OpenElement(1, "div");
            form.AddAttribute(2, "class", "k-form-layout k-grid-layout");
            form.AddAttribute(3, "style", $"display: grid; grid-template-columns: repeat({columnCount}, minmax(0, 1fr)); column-gap: {gap}; row-gap: 8px;");
            foreach (var column in fields)
            {
                form.OpenRegion(4);
                RenderPopupField(form, column, item, context);
                form.CloseRegion();
            }
            form.CloseElement();

            // messages of fields that have no editor here
            var shown = fields.Where(c => !string.IsNullOrEmpty(c.Field)).Select(c => c.Field!).ToHashSet();
            var other = context.GetValidationMessages()
                .Except(shown.SelectMany(f => context.GetValidationMessages(new FieldIdentifier(item!, f))))
                .ToList();
            if (other.Count > 0)
            {
                form.OpenElement(5, "ul");
                form.AddAttribute(6, "class", "validation-errors k-validation-summary");
                foreach (var message in other)
                {
                    form.OpenElement(7, "li");
                    form.AddAttribute(8, "class", "validation-message");
                    form.AddContent(9, message);
                    form.CloseElement();
                }
                form.CloseElement();
            }

            form.OpenElement(10, "div");
            form.AddAttribute(11, "class", "k-actions k-form-buttons k-window-actions");
            form.OpenElement(12, "button");
            form.AddAttribute(13, "type", "submit");
            form.AddAttribute(14, "class", "k-button k-button-md k-rounded-md k-button-solid k-button-solid-primary k-grid-save-command");
            form.AddContent(15, "Speichern");
            form.CloseElement();
            form.OpenElement(16, "button");
            form.AddAttribute(17, "type", "button");
            form.AddAttribute(18, "class", "k-button k-button-md k-rounded-md k-button-solid k-button-solid-base k-grid-cancel-command");
            form.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelEdit));
            form.AddContent(20, "Abbrechen");
            form.CloseElement();
            form.CloseElement();
        }));
        builder.CloseComponent();

        builder.CloseElement(); // content
        builder.CloseElement(); // window
    }

    private static void RenderPopupField(RenderTreeBuilder builder, GridColumn column, TItem item, EditContext context)
    {
        var id = string.IsNullOrEmpty(column.Field) ? null : column.Field;
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-form-field");
        builder.OpenElement(2, "label");
        builder.AddAttribute(3, "class", "k-label k-form-label");
        if (id is not null)
        {
            builder.AddAttribute(4, "for", id);
        }
        builder.AddContent(5, column.Title ?? column.Field);
        builder.CloseElement();
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "k-form-field-wrap");
        builder.AddContent(8, EditorFor(column, item));
        if (id is not null && GridReflection.HasProperty(item, id))
        {
            foreach (var message in context.GetValidationMessages(new FieldIdentifier(item!, id)))
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "validation-message k-form-error");
                builder.AddContent(11, message);
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    private string CellStyle(object column, bool header)
    {
        var style = new StringBuilder();
        var width = column switch
        {
            GridColumn c => c.Width,
            GridCommandColumn c => c.Width,
            _ => null,
        };
        if (header && !string.IsNullOrEmpty(width))
        {
            style.Append("width: ").Append(width).Append(';');
        }
        if (column is GridColumn { TextAlign: { } align })
        {
            if (style.Length > 0)
            {
                style.Append(' ');
            }
            style.Append("text-align: ").Append(align.ToString().ToLowerInvariant()).Append(';');
        }
        return style.ToString();
    }

    // ---------------------------------------------------------------- data pass

    private List<TItem> ComputeView()
    {
        IEnumerable<TItem> items = Data ?? Enumerable.Empty<TItem>();

        if (filters.Count > 0)
        {
            var current = filters.ToList();
            items = items.Where(item => current.All(f => Matches(item, f)));
        }

        if (!string.IsNullOrWhiteSpace(searchText))
        {
            var text = searchText.Trim();
            var fields = columns.OfType<GridColumn>()
                .Select(c => c.Field)
                .Where(f => !string.IsNullOrEmpty(f))
                .Distinct()
                .ToList();
            items = items.Where(item => fields.Any(field =>
                GridReflection.GetProperty(item!.GetType(), field)?.PropertyType == typeof(string)
                && GridReflection.GetValue(item, field) is string value
                && value.Contains(text, StringComparison.CurrentCultureIgnoreCase)));
        }

        var list = items.ToList();

        if (sorts.Count > 0)
        {
            IOrderedEnumerable<TItem>? ordered = null;
            foreach (var sort in sorts.Where(s => !string.IsNullOrEmpty(s.Member)))
            {
                var member = sort.Member;
                var comparer = Comparer<TItem>.Create((a, b) =>
                    GridReflection.Compare(GridReflection.GetValue(a, member), GridReflection.GetValue(b, member)));
                var descending = sort.SortDirection == ListSortDirection.Descending;
                ordered = ordered is null
                    ? (descending ? list.OrderByDescending(x => x, comparer) : list.OrderBy(x => x, comparer))
                    : (descending ? ordered.ThenByDescending(x => x, comparer) : ordered.ThenBy(x => x, comparer));
            }
            if (ordered is not null)
            {
                list = ordered.ToList();
            }
        }

        return list;
    }

    /// <summary>
    /// A composite always needs all of its parts to match, because its LogicalOperator is never
    /// read. Telerik also honours Or, where any one part is enough.
    /// </summary>
    private static bool Matches(TItem item, IFilterDescriptor descriptor) => descriptor switch
    {
        CompositeFilterDescriptor composite => composite.FilterDescriptors is null
            || composite.FilterDescriptors.All(inner => Matches(item, inner)),
        FilterDescriptor filter => Matches(item, filter),
        _ => true,
    };

    private static bool Matches(TItem item, FilterDescriptor filter)
    {
        if (item is null || string.IsNullOrEmpty(filter.Member) || !GridReflection.HasProperty(item, filter.Member))
        {
            return true;
        }

        var value = GridReflection.GetValue(item, filter.Member);
        // IsGreaterThanOrEqualTo is the only operator that is checked; every other operator lets
        // each item through. Telerik's data source applies the whole operator set, such as
        // IsEqualTo or Contains.
        switch (filter.Operator)
        {
            case FilterOperator.IsGreaterThanOrEqualTo:
                if (value is null)
                {
                    return false;
                }
                var target = GridReflection.ConvertTo(filter.Value, value.GetType()) ?? filter.Value;
                return target is null || GridReflection.Compare(value, target) >= 0;
            default:
                return true;
        }
    }

    private void ToggleSort(string field)
    {
        var existing = sorts.FirstOrDefault(s => s.Member == field);
        if (existing is null)
        {
            var sort = new SortDescriptor { Member = field, SortDirection = ListSortDirection.Ascending };
            if (SortMode == SortMode.Multiple)
            {
                sorts = new List<SortDescriptor>(sorts) { sort };
            }
            else
            {
                sorts = new List<SortDescriptor> { sort };
            }
        }
        else if (existing.SortDirection == ListSortDirection.Ascending)
        {
            var index = sorts.IndexOf(existing);
            sorts = new List<SortDescriptor>(sorts);
            sorts[index] = new SortDescriptor { Member = field, SortDirection = ListSortDirection.Descending };
        }
        else
        {
            sorts = sorts.Where(s => !ReferenceEquals(s, existing)).ToList();
        }
    }

    void IGridHost.SetSearch(string? text)
    {
        if (searchText == text || disposed)
        {
            return;
        }
        searchText = text;
        _ = InvokeAsync(StateHasChanged);
    }

    // ---------------------------------------------------------------- columns

    private List<object> VisibleColumns()
    {
        var result = new List<object>();
        for (var i = 0; i < columns.Count; i++)
        {
            if (IsVisible(i))
            {
                result.Add(columns[i]);
            }
        }
        return result;
    }

    private bool IsVisible(int index)
        => VisibilityOverride(index) ?? ParameterVisible(columns[index]) ?? true;

    private bool? VisibilityOverride(int index) => index < columnVisibility.Count ? columnVisibility[index] : null;

    private static bool? ParameterVisible(object column) => column is GridColumn c ? c.Visible : null;

    private static bool IsEditable(object column, object? item)
        => column is GridColumn c && c.Editable
           && (c.EditorTemplate is not null || GridReflection.CanWrite(item, c.Field));

    private object? FirstEditableColumn(object? item, object? after = null)
    {
        var visible = VisibleColumns();
        var start = after is null ? 0 : visible.IndexOf(after) + 1;
        for (var i = Math.Max(0, start); i < visible.Count; i++)
        {
            if (IsEditable(visible[i], item))
            {
                return visible[i];
            }
        }
        return null;
    }

    // ---------------------------------------------------------------- state

    private void ApplyState(GridState<TItem> state, bool includeEdit)
    {
        sorts = state.SortDescriptors?.Where(s => s is not null).ToList() ?? new List<SortDescriptor>();
        filters = state.FilterDescriptors?.Where(f => f is not null).ToList() ?? new List<IFilterDescriptor>();
        expanded = state.ExpandedItems?.ToList() ?? new List<TItem>();

        if (state.ColumnStates is not null)
        {
            var index = 0;
            foreach (var columnState in state.ColumnStates)
            {
                while (columnVisibility.Count <= index)
                {
                    columnVisibility.Add(null);
                }
                var requested = columnState?.Visible;
                var own = index < columns.Count ? ParameterVisible(columns[index]) : null;
                // only a value that differs from the column's own Visible is kept, so that unchanged
                // entries keep following the column parameter (media queries)
                columnVisibility[index] = requested is null || (index < columns.Count && requested == own) ? null : requested;
                index++;
            }
        }

        if (includeEdit)
        {
            if (state.EditItem is null)
            {
                ClearEdit(); // silently: no OnUpdate, no OnCreate
            }
            else if (!editing || !ReferenceEquals(state.EditItem, editItem))
            {
                editItem = state.EditItem;
                editOriginal = state.OriginalEditItem;
                editIsNew = state.OriginalEditItem is null;
                editing = true;
                editColumn = EditMode == GridEditMode.Popup ? null : FirstEditableColumn(editItem);
                popupContext = null;
            }
        }
    }

    // ---------------------------------------------------------------- editing

    private bool IsIncell => EditMode != GridEditMode.Popup
                             && (EditMode == GridEditMode.Incell || editing);

    private bool IsEditRow(TItem item, bool isNewRow)
    {
        if (!editing)
        {
            return false;
        }
        if (editIsNew)
        {
            return isNewRow;
        }
        return !isNewRow && EqualityComparer<TItem>.Default.Equals(item, editOriginal!);
    }

    private void StartEdit(TItem original, object? column)
    {
        editOriginal = original;
        editItem = GridReflection.Clone(original);
        editIsNew = false;
        editing = true;
        editColumn = column;
        popupContext = null;
    }

    private void ClearEdit()
    {
        editing = false;
        editItem = default;
        editOriginal = default;
        editIsNew = false;
        editColumn = null;
        popupContext = null;
    }

    private void CancelEdit() => ClearEdit();

    /// <summary>Ends editing: OnCreate for a new item, OnUpdate with the copy otherwise.</summary>
    private async Task CommitEditAsync()
    {
        if (!editing)
        {
            return;
        }
        var item = editItem;
        var isNew = editIsNew;
        ClearEdit();

        var args = new GridCommandEventArgs { Item = item! };
        if (isNew)
        {
            await OnCreate.InvokeAsync(args);
        }
        else
        {
            await OnUpdate.InvokeAsync(args);
        }
    }

    private async Task CellClickAsync(TItem item, object column, bool isNewRow)
    {
        if (EditMode == GridEditMode.Popup)
        {
            return;
        }

        var sameRow = IsEditRow(item, isNewRow);
        if (sameRow && ReferenceEquals(editColumn, column))
        {
            return; // a click inside the edited cell
        }
        if (sameRow && editIsNew)
        {
            // the new row is edited cell by cell; it is created when the row is left
            if (IsEditable(column, editItem))
            {
                editColumn = column;
            }
            return;
        }

        if (editing)
        {
            await CommitEditAsync();
        }
        if (EditMode == GridEditMode.Incell && !isNewRow && IsEditable(column, item))
        {
            StartEdit(item, column);
        }
    }

    private async Task EditKeyDownAsync(KeyboardEventArgs e, object column)
    {
        if (!editing || !ReferenceEquals(editColumn, column))
        {
            return;
        }

        switch (e.Key)
        {
            case "Escape":
            case "Esc":
                ClearEdit();
                break;
            case "Enter":
                if (column is GridColumn { EditorType: GridEditorType.TextArea } || e.ShiftKey)
                {
                    return; // a new line in a text area
                }
                await CommitEditAsync();
                break;
            case "Tab":
                var next = e.ShiftKey ? PreviousEditableColumn(editItem, column) : FirstEditableColumn(editItem, column);
                if (editIsNew)
                {
                    if (next is null)
                    {
                        await CommitEditAsync();
                    }
                    else
                    {
                        editColumn = next;
                    }
                    return;
                }
                var original = editOriginal!;
                await CommitEditAsync();
                if (next is not null)
                {
                    StartEdit(original, next);
                }
                break;
        }
    }

    private object? PreviousEditableColumn(object? item, object column)
    {
        var visible = VisibleColumns();
        for (var i = visible.IndexOf(column) - 1; i >= 0; i--)
        {
            if (IsEditable(visible[i], item))
            {
                return visible[i];
            }
        }
        return null;
    }

    private async Task RowClickAsync(TItem item)
    {
        await OnRowClick.InvokeAsync(new GridRowClickEventArgs { Item = item! });
    }

    private async Task PopupSubmitAsync(EditContext context)
    {
        if (!editing)
        {
            return;
        }
        var validate = Host.ValidationSettings?.Enabled ?? true;
        if (validate && !context.Validate())
        {
            return;
        }

        var item = editItem;
        var isNew = editIsNew;
        var args = new GridCommandEventArgs { Item = item! };
        if (isNew)
        {
            await OnCreate.InvokeAsync(args);
        }
        else
        {
            await OnUpdate.InvokeAsync(args);
        }

        if (!args.IsCancelled && editing && ReferenceEquals(editItem, item))
        {
            ClearEdit();
        }
    }

    // ---------------------------------------------------------------- commands

    async Task IGridHost.ExecuteCommandAsync(string? command, GridRowContext? row, GridCommandEventArgs args)
    {
        switch (command)
        {
            case null:
            case "":
                return;
            case "Add":
                await AddAsync();
                break;
            case "Delete":
                await DeleteAsync(row);
                break;
            case "ExcelExport":
                await ExportAsync();
                break;
            // No OnEdit event is raised before editing starts. Telerik raises OnEdit here, and a
            // handler can cancel it.
            case "Edit":
                if (row?.Item is TItem toEdit)
                {
                    if (editing && EditMode != GridEditMode.Popup)
                    {
                        await CommitEditAsync();
                    }
                    StartEdit(toEdit, EditMode == GridEditMode.Popup ? null : FirstEditableColumn(toEdit));
                }
                break;
            case "Save":
                if (EditMode == GridEditMode.Popup && popupContext is not null)
                {
                    await PopupSubmitAsync(popupContext);
                }
                else
                {
                    await CommitEditAsync();
                }
                break;
            // The edit is dropped without any event. Telerik raises OnCancel first.
            case "Cancel":
                ClearEdit();
                break;
            default:
                await OnCommand.InvokeAsync(args);
                break;
        }

        if (!disposed)
        {
            StateHasChanged();
        }
    }

    private async Task AddAsync()
    {
        if (editing)
        {
            if (EditMode == GridEditMode.Popup)
            {
                ClearEdit();
            }
            else
            {
                await CommitEditAsync();
            }
        }

        var item = Activator.CreateInstance<TItem>();
        var args = new GridCommandEventArgs { Item = item! };
        await OnAdd.InvokeAsync(args);
        if (args.IsCancelled)
        {
            return;
        }
        if (args.Item is TItem replaced)
        {
            item = replaced;
        }

        editItem = item;
        editOriginal = default;
        editIsNew = true;
        editing = true;
        popupContext = null;
        editColumn = EditMode == GridEditMode.Popup ? null : FirstEditableColumn(item);
    }

    private async Task DeleteAsync(GridRowContext? row)
    {
        if (row?.Item is not TItem item)
        {
            return;
        }

        if (editing)
        {
            if (editIsNew && ReferenceEquals(item, editItem))
            {
                ClearEdit(); // the unsaved new row: just drop it
                return;
            }
            if (IsEditRow(item, isNewRow: false))
            {
                ClearEdit();
            }
            else if (EditMode != GridEditMode.Popup)
            {
                await CommitEditAsync();
            }
        }

        if (ConfirmDelete && Dialogs is not null)
        {
            var confirmed = await Dialogs.ConfirmAsync(
                "Möchten Sie diesen Eintrag wirklich löschen?", "Löschen", "Löschen", "Abbrechen");
            if (!confirmed)
            {
                return;
            }
        }

        await OnDelete.InvokeAsync(new GridCommandEventArgs { Item = item! });
        expanded.Remove(item);
    }

    private async Task ExportAsync()
    {
        var export = Host.ExcelExport;
        var exportColumns = VisibleColumns().OfType<GridColumn>()
            .Where(c => !string.IsNullOrEmpty(c.Field))
            .Select(c => new GridExcelExportColumn { Title = c.Title ?? c.Field!, Field = c.Field! })
            .ToList();

        var args = new GridBeforeExcelExportEventArgs { Columns = exportColumns };
        if (export is not null)
        {
            await export.OnBeforeExport.InvokeAsync(args);
        }
        if (args.IsCancelled)
        {
            return;
        }

        // Writes semicolon-separated CSV text with a UTF-8 preamble and gives a file name without
        // an extension ".csv". Telerik's Excel export writes an .xlsx workbook.
        var csv = BuildCsv(args.Columns ?? new List<GridExcelExportColumn>(), ComputeView());
        var bytes = Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(csv)).ToArray();

        var fileName = string.IsNullOrWhiteSpace(export?.FileName) ? "Export" : export!.FileName!;
        if (!Path.HasExtension(fileName))
        {
            fileName += ".csv";
        }
        pendingDownload = (fileName, Convert.ToBase64String(bytes));
    }

    private string BuildCsv(List<GridExcelExportColumn> exportColumns, List<TItem> rows)
    {
        const char separator = ';';
        var sb = new StringBuilder();
        sb.AppendJoin(separator, exportColumns.Select(c => Escape(c?.Title ?? c?.Field)));
        sb.Append("\r\n");
        foreach (var row in rows)
        {
            sb.AppendJoin(separator, exportColumns.Select(c => Escape(ExportValue(c, row))));
            sb.Append("\r\n");
        }
        return sb.ToString();

        static string Escape(string? value)
        {
            value ??= string.Empty;
            return value.IndexOfAny(new[] { separator, '"', '\r', '\n' }) >= 0
                ? "\"" + value.Replace("\"", "\"\"") + "\""
                : value;
        }
    }

    private string ExportValue(GridExcelExportColumn? column, TItem row)
    {
        if (column is null || string.IsNullOrEmpty(column.Field))
        {
            return string.Empty;
        }
        var value = GridReflection.GetValue(row, column.Field);
        if (value is null)
        {
            return string.Empty;
        }
        if (!string.IsNullOrEmpty(column.NumberFormat) && value is IFormattable formattable)
        {
            try
            {
                return formattable.ToString(column.NumberFormat, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
            }
        }
        var gridColumn = columns.OfType<GridColumn>().FirstOrDefault(c => c.Field == column.Field && !string.IsNullOrEmpty(c.DisplayFormat));
        return GridReflection.Format(value, gridColumn?.DisplayFormat);
    }
}
