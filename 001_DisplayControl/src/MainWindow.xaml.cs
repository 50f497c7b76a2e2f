/*
 * Drives a character display attached to a serial port from a WPF window. On load it lists the
 * available ports, preselects the last saved one if present, and sets the port to 19200 baud with
 * one stop bit. Opening the port stores a newly chosen port name in user settings and enables the
 * data group box. Writing sends one 8-byte frame per character, carrying its ASCII code, a
 * position and a colour. Clearing sends space frames, and both write and clear share and reset the
 * same position counter.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace DisplayControl
{
    /// <summary>
    /// Interakční logika pro MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        SerialPort displayPort = new SerialPort();

        /// <summary>
        /// Position of the next character. It persists between clicks, so a second write continues
        /// after the first until ClearDisplay sets it back to zero.
        /// </summary>
        byte charPos = 0x00;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void btnOpenClosePort_Click(object sender, RoutedEventArgs e)
        {
            if (displayPort.IsOpen)
            {
                displayPort.Close();
                btnOpenClosePort.Content = "Otevřít port";
                gbDisplayData.IsEnabled = false;
            }
            else
                try
                {
                    // With no port selected, SelectedItem is null, and the resulting exception is
                    // caught below and shown in a message box.
                    if (!cbComPorts.SelectedItem.Equals(Properties.Settings.Default.LastCOMport))
                    {
                        Properties.Settings.Default.LastCOMport = cbComPorts.SelectedItem.ToString();
                        Properties.Settings.Default.Save();
                    }

                    displayPort.PortName = cbComPorts.SelectedItem.ToString();

                    displayPort.Open();
                    btnOpenClosePort.Content = "Zavřít port";
                    gbDisplayData.IsEnabled = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
        }

        private void displayPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string[] comPorts = SerialPort.GetPortNames();

            foreach (var port in comPorts)
            {
                cbComPorts.Items.Add(port);
            }
            if (comPorts.Contains(Properties.Settings.Default.LastCOMport))
                cbComPorts.SelectedItem = Properties.Settings.Default.LastCOMport;

            if (comPorts.Length < 1)
                btnOpenClosePort.IsEnabled = false;

            displayPort.BaudRate = 19200;
            displayPort.StopBits = StopBits.One;
            displayPort.DataReceived += displayPort_DataReceived;
        }

        private void btnWriteData_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < tbText.Text.Length; i++)
            {
                byte[] byteToSend = new byte[] { 0x01, 0xA0, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x0D };
                // Only the first ASCII byte is used, and Encoding.ASCII turns a non-ASCII
                // character into '?'.
                byteToSend[3] = Encoding.ASCII.GetBytes(tbText.Text[i].ToString())[0];
                byteToSend[4] = charPos;
                // The colour code is the list index plus one: the first item sends 1, and no
                // selection (index -1) sends 0.
                byteToSend[5] = Convert.ToByte(cbTextColor.SelectedIndex + 0x01);

                displayPort.Write(byteToSend, 0, byteToSend.Length);

                // Positions advance in steps of five, so the third character goes to position 10.
                charPos += 0x05;

                System.Threading.Thread.Sleep(20);
            }
        }

        private void btnDeleteDisplay_Click(object sender, RoutedEventArgs e)
        {
            tbText.Text = String.Empty;
            ClearDisplay();
        }

        void ClearDisplay()
        {
            charPos = 0x00;
            // Twelve space frames cover positions 0 through 55.
            for (int i = 0; i < 12; i++)
            {
                byte[] byteToSend = new byte[] { 0x01, 0xA0, 0x0A, 0x20, 0x00, 0x05, 0x0D, 0x0D };
                byteToSend[4] = charPos;

                displayPort.Write(byteToSend, 0, byteToSend.Length);

                charPos += 0x05;

                System.Threading.Thread.Sleep(25);
            }

            charPos = 0x00;
        }
    }
}
