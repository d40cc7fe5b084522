// Stand-in for Telerik UI for Blazor (Telerik.DataSource), written from the library's callers.
// Only SelectMemberDescriptors: the library declares GetFiltersForMember & co. itself.
namespace Telerik.DataSource;

public static class FilterDescriptorExtensions
{
    /// <summary>Flattens composite descriptors into the <see cref="FilterDescriptor"/>s they hold, in order.</summary>
    public static IEnumerable<IFilterDescriptor> SelectMemberDescriptors(this IEnumerable<IFilterDescriptor> descriptors)
    {
        if (descriptors is null)
        {
            yield break;
        }

        foreach (var descriptor in descriptors)
        {
            switch (descriptor)
            {
                case FilterDescriptor member:
                    yield return member;
                    break;
                case CompositeFilterDescriptor composite when composite.FilterDescriptors is not null:
                    foreach (var inner in composite.FilterDescriptors.SelectMemberDescriptors())
                    {
                        yield return inner;
                    }
                    break;
            }
        }
    }
}
