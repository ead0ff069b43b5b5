/*
 * Drives the app's Android head through the test phone: buttons on an opener's detail page sending
 * SMS commands, incoming SMS replies updating the stored opener state and raising a notification,
 * a reboot registering the SMS receiver again, and the custom button renderer's pressed look. Most
 * tests first call OpenDetail, so a single opener is stored and its detail page is showing before
 * the SMS steps run.
 */
using System.Linq;
using Android;
using Android.Graphics.Drawables;
using Android.Views;
using PoultryButlerApp.Droid.CustomRenderer;
using PoultryButlerApp.Droid.Services.SMS;
using PoultryButlerApp.ViewModels;
using PoultryButlerApp.Views.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace PoultryButlerApp.Tests
{
	public class AndroidHeadTests : PhoneTest
	{
		/// <summary>
		/// Leaves the detail page of one opener named "Stall" showing; the app joins country code
		/// "49" and the number into the "+49…" phone that later asserts expect.
		/// </summary>
		void OpenDetail()
		{
			StartBehindTheCheck();
			AddOpener("Stall", "49", "1701234567");
			TapCard(0);
		}

		[Fact]
		public void OpenAndCloseAskForPermissionSendTheirSmsAndStoreTheOpeners()
		{
			OpenDetail();
			// With no permissions granted, the sends below can only happen if the click path asks
			// for the send permission first.
			Phone.Granted.Clear();
			((OpenerDetailViewModel)Phone.ShownPage.BindingContext).DetailOpener.Name = "Stall am Teich";

			Click("Öffnen");
			Click("Schließen");

			// Both commands go to the joined phone number, in click order: "Kl_auf" for Öffnen,
			// then "Kl_zu" for Schließen.
			Assert.Equal(new[] { ("+491701234567", "Kl_auf"), ("+491701234567", "Kl_zu") }, Phone.SentSms);
			// The rename made on the bound opener reaches the store through the send path; the
			// next test shows it is not stored when nothing is sent.
			Assert.Equal("Stall am Teich", Stored().Single().Name);
		}

		[Fact]
		public void WithoutSendPermissionNothingIsSentOrStored()
		{
			// After granting only the receive permission up front, this test expects the send
			// permission to be missing when Öffnen is clicked.
			Phone.Grant(Manifest.Permission.ReceiveSms);
			OpenDetail();
			((OpenerDetailViewModel)Phone.ShownPage.BindingContext).DetailOpener.Name = "Stall am Teich";

			Click("Öffnen");

			Assert.Empty(Phone.SentSms);
			// The store still holds the name given when the opener was added, so the rename was
			// dropped along with the send.
			Assert.Equal("Stall", Stored().Single().Name);
		}

		[Fact]
		public void StatusReplySetsTheStateStoresRefreshesAndNotifies()
		{
			OpenDetail();

			// Each letter-digit group of the reply gives one code, in the order Open, Automatic,
			// M, Lightning, so "O1 A1 M0 L1" becomes "1,1,0,1".
			Phone.ReceiveSms("+491701234567", "O1 A1 M0 L1");

			Assert.Equal("1,1,0,1", Stored().Single().OpenerState.StateString);
			// The detail page already on screen shows the new state without navigating: Open 1
			// reads "offen", Lightning 1 reads "hell".
			Assert.Equal(Lines("== Stall ==", "[Aktualisieren]", "Name", "Stall", "Nummer", "+491701234567", "Öffner", "offen",
				"Automatik", "Automatik eingeschaltet", "Es ist", "hell", "[Öffnen]", "[Schließen]"), Phone.Screen());
			// The notification title is a fixed prefix plus the opener's name, and its text is
			// built from the Open state.
			Assert.Equal(("Kallendar: Stall", "Öffner offen"), Phone.Notifications.Single());
			// Going back checks that the list card was refreshed from the same reply.
			Phone.ShownPage.Navigation.PopAsync();
			Assert.Contains("offen", Phone.Screen());
		}

		[Fact]
		public void ReplyWithoutFourNumbersLeavesTheStateAndStillNotifies()
		{
			OpenDetail();

			// With only three groups the state keeps a new opener's "2,0,0,0", yet a notification
			// is still raised, built from Open "2" ("zugeschlossen").
			Phone.ReceiveSms("+491701234567", "O1 A1 M0");

			Assert.Equal("2,0,0,0", Stored().Single().OpenerState.StateString);
			Assert.Equal(("Kallendar: Stall", "Öffner zugeschlossen"), Phone.Notifications.Single());
		}

		[Fact]
		public void SmsFromASenderThatIsNoOpenerIsIgnored()
		{
			OpenDetail();

			// The sender matches no stored phone, so the state stays as it is and no notification
			// is raised.
			Phone.ReceiveSms("+491700000000", "O1 A1 M0 L1");

			Assert.Equal("2,0,0,0", Stored().Single().OpenerState.StateString);
			Assert.Empty(Phone.Notifications);
		}

		[Fact]
		public void BootRegistersTheSmsReceiverAgain()
		{
			StartBehindTheCheck();
			AddOpener("Stall", "49", "1701234567");

			Phone.Boot();

			// After the reboot exactly one receiver is registered, and it is tied to the
			// application context rather than the activity.
			var registration = Assert.Single(Phone.Registrations);
			Assert.IsType<SMSBroadcastReceiver>(registration.Receiver);
			Assert.Same(Phone.AppContext, registration.Context);
			Phone.ReceiveSms("+491701234567", "O1 A1 M0 L1");
			Assert.Equal("1,1,0,1", Stored().Single().OpenerState.StateString);
		}

		[Fact]
		public void CustomButtonIsPaintedWhilePressedAndClicksOnRelease()
		{
			// Launch is needed so that Phone.Activity exists as the renderer's context.
			Phone.Launch();
			var clicks = 0;
			var button = new CustomButton { Command = new Command(() => clicks++) };
			var renderer = (CustomButtonRenderer)Platform.CreateRendererWithContext(button, Phone.Activity);
			// Reads the native control's background as a packed ARGB integer.
			int Colour() => ((ColorDrawable)renderer.Control.Background).Color.ToArgb();

			Assert.Equal(unchecked((int)0xFF2196F3), Colour());
			// Pressing only changes the colour; the command runs on release, and the idle colour
			// comes back at the same moment.
			renderer.Control.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down));
			Assert.Equal(unchecked((int)0xFF1976D2), Colour());
			Assert.Equal(0, clicks);
			renderer.Control.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up));
			Assert.Equal(unchecked((int)0xFF2196F3), Colour());
			Assert.Equal(1, clicks);
		}
	}
}
