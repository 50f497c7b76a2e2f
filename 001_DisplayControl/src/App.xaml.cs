using System.Windows;

namespace DisplayControl
{
    public partial class App : System.Windows.Application
    {
    }
}
