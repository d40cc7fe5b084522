// Stand-in for Telerik UI for Blazor (Telerik.DataSource), written from the library's callers.
// Public model types stay nullable-oblivious, like the real package, so callers get no nullability warnings.
#nullable disable
using System.Collections.ObjectModel;

namespace Telerik.DataSource;

/// <summary>Marker for the filter descriptors a grid state holds.</summary>
public interface IFilterDescriptor
{
}

/// <summary>Compares the value of <see cref="Member"/> with <see cref="Value"/> by <see cref="Operator"/>.</summary>
public class FilterDescriptor : IFilterDescriptor
{
    public string Member { get; set; }
    public FilterOperator Operator { get; set; }
    public object Value { get; set; }
    public Type MemberType { get; set; }
}

/// <summary>A group of filters; the grid ANDs its children.</summary>
public class CompositeFilterDescriptor : IFilterDescriptor
{
    public FilterDescriptorCollection FilterDescriptors { get; set; } = new();
}

public class FilterDescriptorCollection : Collection<IFilterDescriptor>
{
}

public enum FilterOperator
{
    IsGreaterThanOrEqualTo,
}
