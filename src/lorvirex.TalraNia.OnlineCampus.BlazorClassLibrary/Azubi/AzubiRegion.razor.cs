/*
 * Shows and edits the postal-area rows of one AzubiId in a Telerik grid with popup editing. A
 * media query sets isSmall, and that flag swaps a wide set of columns for one stacked column. Grid
 * commands go to the handlers at the bottom. Add stamps the owner id and Create appends the row
 * locally. Update tells the parent only when a field changed, then copies the edits into the
 * stored row. Delete removes the row and then tells the parent. The captured Grid reference lets
 * CloseEditorAndSave read the edit state and commit a change when the area dropdown changes or the
 * note text area loses focus. The parent supplies both lists, and this component changes
 * AzubiPlzDetails in place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi
{
    /// <summary>
    /// Every handler below works on the same AzubiPlzDetails instance the parent passed in, so rows
    /// added, removed or updated here show up in the parent's list without another callback.
    /// </summary>
    public class AzubiRegion : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// AddPlzgebietItem copies this value into each row the Add command creates, so new rows
        /// belong to this owner.
        /// </summary>
        [Parameter]
        [EditorRequired]
        public int AzubiId { get; set; }

        /// <summary>
        /// Raised after the row has left the local list, with the removed view model as its
        /// argument.
        /// </summary>
        [Parameter]
        [EditorRequired]
        public EventCallback<AzubiPlzGebieteDetailsViewModel> DeletePlzDetail { get; set; }

        /// <summary>
        /// Raised only when the area id, note or PLZ of an edited row differs from the stored row.
        /// It receives the edited item before the stored row is overwritten.
        /// </summary>
        [Parameter]
        [EditorRequired]
        public EventCallback<AzubiPlzGebieteDetailsViewModel> UpdatePlzDetail { get; set; }

        /// <summary>
        /// Grid data source. Each row's PlzGebietDetailId is null until saved, and
        /// UpdatePlzgebietItem finds the stored row by that id.
        /// </summary>
        [Parameter]
        [EditorRequired]
        public List<AzubiPlzGebieteDetailsViewModel> AzubiPlzDetails { get; set; } = new List<AzubiPlzGebieteDetailsViewModel>();

        /// <summary>
        /// Options for both area dropdowns, and the table that turns a row's PlzGebietId into the
        /// shown name. SingleOrDefault is used on it, so two entries with the same PlzGebietId
        /// would throw while rendering.
        /// </summary>
        [Parameter]
        [EditorRequired]
        public List<AzubiPlzGebieteViewModel> AzubiPlzGebiete { get; set; } = new List<AzubiPlzGebieteViewModel>();

        /// <summary>
        /// Filled in by the reference capture at the end of the render. It is null before the first
        /// render, so CloseEditorAndSave reaches it through ?.
        /// </summary>
        public TelerikGrid<AzubiPlzGebieteDetailsViewModel> Grid { get; set; }

        /// <summary>
        /// True while the window matches the small breakpoint. It decides which columns are visible
        /// and how the narrow editor is laid out.
        /// </summary>
        private bool isSmall { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The media query's OnChange passes whether the breakpoint matches. Because it goes
            // through an EventCallback, the component re-renders and the column visibility follows
            // the new isSmall.
            __builder.OpenComponent<Telerik.Blazor.Components.TelerikMediaQuery>(0);
            __builder.AddComponentParameter(1, "Media", (object)(global::lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes.WindowBreakPoints.SmallDown));
            __builder.AddComponentParameter(2, "OnChange", (object)(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, new global::System.Action<global::System.Boolean>((bool matches) => 
            {
                isSmall = matches; 
            }
            ))));
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n\r\n\r\n");
            __builder.AddMarkupContent(4, "<div class=\"alert alert-info k-bg-primary k-text-light\" role=\"alert\">\r\n    In Welcher Region suchst Du einen Ausbildungsbetrieb?\r\n</div>\r\n\r\n");
            // The grid binds to AzubiPlzDetails in popup edit mode, and four GridCommandEventArgs
            // callbacks route its commands to the handler methods of this class.
            __Blazor.lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi.AzubiRegion.TypeInference.CreateTelerikGrid_0<AzubiPlzGebieteDetailsViewModel>(__builder, 5, 6, 
                true
            , 7, 
                AzubiPlzDetails
            , 8, 
                Telerik.Blazor.GridEditMode.Popup
            , 9, 
                true
            , 10, 
                true
            , 11, 
                Microsoft.AspNetCore.Components.EventCallback.Factory.Create<GridCommandEventArgs>(this, UpdatePlzgebietItem)
            , 12, 
                Microsoft.AspNetCore.Components.EventCallback.Factory.Create<GridCommandEventArgs>(this, DeletePlzGebietItem)
            , 13, 
                Microsoft.AspNetCore.Components.EventCallback.Factory.Create<GridCommandEventArgs>(this, CreatePlzGebietItem)
            , 14, 
                Microsoft.AspNetCore.Components.EventCallback.Factory.Create<GridCommandEventArgs>(this, AddPlzgebietItem)
            , 15, 
     (__builder2) => {
        // Toolbar button that issues the grid's Add command, which opens the popup for a new row.
        __builder2.OpenComponent<Telerik.Blazor.Components.GridCommandButton>(16);
        __builder2.AddComponentParameter(17, "Command", (object)"Add");
        __builder2.AddComponentParameter(18, "Icon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(Telerik.SvgIcons.SvgIcon.Plus));
        __builder2.AddAttribute(19, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(20, "hinzufügen");
        }
        ));
        __builder2.CloseComponent();
    }
            , 21, 
     (__builder2) => {
        // Turns on the grid's validation for the popup form.
        __builder2.OpenComponent<Telerik.Blazor.Components.GridValidationSettings>(22);
        __builder2.AddComponentParameter(23, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
        __builder2.CloseComponent();
    }
            , 24, 
     (__builder2) => {
        // Narrow command column with only a small Delete button, which leads to
        // DeletePlzGebietItem.
        __builder2.OpenComponent<Telerik.Blazor.Components.GridCommandColumn>(25);
        __builder2.AddComponentParameter(26, "Width", "50px");
        __builder2.AddAttribute(27, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder3) => {
            __builder3.OpenComponent<Telerik.Blazor.Components.GridCommandButton>(28);
            __builder3.AddComponentParameter(29, "Command", "Delete");
            __builder3.AddComponentParameter(30, "Icon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(Telerik.SvgIcons.SvgIcon.Trash));
            __builder3.AddComponentParameter(31, "Size", "sm");
            __builder3.CloseComponent();
        }
        ));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(32, "\r\n        ");
        // AzubiId stays bound as a column but can be neither seen nor edited, so the value set in
        // AddPlzgebietItem is not overwritten in the form.
        __builder2.OpenComponent<Telerik.Blazor.Components.GridColumn>(33);
        __builder2.AddComponentParameter(34, "Field", "AzubiId");
        __builder2.AddComponentParameter(35, "Editable", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
        __builder2.AddComponentParameter(36, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(false));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(37, "\r\n        ");
        // Wide-layout column that shows the area name, not the id, even though it is bound to
        // PlzGebietDetailId. It is shown only when isSmall is false.
        __builder2.OpenComponent<Telerik.Blazor.Components.GridColumn>(38);
        __builder2.AddComponentParameter(39, "Field", "PlzGebietDetailId");
        __builder2.AddComponentParameter(40, "Title", "Art");
        __builder2.AddComponentParameter(41, "Width", "310px");
        __builder2.AddComponentParameter(42, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(!isSmall));
        __builder2.AddAttribute(43, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder3) => {
                var plzgebietDetail = context as lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis.AzubiPlzGebieteDetailsViewModel;
                if (plzgebietDetail != null)
                {
                    // If no area has this id, plz is null and the span stays empty instead of
                    // throwing.
                    var plz = AzubiPlzGebiete.SingleOrDefault(p => p.PlzGebietId == plzgebietDetail.PlzGebietId);
            __builder3.OpenElement(44, "span");
            __builder3.AddContent(45, 
                 plz?.PlzGebiet
            );
            __builder3.CloseElement();
                }
        }
        ));
        // The editor is a dropdown over AzubiPlzGebiete with PlzGebiet as text and PlzGebietId as
        // value, two-way bound to the row. Its extra callback runs CloseEditorAndSave, so choosing
        // an area can commit an existing row at once.
        __builder2.AddAttribute(46, "EditorTemplate", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder3) => {
                var plzgebietDetail = context as lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis.AzubiPlzGebieteDetailsViewModel;
                if (plzgebietDetail != null)
                {
            __Blazor.lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi.AzubiRegion.TypeInference.CreateTelerikDropDownList_1<AzubiPlzGebieteViewModel, int?>(__builder3, 47, 48, 
                                           Telerik.Blazor.AdaptiveMode.None
            , 49, 
                                 AzubiPlzGebiete
            , 50, "PlzGebiet", 51, "PlzGebietId", 52, Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                                                                                  CloseEditorAndSave
            ), 53, 
                                                           plzgebietDetail.PlzGebietId
            , 54, Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => plzgebietDetail.PlzGebietId = __value, 
                                                                                                                                                                      plzgebietDetail.PlzGebietId
            )), 55, () => plzgebietDetail.PlzGebietId, 56, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                __builder4.OpenComponent<Telerik.Blazor.Components.DropDownListPopupSettings>(57);
                __builder4.AddComponentParameter(58, "Height", "auto");
                __builder4.CloseComponent();
            }
            ));
                }
        }
        ));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(59, "\r\n        ");
        // Narrow-layout column, shown only when isSmall is true. It stacks the area name over the
        // row's note so one column carries both.
        __builder2.OpenComponent<Telerik.Blazor.Components.GridColumn>(60);
        __builder2.AddComponentParameter(61, "Field", "PlzGebietDetailId");
        __builder2.AddComponentParameter(62, "Title", "Tätigkeitsfeld");
        __builder2.AddComponentParameter(63, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(isSmall));
        __builder2.AddAttribute(64, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder3) => {
                var plzgebietDetail = context as lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis.AzubiPlzGebieteDetailsViewModel;
                if (plzgebietDetail != null)
                {
                    // Same lookup as in the wide column. A missing area gives an empty first line,
                    // while the note line still shows.
                    var plz = AzubiPlzGebiete.SingleOrDefault(p => p.PlzGebietId == plzgebietDetail.PlzGebietId);
            __builder3.OpenComponent<Telerik.Blazor.Components.TelerikStackLayout>(65);
            __builder3.AddComponentParameter(66, "Orientation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.StackLayoutOrientation>(Telerik.Blazor.StackLayoutOrientation.Vertical));
            __builder3.AddComponentParameter(67, "Spacing", "6px");
            __builder3.AddAttribute(68, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                __builder4.OpenElement(69, "div");
                __builder4.AddContent(70, 
                            plz?.PlzGebiet
                );
                __builder4.CloseElement();
                __builder4.AddMarkupContent(71, "\r\n                        ");
                __builder4.OpenElement(72, "div");
                __builder4.AddContent(73, 
                     plzgebietDetail.PlzGebiet
                );
                __builder4.CloseElement();
            }
            ));
            __builder3.CloseComponent();
                }
        }
        ));
        // Editor for the narrow column, with the dropdown and note side by side, or stacked when
        // isSmall. Unlike the other two editors it has no save callback, so its changes only reach
        // the bound row.
        __builder2.AddAttribute(74, "EditorTemplate", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder3) => {
                var plzgebietDetail = context as lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis.AzubiPlzGebieteDetailsViewModel;
                if (plzgebietDetail != null)
                {
            __builder3.OpenComponent<Telerik.Blazor.Components.TelerikStackLayout>(75);
            __builder3.AddComponentParameter(76, "Orientation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.StackLayoutOrientation>(
                                             isSmall ? Telerik.Blazor.StackLayoutOrientation.Vertical : Telerik.Blazor.StackLayoutOrientation.Horizontal
            ));
            __builder3.AddComponentParameter(77, "Spacing", "8px");
            __builder3.AddComponentParameter(78, "Class", "mb-2");
            __builder3.AddAttribute(79, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                __builder4.OpenElement(80, "div");
                // Same two-way binding to PlzGebietId as the wide editor, without the save
                // callback.
                __Blazor.lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi.AzubiRegion.TypeInference.CreateTelerikDropDownList_2<AzubiPlzGebieteViewModel, int?>(__builder4, 81, 82, 
                                                Telerik.Blazor.AdaptiveMode.None
                , 83, 
                                      AzubiPlzGebiete
                , 84, "PlzGebiet", 85, "PlzGebietId", 86, 
                                                                   plzgebietDetail.PlzGebietId
                , 87, Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => plzgebietDetail.PlzGebietId = __value, 
                                                                                                                                                                               plzgebietDetail.PlzGebietId
                )), 88, () => plzgebietDetail.PlzGebietId, 89, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                    __builder5.OpenComponent<Telerik.Blazor.Components.DropDownListPopupSettings>(90);
                    __builder5.AddComponentParameter(91, "Height", "auto");
                    __builder5.CloseComponent();
                }
                ));
                __builder4.CloseElement();
                __builder4.AddMarkupContent(92, "\r\n                        ");
                __builder4.OpenElement(93, "div");
                // Auto-sizing text area that writes straight into the row's PlzGebiet through the
                // ValueChanged lambda.
                __builder4.OpenComponent<Telerik.Blazor.Components.TelerikTextArea>(94);
                __builder4.AddComponentParameter(95, "AutoSize", "true");
                __builder4.AddComponentParameter(96, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(plzgebietDetail.PlzGebiet));
                __builder4.AddComponentParameter(97, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => plzgebietDetail.PlzGebiet = __value, plzgebietDetail.PlzGebiet))));
                __builder4.AddComponentParameter(98, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => plzgebietDetail.PlzGebiet));
                __builder4.CloseComponent();
                __builder4.CloseElement();
            }
            ));
            __builder3.CloseComponent();
                }
        }
        ));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(99, "\r\n        ");
        // Note column bound to PlzGebiet, shown when not small. The display template wraps long
        // text.
        __builder2.OpenComponent<Telerik.Blazor.Components.GridColumn>(100);
        __builder2.AddComponentParameter(101, "Field", "PlzGebiet");
        __builder2.AddComponentParameter(102, "Title", "Anmerkung");
        __builder2.AddComponentParameter(103, "EditorType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<Telerik.Blazor.GridEditorType>>(Telerik.Blazor.GridEditorType.TextArea));
        __builder2.AddComponentParameter(104, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(!isSmall));
        __builder2.AddAttribute(105, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder3) => {
                var item = context as lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis.AzubiPlzGebieteDetailsViewModel;
                if (item != null)
                {
            __builder3.OpenElement(106, "div");
            __builder3.AddAttribute(107, "class", "text-wrap");
            __builder3.AddContent(108, 
                         item.PlzGebiet
            );
            __builder3.CloseElement();
                }
        }
        ));
        // Popup editor for the note. Its OnBlur runs CloseEditorAndSave, so leaving the field
        // commits an existing row.
        __builder2.AddAttribute(109, "EditorTemplate", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder3) => {
                var plzgebietDetail = context as lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis.AzubiPlzGebieteDetailsViewModel;
                if (plzgebietDetail != null)
                {
            __builder3.OpenComponent<Telerik.Blazor.Components.TelerikTextArea>(110);
            __builder3.AddComponentParameter(111, "AutoSize", "true");
            __builder3.AddComponentParameter(112, "OnBlur", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                                             CloseEditorAndSave
            )));
            __builder3.AddComponentParameter(113, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                           plzgebietDetail.PlzGebiet
            ));
            __builder3.AddComponentParameter(114, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => plzgebietDetail.PlzGebiet = __value, 
                                                                                                                                          plzgebietDetail.PlzGebiet
            ))));
            __builder3.AddComponentParameter(115, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => plzgebietDetail.PlzGebiet));
            __builder3.CloseComponent();
                }
        }
        ));
        __builder2.CloseComponent();
    }
            , 116, new System.Action<Telerik.Blazor.Components.TelerikGrid<lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis.AzubiPlzGebieteDetailsViewModel>>((__value) => {
                        Grid = __value;
             }));
        }

        /// <summary>
        /// Commits the row in the popup without the grid's own Save button. It reads the grid
        /// state, acts only when a row is being edited and that row already has a
        /// PlzGebietDetailId, runs the normal update path on it, and then clears the edit state to
        /// close the popup. A new row with a null id is left open, so it still goes through the
        /// grid's create flow.
        /// </summary>
        private async Task CloseEditorAndSave()
        {
            var state = Grid?.GetState();
            if (state?.EditItem != null)
            {
                var editItem = state.EditItem;
                if (editItem.PlzGebietDetailId.HasValue)
                {
                    // The args are built by hand so that the same comparison and parent callback
                    // as a grid Update command apply.
                    var commandArgs = new GridCommandEventArgs();
                    commandArgs.Item = state.EditItem;
                    await UpdatePlzgebietItem(commandArgs);
                    // The update above must finish before these are cleared, because the edited
                    // item comes from this state. Clearing both fields and writing the state back
                    // ends edit mode.
                    state.EditItem = null;
                    state.OriginalEditItem = null;
                    await Grid.SetStateAsync(state);
                }
            }
        }

        /// <summary>
        /// Appends the new row only if no row in the list is still without a PlzGebietDetailId, so
        /// there is at most one unsaved row. For example, with saved rows whose ids are 5 and 7 the
        /// item is added. If an earlier created row still has a null id, the new item is dropped
        /// without notice.
        /// </summary>
        private async Task CreatePlzGebietItem(GridCommandEventArgs args)
        {
            // This limit matters to UpdatePlzgebietItem. Two rows with a null id would make its
            // SingleOrDefault throw when an unsaved row is matched.
            if (!AzubiPlzDetails.Any(d => !d.PlzGebietDetailId.HasValue))
            {
                if (args.Item is AzubiPlzGebieteDetailsViewModel item)
                {
                    AzubiPlzDetails.Add(item);
                }
            }
        }

        /// <summary>
        /// Runs when the Add command begins, before the popup opens. It sets AzubiId on the fresh
        /// item so that the row carries its owner from the start.
        /// </summary>
        private void AddPlzgebietItem(GridCommandEventArgs args)
        {
            if (args.Item is AzubiPlzGebieteDetailsViewModel item)
            {
                item.AzubiId = AzubiId;
            }
        }

        /// <summary>
        /// List.Remove finds the row through the view model's Equals. If nothing matches, the list
        /// stays the same, but the parent is still told about the deletion.
        /// </summary>
        private async Task DeletePlzGebietItem(GridCommandEventArgs args)
        {
            if (args.Item is AzubiPlzGebieteDetailsViewModel item)
            {
                AzubiPlzDetails.Remove(item);
                await DeletePlzDetail.InvokeAsync(item);
            }
        }

        /// <summary>
        /// Finds the stored row with the same PlzGebietDetailId. Nullable equality makes null equal
        /// null, so an unsaved row matches the list's single null-id row. If no stored row matches,
        /// nothing happens and the update is not cancelled.
        /// </summary>
        private async Task UpdatePlzgebietItem(GridCommandEventArgs args)
        {
            if (args.Item is AzubiPlzGebieteDetailsViewModel argsItem)
            {
                var plzGebietDetail = AzubiPlzDetails.SingleOrDefault(i => i.PlzGebietDetailId == argsItem.PlzGebietDetailId);
                if (plzGebietDetail != null)
                {
                    // Compares the area id, note and PLZ. For example, stored PlzGebietId 3
                    // against edited 4 counts as a change: the parent is told, then the stored row
                    // takes 4. If all three are equal, the update is marked cancelled and the
                    // parent is not called.
                    if (plzGebietDetail.PlzGebietId != argsItem.PlzGebietId
                        || plzGebietDetail.PlzGebiet != argsItem.PlzGebiet
                        || plzGebietDetail.PLZ != argsItem.PLZ)
                    {
                        // The parent callback is awaited before the fields are copied. If it
                        // throws, the stored row keeps its old values.
                        await UpdatePlzDetail.InvokeAsync(argsItem);
                        plzGebietDetail.PlzGebiet = argsItem.PlzGebiet;
                        plzGebietDetail.PlzGebietId = argsItem.PlzGebietId;
                        plzGebietDetail.PLZ = argsItem.PLZ;
                        plzGebietDetail.PlzGebietDetailId = argsItem.PlzGebietDetailId;
                    }
                    else
                    {
                        // Setting IsCancelled tells the grid this update did nothing, so the
                        // parent sees no write for an edit that changed no values.
                        args.IsCancelled = true;
                    }
                }
            }
        }
    }
}
