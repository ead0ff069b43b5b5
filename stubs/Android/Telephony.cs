// Stand-in for the Android telephony types that the Android head calls: the Phone sends and
// receives the texts.
using System.Security;
using Android.App;
using Android.Content;
using StandIn;

namespace Android.Telephony
{
	public sealed class SmsManager
	{
		public static SmsManager Default { get; } = new SmsManager();

		public void SendTextMessage(string destinationAddress, string scAddress, string text, PendingIntent sentIntent, PendingIntent deliveryIntent)
		{
			if (!Phone.Current.Granted.Contains(Manifest.Permission.SendSms))
			{
				throw new SecurityException("Sending SMS message: the app does not have android.permission.SEND_SMS.");
			}
			// sentIntent and deliveryIntent are never fired here, where Android sends them once
			// the text is sent and delivered.
			Phone.Current.Send(destinationAddress, text);
		}
	}

	public sealed class SmsMessage
	{
		internal SmsMessage(string originatingAddress, string messageBody)
		{
			DisplayOriginatingAddress = originatingAddress;
			DisplayMessageBody = messageBody;
		}

		public string DisplayOriginatingAddress { get; }

		public string DisplayMessageBody { get; }
	}
}

namespace Android.Provider
{
	public static class Telephony
	{
		public static class Sms
		{
			public static class Intents
			{
				public const string SmsReceivedAction = "android.provider.Telephony.SMS_RECEIVED";

				public static Android.Telephony.SmsMessage[] GetMessagesFromIntent(Intent intent)
				{
					return (Android.Telephony.SmsMessage[])intent.Extras.Get("pdus");
				}
			}
		}
	}
}
