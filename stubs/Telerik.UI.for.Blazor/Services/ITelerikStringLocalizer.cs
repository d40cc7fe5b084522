// Stand-in for Telerik UI for Blazor, written from the library's callers.
// The implementation belongs to the library, the registration to the host.
namespace Telerik.Blazor.Services;

public interface ITelerikStringLocalizer
{
    string this[string name] { get; }
}
