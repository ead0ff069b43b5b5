/*
 * Android side of ILocalize, registered with DependencyService by the assembly attribute: it reads
 * the device locale as a CultureInfo and sets a culture on the calling thread.
 */
using System.Globalization;
using System.Threading;
using PoultryButlerApp.Droid.Helper.Translation;
using PoultryButlerApp.Helper.Translation;
using Xamarin.Forms;

[assembly: Dependency(typeof(Localize))]
namespace PoultryButlerApp.Droid.Helper.Translation
{
    /// <summary>
    /// Android implementation of ILocalize: the device's language setting as a CultureInfo.
    /// </summary>
    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            return new CultureInfo(Java.Util.Locale.Default.ToLanguageTag());
        }

        public void SetLocale(CultureInfo ci)
        {
            // Only the calling thread changes; other threads keep their own culture.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
    }
}
