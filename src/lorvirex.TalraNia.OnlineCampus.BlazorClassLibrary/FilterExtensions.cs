/*
 * Extension methods that find Telerik filter descriptors by member name; a composite's member is
 * found by following its first child down to a plain FilterDescriptor.
 */
using Telerik.DataSource;
 
public static class FilterExtensions
{
    public static IEnumerable<CompositeFilterDescriptor> GetCompositeFiltersForMember(this IEnumerable<IFilterDescriptor> filtersCollection, string member)
    {
        // OfType filters first, so every item reaching Cast is already a
        // CompositeFilterDescriptor.
        return filtersCollection.OfType<CompositeFilterDescriptor>().GetFiltersForMember(member).Cast<CompositeFilterDescriptor>();
    }
 
    public static IEnumerable<IFilterDescriptor> GetAllFiltersForMember(this IEnumerable<IFilterDescriptor> filtersCollection, string member)
    {
        return filtersCollection.SelectMemberDescriptors().GetFiltersForMember(member);
    }
 
    public static IEnumerable<IFilterDescriptor> GetFiltersForMember(this IEnumerable<IFilterDescriptor> filtersCollection, string member)
    {
        return filtersCollection.Where(filter => filter.GetFilterMember() == member) ?? Enumerable.Empty<IFilterDescriptor>();
    }
 
    public static string GetFilterMember(this IFilterDescriptor filter)
    {
        // Descends through nested composites by the first child only, so a composite is keyed by
        // that child's member. An empty or null child list, or any other descriptor type, ends the
        // loop and returns null.
        while (filter is not FilterDescriptor)
        {
            if (filter is not CompositeFilterDescriptor compositeFilter)
            {
                break;
            }
 
            filter = compositeFilter.FilterDescriptors?.ElementAtOrDefault(0);
        }
 
        return (filter as FilterDescriptor)?.Member;
    }
}
