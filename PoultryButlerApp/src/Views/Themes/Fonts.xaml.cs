/*
 * Resource dictionary whose entries are filled from its compiled XAML when it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoultryButlerApp.Views.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Fonts : ResourceDictionary
    {
        public Fonts()
        {
            InitializeComponent();
        }
    }
}
