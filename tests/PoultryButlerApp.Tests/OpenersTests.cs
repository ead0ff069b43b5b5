/*
 * Covers the screens of the openers part of the app: the side menu, the openers list with adding,
 * deleting and refreshing, the detail page with its refresh, navigation by view model type, the
 * manual web page and the add page's texts. Screens are compared as text lines from Phone.Screen,
 * and the store is checked through the app's own OpenerService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using StandIn;
using PoultryButlerApp.Models.Opener;
using PoultryButlerApp.Services.DependencyInjectionService;
using PoultryButlerApp.Services.Navigation;
using PoultryButlerApp.Services.Opener;
using PoultryButlerApp.ViewModels;
using PoultryButlerApp.ViewModels.Base;
using PoultryButlerApp.Views;
using Xamarin.Forms;
using Xunit;
using MenuItem = PoultryButlerApp.Models.Menu.MenuItem;

namespace PoultryButlerApp.Tests
{
	public class OpenersTests : PhoneTest
	{
		/// <summary>
		/// How a card reads for the opener "Stall" right after adding: Open "2" shows as
		/// "zugeschlossen".
		/// </summary>
		static readonly string Card = Lines("Name", "Stall", "Nummer", "+491701234567", "Öffner", "zugeschlossen", "[Löschen]");

		/// <summary>
		/// Only Open varies; Automatic 1, M 0 and Lightning 1 are fixed, so the card shows "offen"
		/// for "1" and "zugeschlossen" for "2".
		/// </summary>
		static Opener Opener(string name, string phone, string open) =>
			new Opener { Name = name, Phone = phone, OpenerState = new State { Open = open, Automatic = "1", M = "0", Lightning = "1" } };

		[Fact]
		public void SideMenuShowsItsEntriesAndOpensTheOpenersList()
		{
			StartBehindTheCheck();
			var masterDetail = (MasterDetailPage)Application.Current.MainPage;
			// Opening the drawer makes the master page the one Phone.Screen reads.
			masterDetail.IsPresented = true;

			Assert.Equal(Lines("== MasterViewModel ==", "Hühnerklappen Butler", "\uf52b", "Meine Öffner", "\uf1c1", "Anleitungen",
				"\uf07a", "Shop", "\uf129", "Impressum", "\uf505", "Datenschutz", "Version 2.0"), Phone.Screen());
			// Every one-character label here is an icon glyph, and each must use the icon font.
			Assert.All(Phone.Elements(Phone.ShownPage).OfType<Label>().Where(l => l.Text.Length == 1),
				icon => Assert.Equal("fasol.ttf#Font Awesome 5 Free Solid", icon.FontFamily));

			var detail = masterDetail.Detail;
			var menu = Find<ListView>(l => true);
			// Choosing the first entry, "Meine Öffner", closes the drawer, clears the selection so
			// the same entry can be picked again, and puts a new detail page with the openers list
			// in place.
			menu.SelectedItem = ((IEnumerable<MenuItem>)menu.ItemsSource).First();

			Assert.False(masterDetail.IsPresented);
			Assert.Null(menu.SelectedItem);
			Assert.NotSame(detail, masterDetail.Detail);
			Assert.IsType<MyOpenersView>(Phone.ShownPage);
		}

		[Fact]
		public void SideMenuLinkClosesTheDrawerAndKeepsTheDetail()
		{
			StartBehindTheCheck();
			var masterDetail = (MasterDetailPage)Application.Current.MainPage;
			masterDetail.IsPresented = true;
			var detail = masterDetail.Detail;
			var menu = Find<ListView>(l => true);

			// "Shop" is a link entry: the drawer closes and the selection clears, but the detail
			// page is not replaced.
			menu.SelectedItem = ((IEnumerable<MenuItem>)menu.ItemsSource).Single(item => item.Text == "Shop");

			Assert.False(masterDetail.IsPresented);
			Assert.Null(menu.SelectedItem);
			Assert.Same(detail, masterDetail.Detail);
		}

		[Fact]
		public void ListShowsTheStoredOpenersAndReloadsOnRefresh()
		{
			Phone.Launch();
			// The opener is stored before the list page is built, so the list loads it when it is
			// created.
			Store(Opener("Stall", "+491701234567", "2"));
			BehindTheCheck();
			Assert.Equal(Lines("== Meine Öffner ==", "[Hinzufügen]", Card), Phone.Screen());

			Store(Opener("Wiese", "+491707654321", "1"));
			// The REFRESH_OPENERS message makes the list read the store again; the second opener
			// is appended after the first card.
			MessagingCenter.Send("refreshopener", "REFRESH_OPENERS");

			Assert.Equal(Lines("== Meine Öffner ==", "[Hinzufügen]", Card, "Name", "Wiese", "Nummer", "+491707654321", "Öffner", "offen", "[Löschen]"),
				Phone.Screen());
		}

		[Fact]
		public void AddingAnOpenerStoresItAndReturnsToTheList()
		{
			StartBehindTheCheck();

			AddOpener("Stall", "49", "1701234567");

			Assert.Equal(Lines("== Meine Öffner ==", "[Hinzufügen]", Card), Phone.Screen());
			// The stored phone is "+" plus the country code and number, and a new opener starts in
			// state "2,0,0,0".
			Assert.Equal("Stall,+491701234567,2,0,0,0", string.Join(";", Stored().Select(o => $"{o.Name},{o.Phone},{o.OpenerState.StateString}")));
		}

		[Fact]
		public void AddingWithAnEmptyFieldDoesNothing()
		{
			StartBehindTheCheck();

			// With the country code left empty, Erstellen leaves the add page open and stores
			// nothing.
			AddOpener("Stall", "", "1701234567");

			Assert.IsType<AddOpenerView>(Phone.ShownPage);
			Assert.Empty(Stored());
		}

		[Fact]
		public void DeletingACardRemovesItsOpenerFromListAndStore()
		{
			StartBehindTheCheck();
			AddOpener("Wiese", "49", "1707654321");
			AddOpener("Stall", "49", "1701234567");

			// Each delete button's BindingContext is its opener, which picks out the "Wiese" card;
			// only that opener is removed.
			Find<Button>(b => b.Text == "Löschen" && ((Opener)b.BindingContext).Name == "Wiese").SendClicked();

			Assert.Equal(Lines("== Meine Öffner ==", "[Hinzufügen]", Card), Phone.Screen());
			Assert.Equal(new[] { "Stall" }, Stored().Select(o => o.Name));
		}

		[Fact]
		public void TappingACardOpensItsDetailWhichReloadsOnRefresh()
		{
			StartBehindTheCheck();
			AddOpener("Stall", "49", "1701234567");

			TapCard(0);

			// A new opener has Automatic "0" and Lightning "0", which read as "ausgeschaltet" and
			// "nicht definiert".
			Assert.Equal(Lines("== Stall ==", "[Aktualisieren]", "Name", "Stall", "Nummer", "+491701234567", "Öffner", "zugeschlossen",
				"Automatik", "Automatik ist ausgeschaltet - der Öffner reagiert nicht auf Licht", "Es ist", "nicht definiert", "[Öffnen]", "[Schließen]"),
				Phone.Screen());
			((OpenerDetailViewModel)Phone.ShownPage.BindingContext).DetailOpener.OpenerState.Automatic = "1";
			// The detail page is bound to the live state object, so changing a code updates the
			// text at once.
			Assert.Contains("Automatik eingeschaltet", Phone.Screen());

			// Aktualisieren reloads the detail page from the service's current openers; the title
			// keeps the old name while the Name field shows the new one.
			DependencyInjectionService.Resolve<IOpenerService>().CurrentActiveOpeners[0] = Opener("Stall am Teich", "+491701234567", "1");
			ToolbarItem("Aktualisieren");

			Assert.Equal(Lines("== Stall ==", "[Aktualisieren]", "Name", "Stall am Teich", "Nummer", "+491701234567", "Öffner", "offen",
				"Automatik", "Automatik eingeschaltet", "Es ist", "hell", "[Öffnen]", "[Schließen]"), Phone.Screen());
		}

		/// <summary>
		/// Each page is resolved from its view model type; the page is shown with an instance of
		/// that type as its BindingContext, and its title comes from the translations.
		/// </summary>
		[Theory]
		[InlineData(typeof(MainViewModel), typeof(MainView), "Startseite")]
		[InlineData(typeof(ManualViewModel), typeof(ManualView), "Anleitungen")]
		[InlineData(typeof(ImpressumViewModel), typeof(ImpressumView), "Impressum")]
		[InlineData(typeof(SettingsViewModel), typeof(SettingsView), "Program einstellen")]
		public void OtherPagesOpenByTheirViewModelsType(Type viewModel, Type view, string title)
		{
			StartBehindTheCheck();

			DependencyInjectionService.Resolve<INavigationService>().NavigateToAsync(viewModel, false);

			Assert.IsType(view, Phone.ShownPage);
			Assert.IsType(viewModel, Phone.ShownPage.BindingContext);
			Assert.Equal(title, Phone.ShownPage.Title);
		}

		[Fact]
		public void ClearingTheBackStackLeavesOnlyTheShownPage()
		{
			StartBehindTheCheck();
			var navigation = DependencyInjectionService.Resolve<INavigationService>();
			navigation.NavigateToAsync<ManualViewModel>(false);
			navigation.NavigateToAsync<ImpressumViewModel>(false);

			// Only the last page pushed stays on the navigation stack.
			navigation.RemoveBackStackAsync();

			Assert.IsType<ImpressumView>(Assert.Single(Phone.ShownPage.Navigation.NavigationStack));
		}

		[Fact]
		public void ManualShowsTheManualsPage()
		{
			StartBehindTheCheck();

			DependencyInjectionService.Resolve<INavigationService>().NavigateToAsync<ManualViewModel>(false);

			Assert.Equal("https://manuals.example/operating-instructions/", ((UrlWebViewSource)Find<WebView>(w => true).Source).Url);
		}

		[Fact]
		public async Task NavigationWithoutAPageForTheViewModelFails()
		{
			StartBehindTheCheck();

			// A view model type with no matching page makes navigation throw a plain Exception
			// that names the type.
			var error = await Assert.ThrowsAsync<Exception>(() =>
				DependencyInjectionService.Resolve<INavigationService>().NavigateToAsync<BaseViewModel>(false));

			Assert.Equal("Cannot locate page for type PoultryButlerApp.ViewModels.Base.BaseViewModel", error.Message);
		}

		[Fact]
		public void ViewsShowTheTranslatedTexts()
		{
			StartBehindTheCheck();

			ToolbarItem("Hinzufügen");

			// The add page shows its translated title, its field placeholders in parentheses and
			// the translated button text.
			Assert.Equal(Lines("== Neuen Öffner hinzufügen ==", "> (Name)", "+", "> ()", "(0)", "> (Nummer)", "[Erstellen]"), Phone.Screen());
		}
	}
}
