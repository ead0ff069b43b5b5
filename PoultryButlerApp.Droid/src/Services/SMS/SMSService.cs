/*
 * Implements the shared ISMSService on Android, registered through the forms DependencyService.
 * InitService creates the SMS receiver and, on Android 6 or later with RECEIVE_SMS granted,
 * registers it and a BootReceiver on the current activity; UnregisterService later removes the SMS
 * receiver from the current activity. SendSMS sends plain text through the default SmsManager, and
 * on Android 6 or later both it and InitService consult GetSMSPermissionAsync first.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Telephony;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Application = Android.App.Application;
using Microsoft.AppCenter.Crashes;
using PoultryButlerApp.Droid.Services.SMS;
using PoultryButlerApp.Services.SMS;
using Xamarin.Forms;
using Plugin.CurrentActivity;


[assembly: Dependency(typeof(SMSService))]
namespace PoultryButlerApp.Droid.Services.SMS
{
    public class SMSService : ISMSService
    {

        /// <summary>
        /// Requested together in one dialog, though only RECEIVE_SMS is checked to decide the
        /// result.
        /// </summary>
        readonly string[] PermissionsSMS =
        {
            Manifest.Permission.SendSms,
            Manifest.Permission.ReadSms,
            "android.permission.WRITE_SMS",
            Manifest.Permission.ReceiveSms,
            Manifest.Permission.BroadcastSms,
        };

        const int RequestSMSId = 0;

        private SMSBroadcastReceiver sMSBroadcastReceiver;

        public async Task InitService()
        {
            try
            {
                sMSBroadcastReceiver = new SMSBroadcastReceiver();
                // Below Android 6 nothing is registered here, so incoming SMS then reach only the
                // manifest-declared receiver.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    bool res = await GetSMSPermissionAsync();
                    if (res)
                    {
                        // UnregisterService removes this through the activity that is current at
                        // that time; if that call throws, it reports the error and returns false.
                        CrossCurrentActivity.Current.Activity.RegisterReceiver(sMSBroadcastReceiver, new IntentFilter("android.provider.Telephony.SMS_RECEIVED"), Manifest.Permission.BroadcastSms, null);
                        CrossCurrentActivity.Current.Activity.RegisterReceiver(new BootReceiver(), new IntentFilter("android.intent.action.BOOT_COMPLETED"));
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message);
                Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// True means no exception was thrown, not that a message went out: with RECEIVE_SMS
        /// missing on Android 6 or later nothing is sent and true still returns.
        /// </summary>
        public async Task<bool> SendSMS(string number, string Content)
        {
            try
            {
                //check versions to create proper instance
                if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                {
                    // Null sent and delivery intents mean no status comes back about the message.
                    Android.Telephony.SmsManager.Default.SendTextMessage(number, null, Content, null, null);
                }
                else
                {
                    bool res = await GetSMSPermissionAsync();
                    if (res)
                    {
                        Android.Telephony.SmsManager.Default.SendTextMessage(number, null, Content, null, null);
                    }
                }
                await Task.Delay(0);
                return true;
            }
            catch (System.Exception e)
            {
                Crashes.TrackError(e);
                return false;
            }
        }

        /// <summary>
        /// Only the SMS receiver is removed; the BootReceiver registered beside it stays.
        /// </summary>
        public async Task<bool> UnregisterService()
        {
            await Task.Delay(0);
            try
            {
                CrossCurrentActivity.Current.Activity.UnregisterReceiver(sMSBroadcastReceiver);
                return true;
            }
            catch (System.Exception e)
            {
                Crashes.TrackError(e);
                System.Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// When RECEIVE_SMS is missing it starts the permission dialog, does not wait for the
        /// answer and reports whether the permission is granted by then.
        /// </summary>
        private async Task<bool> GetSMSPermissionAsync()
        {
            await Task.Delay(0);
            if (CrossCurrentActivity.Current.AppContext.CheckSelfPermission(Manifest.Permission.ReceiveSms) == Android.Content.PM.Permission.Granted)
                return true;
            else
                CrossCurrentActivity.Current.Activity.RequestPermissions(PermissionsSMS, RequestSMSId);

            return CrossCurrentActivity.Current.AppContext.CheckSelfPermission(Manifest.Permission.ReceiveSms) == Android.Content.PM.Permission.Granted;
        }
    }
}
