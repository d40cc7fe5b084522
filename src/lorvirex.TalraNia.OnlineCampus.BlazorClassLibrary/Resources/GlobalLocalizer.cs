using Telerik.Blazor.Services;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Resources;

/// <summary>
/// Liefert die Texte der Ressource <see cref="Global"/> für die aktuelle UI-Kultur.
/// Vom Host zu registrieren, z. B. <c>services.AddSingleton&lt;ITelerikStringLocalizer, GlobalLocalizer&gt;()</c>.
/// Unbekannte Schlüssel werden unverändert zurückgegeben.
/// </summary>
public class GlobalLocalizer : ITelerikStringLocalizer
{
    public string this[string name] => GetStringFromResource(name);

    public string GetStringFromResource(string key)
        => Global.ResourceManager.GetString(key, Global.Culture) ?? key;
}
