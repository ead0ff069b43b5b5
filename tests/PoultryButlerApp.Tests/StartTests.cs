/*
 * Checks the app start: the expiry check fails, the update page shows, the UI culture follows the
 * Java default locale, and the send-SMS permission and both receivers are set up on the activity.
 */
using System;
using System.Globalization;
using Android;
using PoultryButlerApp.Droid.Services.SMS;
using PoultryButlerApp.Services.AppValidation;
using PoultryButlerApp.Views;
using Xunit;

namespace PoultryButlerApp.Tests
{
	public class StartTests : PhoneTest
	{
		[Fact]
		public void AppValidationFailsAfterItsCutoff()
		{
			// Makes sure the clock is past the cutoff named in the test, so the false result below
			// is the expired case.
			Assert.True(DateTime.Now > new DateTime(2022, 9, 11));
			Assert.False(new AppValidation().Validate());
		}

		[Fact]
		public void StartShowsTheUpdatePageAndBehindTheCheckTheOpenersList()
		{
			// Java's locale is set to fr-FR and .NET's UI culture to invariant, so the later
			// asserts show that start copies the Java locale into both cultures.
			Java.Util.Locale.Default = new Java.Util.Locale("fr", "FR");
			CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;

			Phone.Launch();

			Assert.Equal(Lines("== NEU! aktualisieren ==", "this app is no longer valid!"), Phone.Screen());
			Assert.Equal("fr-FR", CultureInfo.CurrentUICulture.Name);
			Assert.Equal("fr-FR", AppResources.Culture.Name);
			Assert.Contains(Manifest.Permission.SendSms, Phone.Granted);
			Assert.Contains(Phone.Registrations, r => r.Context == Phone.Activity && r.Receiver is SMSBroadcastReceiver);
			Assert.Contains(Phone.Registrations, r => r.Context == Phone.Activity && r.Receiver is BootReceiver);

			// Replacing the main page skips the check; with nothing stored, the list page shows
			// only its add button.
			BehindTheCheck();

			Assert.IsType<MyOpenersView>(Phone.ShownPage);
			Assert.Equal("== Meine Öffner ==" + Environment.NewLine + "[Hinzufügen]", Phone.Screen());
		}
	}
}
