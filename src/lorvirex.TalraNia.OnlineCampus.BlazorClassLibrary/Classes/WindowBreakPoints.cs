/*
 * Each upper bound ends 0.02px below the next lower bound. For example, SmallDown ends at 767.98px
 * and MediumUp starts at 768px, so no width, not even a fractional one, matches both queries.
 */
namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;

/// <summary>
/// Media-Queries für <c>TelerikMediaQuery.Media</c>, nach den Bootstrap-Breakpoints.
/// </summary>
public static class WindowBreakPoints
{
    public const string ExtraSmall = "(max-width: 575.98px)";
    public const string SmallDown = "(max-width: 767.98px)";
    public const string MediumUp = "(min-width: 768px)";
    public const string Large = "(min-width: 992px) and (max-width: 1199.98px)";
    public const string LargeUp = "(min-width: 992px)";
}
