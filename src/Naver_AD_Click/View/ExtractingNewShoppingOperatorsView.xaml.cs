/*
 * Code-behind of the new shopping operator extraction view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Naver_AD_Click.View
{
    public partial class ExtractingNewShoppingOperatorsView : UserControl
    {
        public ExtractingNewShoppingOperatorsView()
        {
            InitializeComponent();
        }
    }
}
