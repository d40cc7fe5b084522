namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Texte;

public static class A1Texte
{
    /// <summary>Schlüssel der A1-Texte, die die Bibliothek anfordert.</summary>
    public static class Keys
    {
        public const string TeilnehmerCampusModulAbmeldung = "TeilnehmerCampus_Modul_Abmeldung";
    }
}
