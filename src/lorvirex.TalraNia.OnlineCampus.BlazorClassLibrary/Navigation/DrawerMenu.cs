/*
 * Shows a Telerik overlay drawer whose menu items come from NavigationService for whichever role
 * is passed in (Bildungspartner, Dozent, Korrektor or Teilnehmer), with the page Content next to
 * it. LoadData builds the items on init, and again after a render whenever the selected course key
 * differs from the one last loaded; meanwhile IsRendered swaps the content for a loader.
 * OnParametersSetAsync matches the current path to an item and expands its ancestors, and
 * SelectedItemChangedHandler toggles an item on click. Both then call BuildDrawerTree, which
 * replaces Data with the flat list of items to display. A click either runs a named custom action
 * or navigates and toggles the drawer.
 */
#pragma warning disable 1591

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Navigation
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net.Http;
	using System.Threading.Tasks;
	using Microsoft.AspNetCore.Components;
	using Microsoft.AspNetCore.Components.Forms;
	using Microsoft.AspNetCore.Components.Rendering;
	using Microsoft.AspNetCore.Components.Routing;
	using Microsoft.AspNetCore.Components.Web;
	using Microsoft.Extensions.Configuration;
	using Microsoft.Extensions.Localization;
	using Microsoft.JSInterop;
	using DomainLayer = lorvirex.TalraNia.DomainLayer.Core;
	using Telerik.Blazor;
	using Telerik.Blazor.Components;
	using Telerik.DataSource;
	using Microsoft.Extensions.Options;
	using Blazored.Video;
	using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Services;
	using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
	using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
	using lorvirex.TalraNia.DomainLayer.Core.Constants;
	using lorvirex.TalraNia.DomainLayer.Core.Services;

	public class DrawerMenu : ComponentBase
	{
		[Inject]
		private FontAwesomeIconClasses fontawesome { get; set; }

		[Inject]
		private IDocumentService documentService { get; set; }

		[Inject]
		private NavigationService navigationService { get; set; }

		[Inject]
		private NavigationManager navigationManager { get; set; }

		[Parameter]
		[EditorRequired]
		public string Plattform { get; set; }

		[Parameter]
		public RenderFragment Header { get; set; }

		[Parameter]
		public RenderFragment Content { get; set; }

		[Parameter]
		public EventCallback OnJoboramaClicked { get; set; }

		[Parameter]
		public DomainLayer.ViewModels.Teilnehmer.KursBaseViewModel SelectedKurs { get; set; }

		[Parameter]
		public DomainLayer.ViewModels.Bildungspartner.BildungspartnerViewModel Bildungspartner { get; set; }

		[Parameter]
		public DomainLayer.ViewModels.DozentenViewModel Dozent { get; set; }

		[Parameter]
		public DomainLayer.ViewModels.Revision.KorrektorViewModel Korrektor { get; set; }


        [Parameter]
        public DomainLayer.ViewModels.Teilnehmer.CampusTeilnehmerViewModel Teilnehmer { get; set; }

		[Parameter]
		public bool ShowSpecials { get; set; }

		[Parameter]
		public bool ShowQuiz { get; set; }

		[Parameter]
		public bool ShowAnmeldecenter { get; set; }

		private bool isSmallDown { get; set; }
		private bool isLarge { get; set; }

		/// <summary>
		/// Set to false while LoadData runs; the DrawerContent fragment then shows the loader
		/// instead of Content.
		/// </summary>
		private bool IsRendered { get; set; } = true;

		private bool DrawerExpanded { get; set; } = true;

		/// <summary>
		/// Course key the navigation was last built for. Only the Teilnehmer branch of LoadData
		/// sets it, and OnAfterRenderAsync compares it with SelectedKurs to decide whether to
		/// reload.
		/// </summary>
		private string LoadedKurskey { get; set; }

		public bool ToogleMenu()
		{
			// DrawerDashboard is assigned by the reference capture in BuildRenderTree, so before
			// the first render the call is skipped. The toggle task is not awaited, and true is
			// returned in every case.
			DrawerDashboard?.ToggleAsync();
			return true;
		}

		private async Task LoadData()
		{
            IsRendered = false;
            // Re-render at once so the loader appears while the navigation is being built.
            await InvokeAsync(StateHasChanged);

			// Rebuild only when there are no items yet or the course changed; otherwise the
			// existing items and their expanded state are kept.
			if (!Data.Any() || LoadedKurskey != SelectedKurs?.KursKey)
			{
				// The first non-null role wins, checked in this order; with no role set, Data
				// stays unchanged.
				if (Bildungspartner != null)
				{
					Data = navigationService.BuildNavigation(Bildungspartner, Plattform);
				}
				else if (Dozent != null)
				{
					Data = navigationService.BuildNavigation(Dozent, Plattform);
				}
				else if (Korrektor != null)
				{
					Data = navigationService.BuildNavigation(Korrektor, Plattform);
				}
				else if (this.Teilnehmer != null)
				{
					// If documentService is null the environment counts as web, so the fourth
					// argument becomes false.
					Data = navigationService.BuildNavigation(this.Teilnehmer, Plattform, ShowSpecials, !(documentService?.IsWebEnvironment() ?? true), ShowQuiz, ShowAnmeldecenter);
					LoadedKurskey = SelectedKurs?.KursKey;
				}
			}

            IsRendered = true;
            await InvokeAsync(StateHasChanged);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // LoadData's StateHasChanged causes another render; once LoadedKurskey matches
            // SelectedKurs this check stops further reloads.
            if (LoadedKurskey != SelectedKurs?.KursKey)
            {
                await LoadData();
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        protected override async Task OnInitializedAsync()
		{
			await LoadData();
		}

		private DrawerItem SelectedItem { get; set; }

		/// <summary>
		/// Listener event occurs when thge UrI changes
		/// </summary>
		protected override async Task OnParametersSetAsync()
        {
			// Matching is case-insensitive on both sides and searches the top level, then
			// children, then grandchildren, so the shallowest match wins.
			string page = GetCurrentPage().ToLowerInvariant();
            DrawerItem item = Data.Where(p => p.Url != null && p.Url.ToLowerInvariant() == page).FirstOrDefault();

			if (item == null)
			{
				//no level1, check level2
				List<DrawerItem> childItems = Data.SelectMany(d => d.Children).ToList();
				item = childItems.Where(p => p.Url != null && p.Url.ToLowerInvariant() == page).FirstOrDefault();

				// SubUrl marks that the page belongs to a nested item, which switches
				// BuildDrawerTree to listing the children of the first expanded item.
				SubUrl = item != null;

				if (item == null)
				{
					item = childItems.SelectMany(x => x.Children).ToList().Where(p => p.Url != null && p.Url.ToLowerInvariant() == page).FirstOrDefault();

					SubUrl = item != null;
				}
			}

			if (item != null)
			{
				SelectedItem = item;

				// Expanding the parent and grandparent keeps the matched nested item inside the
				// branch BuildDrawerTree will list.
				if (SelectedItem.ParentItem != null)
				{
					SelectedItem.ParentItem.Expanded = true;

					if (SelectedItem.ParentItem.ParentItem != null)
					{
						SelectedItem.ParentItem.ParentItem.Expanded = true;
					}
				}
			}
			BuildDrawerTree();

			await base.OnParametersSetAsync();
        }

        private bool SubUrl { get; set;}

        /// <summary>
        /// Event that occurs when selected item was changed by the TelerikDrawer Component
        /// </summary>
		private async Task SelectedItemChangedHandler(DrawerItem selectedItem)
        {
            SelectedItem = selectedItem;

			// Alle oberen, offenen Levels schließen
			selectedItem.Expanded = !selectedItem.Expanded;

			// Only the first expanded child is collapsed; expanded items deeper down keep their
			// state.
			if (selectedItem.Children.Any(s => s.Expanded))
			{
				DrawerItem ChildMenuOpen = selectedItem.Children.FirstOrDefault(c => c.Expanded);

				if (ChildMenuOpen is not null)
				{
					ChildMenuOpen.Expanded = false;
				}
			}

            // The tree is rebuilt before any action or navigation runs, so the drawer reflects the
            // toggle.
            BuildDrawerTree();

            // Wenn eine Urladresse oder eine CustomAction hinterlegt ist, dann die Action oder die Url aufrufen.
			if (!string.IsNullOrEmpty(selectedItem.CustomAction))
			{
				// Action names are compared exactly, and an unknown name does nothing. Because a
				// CustomAction takes precedence, the item's Url is then not followed.
				if (selectedItem.CustomAction == "Joborama")
				{
					await OnJoboramaClicked.InvokeAsync();
				}

				if (selectedItem.CustomAction == "Downloads")
				{
					await documentService.LoadDownloadsView();
				}

				if (selectedItem.CustomAction == "HealthyHabits")
				{
					await documentService.OpenUri(new Uri("https://healthyhabits.example"), false);
				}
			}
			else if (!string.IsNullOrEmpty(selectedItem.Url))
			{
				// Toggles the overlay drawer and then navigates inside the app without a full page
				// reload.
				ToogleMenu();
				navigationManager.NavigateTo(selectedItem.Url, forceLoad: false);
			}
		}

        /// <summary>
        /// Ermittelt die Aktuelle Page
        /// </summary>
		public string GetCurrentPage()
		{
			// Example: with a base URI of length 13 that ends in a slash and a current URI with
			// path kurse and a query, the query is dropped and slicing starts at index 12, the
			// base's trailing slash, giving "/kurse". An empty remainder becomes "/".
			string absoluteUri = navigationManager.Uri.Split("?")[0];
			string relativeUrl = absoluteUri[Math.Min(navigationManager.Uri.Length, this.navigationManager.BaseUri.Length - 1)..];

			if (!String.IsNullOrWhiteSpace(relativeUrl))
			{
                return relativeUrl;
            }
			else
			{
				return "/";
			}
		}

		private TelerikDrawer<DrawerItem> DrawerDashboard { get; set; }

		List<DrawerItem> Data { get; set; } = new();

		/// <summary>
		/// Alle Menüpunkte wieder aufklappen wegklappen
		/// </summary>
		private void BuildDrawerTree()
		{
            //Alle Menüpunkte (Data) einsammeln
            List<DrawerItem> DrawerItems = new();

			// Only items up to the selected item's level are kept (level 0 when nothing is
			// selected). Example: a level-1 selection that is expanded with children A and B
			// yields every level-0 and level-1 item in order, with A and B inserted right after
			// it.
			foreach (var item in Data.Where(x => x.Level <= (SelectedItem?.Level ?? 0)).ToList())
			{
				DrawerItems.Add(item);

				// In SubUrl mode the children of the first expanded item with children are added.
				// Clearing the flag stops later items from being expanded and also collapses
				// nothing on this pass.
				if (SubUrl)
				{
					if (item.Expanded && item.HasChildren)
					{
						SubUrl = false;

						foreach (var childItem in item.Children)
						{
							DrawerItems.Add(childItem);
						}
					}
				}
				else
				{
					if (item == SelectedItem && SelectedItem.Expanded)
                    {
                        if (item.Children?.Any() == true)
						{
							foreach (var childItem in item.Children)
							{
								DrawerItems.Add(childItem);
							}
						}
					}

					// Every other item is collapsed unless it is the direct parent of the selected
					// item, so only the selected branch stays open.
					if (item != SelectedItem)
					{
						if (!(item.Children?.Contains(SelectedItem) ?? false))
						{
							item.Expanded = false;
						}
					}
				}
			}

			// Data now holds only the visible items, in display order, and later lookups and
			// renders work on this flat list.
			Data = DrawerItems;
		}

		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			// The two media queries only record whether the viewport is small-or-below or large;
			// the fields are not read by the markup.
			__builder.OpenComponent<TelerikMediaQuery>(0);
			__builder.AddComponentParameter(1, "Media", WindowBreakPoints.SmallDown);
			__builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<bool>(this, (bool matches) => { isSmallDown = matches; }));
			__builder.CloseComponent();
			__builder.AddMarkupContent(3, "\r\n");
			__builder.OpenComponent<TelerikMediaQuery>(4);
			__builder.AddComponentParameter(5, "Media", WindowBreakPoints.Large);
			__builder.AddComponentParameter(6, "OnChange", EventCallback.Factory.Create<bool>(this, (bool matches) => { isLarge = matches; }));
			__builder.CloseComponent();
			__builder.AddMarkupContent(7, "\r\n\r\n    ");
			// Text, Url and Icon field names point the drawer at DrawerItem properties, while the
			// custom Template below does the actual item rendering.
			__builder.OpenComponent<TelerikDrawer<DrawerItem>>(8);
			__builder.AddComponentParameter(9, "Data", (IEnumerable<DrawerItem>)Data);
			__builder.AddComponentParameter(10, "MiniMode", false);
			__builder.AddComponentParameter(11, "Mode", DrawerMode.Overlay);
			__builder.AddComponentParameter(12, "SelectedItemChanged", EventCallback.Factory.Create<DrawerItem>(this, SelectedItemChangedHandler));
			__builder.AddComponentParameter(13, "SelectedItem", SelectedItem);
			__builder.AddComponentParameter(14, "TextField", "Text");
			__builder.AddComponentParameter(15, "UrlField", "Url");
			__builder.AddComponentParameter(16, "IconField", "IconClassField");
			__builder.AddComponentParameter(17, "Width", "260px");
			// The template renders Header and then one list entry per item that the drawer passes
			// in, which is the current Data.
			__builder.AddAttribute(18, "Template", (RenderFragment<IEnumerable<DrawerItem>>)(drawerContext => menuBuilder =>
			{
				menuBuilder.OpenElement(19, "div");
				menuBuilder.AddAttribute(20, "id", "drawer");
				menuBuilder.AddAttribute(21, "class", "k-drawer-items");
				menuBuilder.AddAttribute(22, "role", "menubar");
				menuBuilder.AddAttribute(23, "aria-orientation", "vertical");
				menuBuilder.AddAttribute(24, "b-ef9zh0eh9v");
				menuBuilder.AddContent(25, Header);
				menuBuilder.AddMarkupContent(26, "\r\n                ");
				menuBuilder.OpenElement(27, "ul");
				menuBuilder.AddAttribute(28, "class", "ps-0");
				menuBuilder.AddAttribute(29, "b-ef9zh0eh9v");

				foreach (var item in drawerContext)
				{
					// Comparison is by reference, so only the exact SelectedItem instance gets the
					// selected class.
					string selectedClass = item == SelectedItem ? "k-state-selected" : string.Empty;

					menuBuilder.OpenElement(30, "li");
					// Each iteration has its own item variable, so every entry's click handler
					// receives its own item.
					menuBuilder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectedItemChangedHandler(item)));
					menuBuilder.AddAttribute(32, "class", "k-drawer-item " + selectedClass);
					menuBuilder.AddAttribute(33, "b-ef9zh0eh9v");
					menuBuilder.OpenElement(34, "div");
					menuBuilder.AddAttribute(35, "class", "k-level-" + item.Level.ToString());
					menuBuilder.AddAttribute(36, "b-ef9zh0eh9v");
					menuBuilder.OpenElement(37, "i");
					menuBuilder.AddAttribute(38, "class", item.IconClassField);
					menuBuilder.AddAttribute(39, "title", item.Text);
					menuBuilder.AddAttribute(40, "b-ef9zh0eh9v");
					menuBuilder.CloseElement();
					menuBuilder.AddMarkupContent(41, "\r\n                                ");
					menuBuilder.OpenElement(42, "span");
					menuBuilder.AddAttribute(43, "class", "k-item-text d-inline-flex");
					menuBuilder.AddAttribute(44, "b-ef9zh0eh9v");
					menuBuilder.AddContent(45, item.Text);
					menuBuilder.CloseElement();
					menuBuilder.CloseElement();

					// Items with children get a chevron: expanded items show DropDownGeschlossen
					// and collapsed ones show DropDownOffen.
					if (item.Expanded && item.Children?.Any() == true)
					{
						menuBuilder.OpenElement(46, "span");
						menuBuilder.AddAttribute(47, "class", "position-relative ms-auto me-1");
						menuBuilder.AddAttribute(48, "b-ef9zh0eh9v");
						menuBuilder.OpenElement(49, "i");
						menuBuilder.AddAttribute(50, "class", fontawesome.DropDownGeschlossen);
						menuBuilder.AddAttribute(51, "b-ef9zh0eh9v");
						menuBuilder.CloseElement();
						menuBuilder.CloseElement();
					}
					else if (!item.Expanded && item.Children?.Any() == true)
					{
						menuBuilder.OpenElement(52, "span");
						menuBuilder.AddAttribute(53, "class", "position-relative ms-auto me-1");
						menuBuilder.AddAttribute(54, "b-ef9zh0eh9v");
						menuBuilder.OpenElement(55, "i");
						menuBuilder.AddAttribute(56, "class", fontawesome.DropDownOffen);
						menuBuilder.AddAttribute(57, "b-ef9zh0eh9v");
						menuBuilder.CloseElement();
						menuBuilder.CloseElement();
					}

					menuBuilder.CloseElement();
				}

				menuBuilder.CloseElement();
				menuBuilder.CloseElement();
			}));
			__builder.AddAttribute(58, "DrawerContent", (RenderFragment)(contentBuilder =>
			{
				// While LoadData runs, the page content is replaced by a loader so it cannot be
				// used against stale navigation.
				if (IsRendered)
				{
					contentBuilder.OpenElement(59, "div");
					contentBuilder.AddAttribute(60, "class", "content px-md-4");
					contentBuilder.AddAttribute(61, "b-ef9zh0eh9v");
					contentBuilder.AddContent(62, Content);
					contentBuilder.CloseElement();
				}
				else
				{
					contentBuilder.OpenComponent<TelerikLoaderContainer>(63);
					contentBuilder.AddComponentParameter(64, "Visible", true);
					contentBuilder.AddComponentParameter(65, "Text", "Die Vertragsdaten werden geladen...");
					contentBuilder.CloseComponent();
				}
			}));
			// Stores the drawer instance that ToogleMenu toggles; it stays null until this render
			// has happened.
			__builder.AddComponentReferenceCapture(66, value => DrawerDashboard = (TelerikDrawer<DrawerItem>)value);
			__builder.CloseComponent();
		}
	}
}

#pragma warning restore 1591
