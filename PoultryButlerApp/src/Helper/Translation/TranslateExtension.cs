using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoultryButlerApp.Helper.Translation
{
	/// <summary>
	/// {i18n:Translate Key} gives the AppResources text of that key for the current culture.
	/// </summary>
	[ContentProperty("Text")]
	public class TranslateExtension : IMarkupExtension
	{
		public string Text { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return AppResources.ResourceManager.GetString(Text, AppResources.Culture);
		}
	}
}
