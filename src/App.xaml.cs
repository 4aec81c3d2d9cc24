using System.Windows;

namespace SelvaNo
{
    /// <summary>
    /// Lógica interna para App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
