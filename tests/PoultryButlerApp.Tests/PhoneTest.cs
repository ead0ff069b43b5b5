using System;
using System.IO;
using System.Linq;
using PoultryButlerApp.Droid;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.Models.Opener;
using PoultryButlerApp.Services.Opener;
using PoultryButlerApp.Views;
using StandIn;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PoultryButlerApp.Tests
{
	/// <summary>
	/// A fresh phone for each test, with the app installed and no app data.
	/// </summary>
	public abstract class PhoneTest
	{
		protected readonly Phone Phone = new Phone();

		protected PhoneTest()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
			Phone.Install(typeof(MainActivity).Assembly);
		}

		protected static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines);

		/// <summary>
		/// Starts the app through MainActivity, then goes behind the expiry check: the openers'
		/// screens as the start makes them.
		/// </summary>
		protected void StartBehindTheCheck()
		{
			Phone.Launch();
			BehindTheCheck();
		}

		protected static void BehindTheCheck() => Application.Current.MainPage = new MasterDetailView();

		protected T Find<T>(Func<T, bool> match) where T : Element =>
			Phone.Elements(Phone.ShownPage).OfType<T>().First(match);

		protected void Click(string text) => Find<Button>(b => b.Text == text).SendClicked();

		protected void ToolbarItem(string text) =>
			((IMenuItemController)Phone.ShownPage.ToolbarItems.Single(t => t.Text == text)).Activate();

		/// <summary>
		/// Adds an opener as a user does on the add page.
		/// </summary>
		protected void AddOpener(string name, string countryCode, string number)
		{
			ToolbarItem("Hinzufügen");
			var entries = Phone.Elements(Phone.ShownPage).OfType<Entry>().ToList();
			entries[0].Text = name;
			entries[1].Text = countryCode;
			entries[2].Text = number;
			Click("Erstellen");
		}

		protected void TapCard(int index)
		{
			var list = Find<ListView>(l => true);
			list.NotifyRowTapped(index, list.TemplatedItems[index]);
		}

		/// <summary>
		/// The openers in the store, as the app reads them.
		/// </summary>
		protected static ObservableRangeCollection<Opener> Stored()
		{
			var service = new OpenerService();
			service.LoadCurrentOpeners().Wait();
			return service.CurrentActiveOpeners;
		}

		protected static void Store(params Opener[] openers)
		{
			var service = new OpenerService();
			service.LoadCurrentOpeners().Wait();
			foreach (var opener in openers)
			{
				service.CurrentActiveOpeners.Add(opener);
			}
			service.SaveCurrentOpeners().Wait();
		}
	}
}
