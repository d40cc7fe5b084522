// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>
/// Wizard: the WizardStep children register in declaration order. Shows the step labels, the current step's Content,
/// Previous/Next, and Done on the last step. Moving from step i to j awaits step i's OnChange; unless it cancels,
/// j becomes current and ValueChanged(j) is raised. A changed Value parameter is adopted. Done raises OnFinish.
/// </summary>
public class TelerikWizard : ComponentBase
{
    [Parameter] public int Value { get; set; }
    [Parameter] public EventCallback<int> ValueChanged { get; set; }
    [Parameter] public EventCallback OnFinish { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public RenderFragment? WizardSettings { get; set; }
    [Parameter] public RenderFragment? WizardSteps { get; set; }

    internal readonly ChildList<WizardStep> Steps = new();
    private int current;
    private int? lastValueParameter;

    protected override void OnParametersSet()
    {
        if (lastValueParameter != Value)
        {
            lastValueParameter = Value;
            current = Value;
        }
    }

    private async Task MoveAsync(int target)
    {
        var steps = Steps.Items;
        if (target < 0 || target >= steps.Count || target == current) return;

        if (current >= 0 && current < steps.Count && steps[current].OnChange.HasDelegate)
        {
            var args = new WizardStepChangeEventArgs { TargetIndex = target };
            await steps[current].OnChange.InvokeAsync(args);
            if (args.IsCancelled)
            {
                // The handler may have set the bound Value itself; OnParametersSet adopts it.
                StateHasChanged();
                return;
            }
        }

        current = target;
        StateHasChanged();
        await ValueChanged.InvokeAsync(target);
    }

    private Task FinishAsync() => OnFinish.InvokeAsync();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        Steps.BeginPass();
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join("k-wizard k-wizard-horizontal", Class));
        builder.OpenComponent<CascadingValue<TelerikWizard>>(2);
        builder.AddComponentParameter(3, "Value", this);
        builder.AddComponentParameter(4, "IsFixed", true);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(b =>
        {
            b.AddContent(0, WizardSettings);
            b.AddContent(1, WizardSteps); // the steps register here
            b.OpenComponent<LateRender>(2);
            b.AddComponentParameter(3, "ChildContent", (RenderFragment)RenderWizard);
            b.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderWizard(RenderTreeBuilder builder)
    {
        var steps = Steps.Items;

        builder.OpenElement(0, "ol");
        builder.AddAttribute(1, "class", "k-stepper k-step-list k-step-list-horizontal");
        for (var i = 0; i < steps.Count; i++)
        {
            // The step list items take no clicks here, while in the library the stepper steps can
            // also be clicked to move to another step when linear mode is off.
            builder.OpenElement(2, "li");
            builder.SetKey(steps[i]);
            builder.AddAttribute(3, "class", Css.Join("k-step", i == current ? "k-step-current" : null, i < current ? "k-step-done" : null));
            builder.AddAttribute(4, "aria-current", i == current ? "step" : null);
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "k-step-label");
            builder.AddContent(7, steps[i].Label);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        if (current >= 0 && current < steps.Count)
        {
            builder.OpenElement(10, "div");
            builder.SetKey(steps[current]);
            builder.AddAttribute(11, "class", "k-wizard-step");
            builder.AddAttribute(12, "role", "tabpanel");
            builder.AddContent(13, steps[current].Content);
            builder.CloseElement();
        }

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "k-wizard-buttons");
        builder.OpenElement(22, "span");
        builder.AddAttribute(23, "class", "k-wizard-pager");
        builder.AddContent(24, $"{current + 1} / {steps.Count}");
        builder.CloseElement();
        if (current > 0)
        {
            builder.OpenElement(25, "button");
            builder.AddAttribute(26, "type", "button");
            builder.AddAttribute(27, "class", "k-button k-wizard-previous");
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MoveAsync(current - 1)));
            // The button texts are fixed German strings in this stub, while the library takes its
            // Previous, Next and Done texts from its localization, which is English by default.
            builder.AddContent(29, "Zurück");
            builder.CloseElement();
        }
        if (current < steps.Count - 1)
        {
            builder.OpenElement(30, "button");
            builder.AddAttribute(31, "type", "button");
            builder.AddAttribute(32, "class", "k-button k-button-primary k-wizard-next");
            builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MoveAsync(current + 1)));
            builder.AddContent(34, "Weiter");
            builder.CloseElement();
        }
        else if (steps.Count > 0)
        {
            builder.OpenElement(35, "button");
            builder.AddAttribute(36, "type", "button");
            builder.AddAttribute(37, "class", "k-button k-button-primary k-wizard-done");
            builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, FinishAsync));
            builder.AddContent(39, "Fertig");
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}

/// <summary>A step of the enclosing TelerikWizard. Renders nothing itself; the wizard renders its Content while current.</summary>
public class WizardStep : ComponentBase, IDisposable
{
    [CascadingParameter] private TelerikWizard? Wizard { get; set; }

    [Parameter] public string? Label { get; set; }
    [Parameter] public EventCallback<WizardStepChangeEventArgs> OnChange { get; set; }
    [Parameter] public RenderFragment? Content { get; set; }

    protected override void OnParametersSet() => Wizard?.Steps.Touch(this);

    protected override void BuildRenderTree(RenderTreeBuilder builder) { }

    public void Dispose() => Wizard?.Steps.Remove(this);
}

/// <summary>Stepper options of the wizard (inside WizardSettings); nothing is configurable here.</summary>
public class WizardStepperSettings : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder) { }
}

public class WizardStepChangeEventArgs
{
    /// <summary>Index of the step the wizard is about to show.</summary>
    public int TargetIndex { get; set; }

    /// <summary>Set to true to stay on the current step.</summary>
    public bool IsCancelled { get; set; }
}
