using System.Globalization;

namespace PoultryButlerApp.Helper.Translation
{
	/// <summary>
	/// The platform's language setting, implemented by each platform project.
	/// </summary>
	public interface ILocalize
	{
		CultureInfo GetCurrentCultureInfo();

		void SetLocale(CultureInfo ci);
	}
}
