// Die Hilfsklasse des Razor-Compilers zu AzubiRegion: jede Methode öffnet die Komponente
// und setzt die Parameter in der Reihenfolge der Sequenznummern.
namespace __Blazor.lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi.AzubiRegion
{
    #line hidden
    /// <summary>
    /// Static generic helpers, so that a component's type parameters TItem and TValue are inferred
    /// from the types of the values passed in rather than written out at the call site.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// TItem is inferred from the Data sequence and from the reference callback. seq numbers
        /// the component frame and each __seqN numbers one parameter frame; these must stay the
        /// same across renders so that diffing matches the frames.
        /// </summary>
        public static void CreateTelerikGrid_0<TItem>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq,
            int __seq0, global::System.Boolean __arg0,
            int __seq1, global::System.Collections.Generic.IEnumerable<TItem> __arg1,
            int __seq2, global::Telerik.Blazor.GridEditMode __arg2,
            int __seq3, global::System.Boolean __arg3,
            int __seq4, global::System.Boolean __arg4,
            int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<global::Telerik.Blazor.Components.GridCommandEventArgs> __arg5,
            int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<global::Telerik.Blazor.Components.GridCommandEventArgs> __arg6,
            int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<global::Telerik.Blazor.Components.GridCommandEventArgs> __arg7,
            int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<global::Telerik.Blazor.Components.GridCommandEventArgs> __arg8,
            int __seq9, global::Microsoft.AspNetCore.Components.RenderFragment __arg9,
            int __seq10, global::Microsoft.AspNetCore.Components.RenderFragment __arg10,
            int __seq11, global::Microsoft.AspNetCore.Components.RenderFragment __arg11,
            int __seq12, global::System.Action<global::Telerik.Blazor.Components.TelerikGrid<TItem>> __arg12)
        {
            // Opens the grid frame; every parameter added below belongs to it until
            // CloseComponent.
            __builder.OpenComponent<global::Telerik.Blazor.Components.TelerikGrid<TItem>>(seq);
            __builder.AddComponentParameter(__seq0, "Navigable", __arg0);
            __builder.AddComponentParameter(__seq1, "Data", __arg1);
            __builder.AddComponentParameter(__seq2, "EditMode", __arg2);
            __builder.AddComponentParameter(__seq3, "Resizable", __arg3);
            __builder.AddComponentParameter(__seq4, "ConfirmDelete", __arg4);
            // OnUpdate, OnDelete, OnCreate and OnAdd all take GridCommandEventArgs and are told
            // apart only by their parameter names.
            __builder.AddComponentParameter(__seq5, "OnUpdate", __arg5);
            __builder.AddComponentParameter(__seq6, "OnDelete", __arg6);
            __builder.AddComponentParameter(__seq7, "OnCreate", __arg7);
            __builder.AddComponentParameter(__seq8, "OnAdd", __arg8);
            __builder.AddComponentParameter(__seq9, "GridToolBarTemplate", __arg9);
            __builder.AddComponentParameter(__seq10, "GridSettings", __arg10);
            __builder.AddComponentParameter(__seq11, "GridColumns", __arg11);
            // This is a reference capture rather than a parameter. The untyped instance is cast to
            // TelerikGrid<TItem> and handed to __arg12. The cast matches the exact type opened
            // above.
            __builder.AddComponentReferenceCapture(__seq12, (__value) => { __arg12((global::Telerik.Blazor.Components.TelerikGrid<TItem>)__value); });
            // Must pair with OpenComponent; without it, the frames that follow would nest inside
            // the grid.
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same pattern for a dropdown: TItem comes from Data, and TValue from Value, ValueChanged
        /// and ValueExpression, which must agree on one type. This variant also sets OnBlur.
        /// </summary>
        public static void CreateTelerikDropDownList_1<TItem, TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq,
            int __seq0, global::Telerik.Blazor.AdaptiveMode __arg0,
            int __seq1, global::System.Collections.Generic.IEnumerable<TItem> __arg1,
            int __seq2, global::System.String __arg2,
            int __seq3, global::System.String __arg3,
            int __seq4, global::Microsoft.AspNetCore.Components.EventCallback __arg4,
            int __seq5, TValue __arg5,
            int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg6,
            int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg7,
            int __seq8, global::Microsoft.AspNetCore.Components.RenderFragment __arg8)
        {
            // Opening the frame with both type arguments fixes the dropdown's generic type.
            __builder.OpenComponent<global::Telerik.Blazor.Components.TelerikDropDownList<TItem, TValue>>(seq);
            __builder.AddComponentParameter(__seq0, "AdaptiveMode", __arg0);
            __builder.AddComponentParameter(__seq1, "Data", __arg1);
            __builder.AddComponentParameter(__seq2, "TextField", __arg2);
            __builder.AddComponentParameter(__seq3, "ValueField", __arg3);
            __builder.AddComponentParameter(__seq4, "OnBlur", __arg4);
            // Value, ValueChanged and ValueExpression together form a two-way binding;
            // ValueExpression names the bound member for validation.
            __builder.AddComponentParameter(__seq5, "Value", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
            __builder.AddComponentParameter(__seq8, "DropDownListSettings", __arg8);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Differs from the helper above only by lacking OnBlur, so every later index shifts down
        /// by one: Value is __seq4 here but __seq5 there.
        /// </summary>
        public static void CreateTelerikDropDownList_2<TItem, TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq,
            int __seq0, global::Telerik.Blazor.AdaptiveMode __arg0,
            int __seq1, global::System.Collections.Generic.IEnumerable<TItem> __arg1,
            int __seq2, global::System.String __arg2,
            int __seq3, global::System.String __arg3,
            int __seq4, TValue __arg4,
            int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg5,
            int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg6,
            int __seq7, global::Microsoft.AspNetCore.Components.RenderFragment __arg7)
        {
            // Opens the same dropdown type as the first variant, with the same parameter names
            // apart from OnBlur.
            __builder.OpenComponent<global::Telerik.Blazor.Components.TelerikDropDownList<TItem, TValue>>(seq);
            __builder.AddComponentParameter(__seq0, "AdaptiveMode", __arg0);
            __builder.AddComponentParameter(__seq1, "Data", __arg1);
            __builder.AddComponentParameter(__seq2, "TextField", __arg2);
            __builder.AddComponentParameter(__seq3, "ValueField", __arg3);
            __builder.AddComponentParameter(__seq4, "Value", __arg4);
            __builder.AddComponentParameter(__seq5, "ValueChanged", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueExpression", __arg6);
            __builder.AddComponentParameter(__seq7, "DropDownListSettings", __arg7);
            // Closes the dropdown frame opened above.
            __builder.CloseComponent();
        }
    }
    #line default
}
