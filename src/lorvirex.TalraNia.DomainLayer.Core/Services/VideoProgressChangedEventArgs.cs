/*
 * Item is an untyped object; its null! default means whoever raises the event must set it.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.Services;

public class VideoProgressChangedEventArgs : EventArgs
{
    public object Item { get; set; } = null!;
}
