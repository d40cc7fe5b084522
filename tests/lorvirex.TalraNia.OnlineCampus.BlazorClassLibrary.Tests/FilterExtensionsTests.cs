/*
 * Checks the lookup extensions for Telerik filter descriptors against a list mixing a composite, a
 * plain filter, a nested composite and an empty composite. The lookups differ in what they return:
 * top-level entries that contain the member at any depth, only the composite entries among them,
 * or the leaf filters themselves.
 */
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Telerik.DataSource;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests;

public class FilterExtensionsTests : CampusTestContext
{
    [Fact]
    public void Filters_are_found_by_member_through_composites()
    {
        var datum = new FilterDescriptor { Member = "DatumVon", Operator = FilterOperator.IsGreaterThanOrEqualTo, Value = DateTime.Today };
        var name = new FilterDescriptor { Member = "Name", Value = "Klausur" };
        var composite = new CompositeFilterDescriptor { FilterDescriptors = new FilterDescriptorCollection { datum } };
        var nested = new CompositeFilterDescriptor { FilterDescriptors = new FilterDescriptorCollection { new CompositeFilterDescriptor { FilterDescriptors = new FilterDescriptorCollection { name } } } };
        var empty = new CompositeFilterDescriptor();
        var state = new List<IFilterDescriptor> { composite, name, nested, empty };

        // DatumVon sits only inside the composite. Name is both a top-level filter and nested two
        // levels deep, so both entries match, in list order.
        Assert.Equal(new IFilterDescriptor[] { composite }, state.GetFiltersForMember("DatumVon"));
        Assert.Equal(new IFilterDescriptor[] { name, nested }, state.GetFiltersForMember("Name"));
        Assert.Equal(new[] { nested }, state.GetCompositeFiltersForMember("Name"));
        // Flattening yields the leaf filter itself, once for each place it appears, here twice.
        Assert.Equal(new IFilterDescriptor[] { name, name }, state.GetAllFiltersForMember("Name"));
        // A composite with no filters has no member, so the lookup gives null.
        Assert.Null(empty.GetFilterMember());
    }
}
