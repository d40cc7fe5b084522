using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;

using Telerik.Blazor.Components;


namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Services
{
    public class TelerikService
    {
        private readonly AppSettings? _settings;
        public TelerikService(IConfiguration settings, IOptions<AppSettings> options)
        {
            // Dieser Konstruktor kann auf zwei Arten aufgerufen werden:
            // Einmalig aus einer Server-Platform oder mehrfach vom WASM-Client.
            // Auf dem Client gibt es keinen Zugriff auf das appsettings.json, aber wir übernehmen den Wert vor dem Publizieren stattdessen 
            // IOptions und initialisieren lokal per ConfigurationBinder, falls die Option auf dem Client Null sein sollte.

            if (options.Value.GridSettingsList is not null)
            {
                _settings = options.Value; // IOptions, Client
            }
            else
            {
                // GetRequiredSection throws if the AppSettings section is missing, so a null
                // GridSettingsList from the options fails here rather than later.
                _settings = settings.GetRequiredSection("AppSettings").Get<AppSettings>(); // Manueller Config-Bind, Server
            }
        }

        // Blendet anhand der definierten Grid-Einstellungen die dort als versteckt hinterlegten Spalten im übergebenen Grid aus. Gibt es keine passende Einstellung, bleibt das Grid unverändert.
        public async Task SetInitialGridStateAsync<T>(TelerikGrid<T> grid, List<string> columnFields, string settingName)
        {
            // existiert eine Gridstate-Zuweisung für dieses Element?
            if (_settings is not null)
            {
                GridSettings? gridSettings = _settings.GridSettingsList.FirstOrDefault(g => g.Name == settingName);
                // If no setting has this name, the grid state is left unchanged.
                if (gridSettings?.HiddenColumns is not null)
                {
                    // nehme dir den Status des Grids
                    GridState<T> currentState = grid.GetState();
                    ICollection<GridColumnState> columnStates = currentState.ColumnStates;

                    //manipuliere in der Schleife die jeweiligen Columns.
                    int i = 0;
                    foreach (var columnState in columnStates)
                    {
                        // Columns are matched to field names by position, so columnFields must
                        // follow the grid's column order and have at least as many entries as
                        // there are column states, or the index throws.
                        string field = columnFields[i];
                        if (gridSettings.HiddenColumns.Contains(field))
                        {
                            // Columns are only ever hidden here. Columns not listed keep the
                            // visibility they already had.
                            columnState.Visible = false;
                        }
                        i++;
                    }

                    // poste den Übergabeparameter erneut zurück.
                    await grid.SetStateAsync(currentState);
                }
            }
        }
    }
}
