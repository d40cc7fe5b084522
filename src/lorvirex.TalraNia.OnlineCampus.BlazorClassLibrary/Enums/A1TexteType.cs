namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Enums;

/// <summary>
/// Darstellung eines A1-Textes: als Hinweis-Icon mit Popover oder als farbiger Hinweis.
/// </summary>
public enum A1TexteType
{
    None,
    InfoIcon,
    AlertInfo,
    AlertPrimary,
    AlertWarning
}
