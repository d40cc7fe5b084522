/*
 * Holds application configuration as a plain property bag with no logic of its own: service paths,
 * theme names and paths, mail sender data, per-grid column settings, feature switches,
 * notification and push-service values, and a main colour.
 */
namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;

public class AppSettings
{
	/// <summary>
	/// The null! initializers only silence nullable warnings; these properties still hold null at
	/// runtime until something assigns them.
	/// </summary>
	public string A1WebApiPath { get; set; } = null!;
	public string AzubiWebApiPath { get; set; }
	public string AktionenApiPath { get; set; }
	public string BaseUrl { get; set; } = null!;
	public string CMSWebApiKey { get; set; } = null!;
	public string CMSWebApiPath { get; set; } = null!;
	public string JoboramaWebApiPath { get; set; } = null!;
	public string DefaultThemePath { get; set; }
	public string DefaultThemeName { get; set; }
	public string DefaultDarkThemePath { get; set; }
	public string DefaultDarkThemeName { get; set; }
	public string DMSWebApiPath { get; set; } = null!;
	public string FontAwesomeStyle { get; set; } = null!;
	/// <summary>
	/// Each GridSettings entry pairs a grid name with the list of column names hidden in it.
	/// </summary>
	public List<GridSettings> GridSettingsList { get; set; } = null!;
	public string OnlineEditorPath { get; set; } = null!;
	public string PickUpDirectory { get; set; } = null!;
	public string Plattform { get; set; } = null!;
	public string SenderEmail { get; set; } = null!;
	public string SenderName { get; set; } = null!;
	public List<string>
		StudiengangKeysAnmeldungList
	{
		get;
		set;
	}
	/// <summary>
	/// Both switches are false unless a value is assigned.
	/// </summary>
	public bool UseUebungsKataloge { get; set; }
	public bool UseAnmeldecenter { get; set; }
	public string SupportMail { get; set; } = null!;
	
    //Notification
    public string NotificationHubName { get; set; }
    public string ListenConnectionString { get; set; }
    
    public string ApplicationId { get; set; }
    public string ApiKey { get; set; }
    public string DatabaseUrl { get; set; }
    public string StorageBucket { get; set; }
    public string SenderId { get; set; }
    public string ProjectId { get; set; }

    /// <summary>
    /// The only property with a real default: it stays "black" unless assigned.
    /// </summary>
    public string MainColor { get; set; } = "black";
}
