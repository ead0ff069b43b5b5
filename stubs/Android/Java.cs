// Stand-in for the Java types of Xamarin.Android that the Android head calls.
namespace Java.Lang
{
	public class Object
	{
	}
}

namespace Java.Util
{
	public class Locale : Java.Lang.Object
	{
		private readonly string _Language;
		private readonly string _Country;

		public Locale(string language, string country)
		{
			_Language = language;
			_Country = country;
		}

		/// <summary>
		/// The device's language setting; a fresh Phone sets it.
		/// </summary>
		public static Locale Default { get; set; }

		public string ToLanguageTag() => $"{_Language}-{_Country}";
	}
}
