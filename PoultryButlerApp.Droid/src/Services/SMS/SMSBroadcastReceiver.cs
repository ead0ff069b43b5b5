/*
 * Handles incoming SMS. When a sender matches a stored opener, four numbers from the text become
 * that opener's state, the opener list is saved back to the Akavache UserAccount cache under
 * "ExistingOpeners", pages are told to refresh and a local notification shows. BootReceiver
 * re-registers the receiver at runtime after a reboot.
 */
using System;
using Android.App;
using Android.Content;
using Android.Telephony;
using Android.Util;
using Xamarin.Forms;
using AndroidX.Core.App;
using Android.OS;
using System.Linq;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.Models.Opener;
using System.Collections.Generic;
using Microsoft.AppCenter.Crashes;
using System.Text;
using Plugin.CurrentActivity;
using Plugin.LocalNotifications;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Akavache;

namespace PoultryButlerApp.Droid.Services.SMS
{
	/// <summary>
	/// Only senders holding BROADCAST_SMS can deliver here. High priority puts it early in the
	/// ordered SMS broadcast, so the abort below can hide opener messages from later receivers.
	/// </summary>
	[BroadcastReceiver(Enabled = true, Exported = true, Permission = "android.permission.BROADCAST_SMS")]
	[IntentFilter(new[] { "android.provider.Telephony.SMS_RECEIVED" }, Priority = (int)IntentFilterPriority.HighPriority)]
	public class SMSBroadcastReceiver : BroadcastReceiver
	{
		public static readonly string INTENT_ACTION = "android.provider.Telephony.SMS_RECEIVED";

		public SMSBroadcastReceiver()
		{
		}

		public override async void OnReceive(Context context, Intent intent)
		{
			try
			{
				Log.WriteLine(LogPriority.Debug, "SMSBackgroundService", "SMS received");

				Bundle bundle = intent.Extras;
				if (bundle == null)
					return;

				if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
				{
					Android.Telephony.SmsMessage[] msgs = Android.Provider.Telephony.Sms.Intents.GetMessagesFromIntent(intent);
					System.Text.StringBuilder body = new System.Text.StringBuilder();
					ObservableRangeCollection<Opener> existingOpeners = null;
					try
					{
						// An empty list ends the receive; a failed read, such as a missing key, is
						// reported and also ends it.
						existingOpeners = await BlobCache.UserAccount.GetObject<ObservableRangeCollection<Models.Opener.Opener>>("ExistingOpeners");
						if (existingOpeners.Count == 0)
							return;
					}
					catch (System.Exception x)
					{
						existingOpeners = new ObservableRangeCollection<Opener>();
						Crashes.TrackError(x);
						return;
					}

					foreach (Android.Telephony.SmsMessage msg in msgs)
					{
						System.Console.WriteLine("SMSService: SMS received! \n Sender: " + msg.DisplayOriginatingAddress + " \n Body: " + msg.DisplayMessageBody);
						System.Console.Write("SMSService: Getting Opener");
						// Matching is exact string equality on the number as displayed.
						Opener opener = existingOpeners.FirstOrDefault(t => t.Phone.Equals(msg.DisplayOriginatingAddress));
						if (opener != null)
						{
							if (IsOrderedBroadcast)
							{
								InvokeAbortBroadcast();
							}
							System.Console.Write("SMSService: Opener found, getting code array");
							// Splitting on runs of non-digits leaves the digit groups, plus an
							// empty entry where the body starts or ends with a non-digit; e.g. "O1
							// A0 M1 L0" gives "", "1", "0", "1", "0".
							string[] array = Regex.Split(msg.DisplayMessageBody, @"\D+");
							List<string> strlist = new List<string>(array);
							foreach (string value in array)
							{
								if (!string.IsNullOrEmpty(value))
								{
									int i = int.Parse(value);
									System.Console.WriteLine("Number: {0}", i);
								}
								else
								{
									// Removes one empty entry per pass, so in the example above
									// strlist becomes "1", "0", "1", "0".
									strlist.Remove(value);
								}
							}
							// Exactly four numbers update the state in the order Open, Automatic,
							// M, Lightning; other counts change nothing but still show the
							// notification.
							if (strlist?.Count == 4)
							{
								opener.OpenerState.Open = strlist[0];
								opener.OpenerState.Automatic = strlist[1];
								opener.OpenerState.M = strlist[2];
								opener.OpenerState.Lightning = strlist[3];
								// The opener is an element of existingOpeners, so saving the
								// collection persists its new state.
								await BlobCache.UserAccount.InsertObject("ExistingOpeners", existingOpeners);
								MessagingCenter.Send<string>("refreshopener", "REFRESH_OPENERS");
								MessagingCenter.Send<string>("refreshdetailopener", "REFRESH_DETAILOPENERS");

							}

							body.Append(msg.DisplayMessageBody);
							string name = existingOpeners.FirstOrDefault(t => t.Phone.Equals(msg.DisplayOriginatingAddress))?.Name;

							CrossLocalNotifications.Current.Show(AppResources.PoultryButler + ": " + name, AppResources.State + " " + opener.OpenerState.OpenText);
						}
						else
						{
							// An unknown sender ends the whole receive, so later messages in the
							// same intent are skipped.
							return;
						}
					}
				}
			}
			catch (System.Exception e)
			{
				Crashes.TrackError(e);
				System.Console.WriteLine(e.Message);
			}
		}
	}

	[BroadcastReceiver(Enabled = true, Exported = true)]
	[IntentFilter(new[] { Android.Content.Intent.ActionBootCompleted })]
	public class BootReceiver : BroadcastReceiver
	{
		static readonly string TAG = typeof(BootReceiver).FullName;

		public override void OnReceive(Context context, Intent intent)
		{
			Log.WriteLine(LogPriority.Debug, "SMSBackgroundService", "registering after reboot");

			// A declared receiver's own context may not register receivers, so the application's
			// context takes it.
			context.ApplicationContext.RegisterReceiver(new SMSBroadcastReceiver(), new IntentFilter("android.provider.Telephony.SMS_RECEIVED"), Android.Manifest.Permission.BroadcastSms, null);
		}
	}
}
