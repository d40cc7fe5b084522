/*
 * Packs a clicked database link into a LinkClicked tracking record with its URL and passes it to
 * the parent component through a callback.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;
using Telerik.Blazor;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core;
using System.Net.Http.Json;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared
{
    public partial class DatenbankenListe
    {
        [Parameter]
        public EventCallback<OCTrackingViewModel> DatenbankClicked { get; set; }

        /// <summary>
        /// The clicked URL becomes the record's Value unchanged.
        /// </summary>
        private async Task OnDbClicked(string url)
        {
            OCTrackingViewModel model = new OCTrackingViewModel();
            model.EventTyp = OCTrackingTypes.LinkClicked;
            model.Value = url;

            // If the parent bound no handler, this call does nothing, so no tracking happens.
            await DatenbankClicked.InvokeAsync(model);

        }
    }
}
