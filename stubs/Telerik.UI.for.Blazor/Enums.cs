// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Only the enum members the library uses; a leading default member was added where the real default differs.
namespace Telerik.Blazor
{
    /// <summary>
    /// GridEditMode has no Inline member here, unlike Telerik's enum, which also offers inline row
    /// editing.
    /// </summary>
    public enum GridEditMode { None, Incell, Popup }
    public enum GridSelectionMode { None, Single }
    public enum GridScrollMode { Scrollable, Virtual }
    public enum GridEditorType { TextArea }
    public enum SortMode { Single, Multiple }
    public enum ColumnTextAlign { Left, Center, Right }

    public enum StackLayoutOrientation { Vertical, Horizontal }
    public enum StackLayoutHorizontalAlign { Left, Center, Stretch, Start = Left }
    public enum StackLayoutVerticalAlign { Top, Center, Bottom, Stretch }

    public enum WindowState { Default, Maximized }
    public enum AdaptiveMode { None }
    public enum LoaderType { InfiniteSpinner }

    public enum TooltipShowEvent { Hover, Click }
    public enum TooltipPosition { Top, Bottom }
    public enum PopoverCollision { Fit }
    public enum PopoverPosition { Bottom }
    public enum PopoverShowOn { Click }
    public enum AnimationType { SlideRight, Fade }

    public enum CardOrientation { Vertical, Horizontal }
    /// <summary>
    /// ButtonType has no Reset member here, unlike Telerik's enum, which also offers Reset.
    /// </summary>
    public enum ButtonType { Submit, Button }
    public enum FormValidationMessageType { Inline, None }

    public enum DropDownScrollMode { Scrollable, Virtual }
    public enum StringFilterOperator { Contains }
    public enum RadioGroupLayout { Vertical, Horizontal }
    public enum EditorEditMode { Iframe, Div }

    public enum SkeletonShapeType { Text, Rectangle, Circle }
    public enum AvatarType { Icon }
    public enum ProgressBarLabelPosition { Center }
    public enum DrawerMode { Overlay }

    public enum UploadOperationType { Upload, Remove }
}

namespace Telerik.Blazor.Components
{
    public enum PanelBarExpandMode { Single }
}
