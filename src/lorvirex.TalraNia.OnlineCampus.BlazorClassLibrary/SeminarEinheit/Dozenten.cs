/*
 * Stacks one DozentItem card per entry of DozentenList vertically with 10px spacing, each at full
 * width and passing ShowFunktion through; a null list renders an empty stack.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit;

public class Dozenten : ComponentBase
    {
        [Parameter][EditorRequired]public List<DozentenViewModel>? DozentenList { get; set; }
        [Parameter] public bool ShowFunktion { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikStackLayout>(0);
            builder.AddComponentParameter(1, "Orientation", StackLayoutOrientation.Vertical);
            builder.AddComponentParameter(2, "Spacing", "10px");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(stack =>
            {
                if (DozentenList != null)
                {
                    foreach (var dozent in DozentenList)
                    {
                        // Each iteration reuses the same sequence numbers, and without a key
                        // Blazor matches the cards to list entries by position when the list
                        // changes.
                        stack.OpenElement(4, "div");
                        stack.OpenComponent<DozentItem>(5);
                        stack.AddComponentParameter(6, "Dozent", dozent);
                        stack.AddComponentParameter(7, "CardWidth", "100%");
                        stack.AddComponentParameter(8, "ShowFunktion", ShowFunktion);
                        stack.CloseComponent();
                        stack.CloseElement();
                    }
                }
            }));
            builder.CloseComponent();
        }
    }
