// Stand-in for Telerik UI for Blazor, written from the library's callers.
namespace Telerik.Blazor;

public static class ThemeConstants
{
    public static class Button
    {
        public static class Size
        {
            public const string Small = "sm";
        }

        public static class FillMode
        {
            public const string Link = "link";
        }

        public static class ThemeColor
        {
            public const string Primary = "primary";
        }
    }
}
