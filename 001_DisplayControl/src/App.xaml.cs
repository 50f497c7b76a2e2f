using System.Windows;

namespace DisplayControl
{
    public partial class App : Application
    {
    }
}
