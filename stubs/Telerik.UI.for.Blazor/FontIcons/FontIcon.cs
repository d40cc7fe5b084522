// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Used only as the type of a nullable property (ChipModel.cs); no member is named.
namespace Telerik.FontIcons;

public enum FontIcon
{
    None
}
