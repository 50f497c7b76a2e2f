/*
 * Shows the message of any exception left unhandled on the UI thread and marks it handled, so the
 * application keeps running.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace DisplayTest
{
    public partial class App : Application
    {
        void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
            e.Handled = true;
        }
    }
}
