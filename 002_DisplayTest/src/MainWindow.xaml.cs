/*
 * Drives a display over a serial port: one button opens or closes the port named in a text box,
 * and another clears the display and then writes a fixed test string. Each character goes out as
 * its own eight-byte frame, and the shared field charPos steps by 5 per frame to set that frame's
 * position byte. Writing while the port is closed throws, and the application-level handler shows
 * the message.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Threading;
using System.IO.Ports;
using System.Text;

namespace DisplayTest
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private SerialPort serial = new SerialPort();
        byte charPos = 0;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Port settings are set once here, and only PortName changes each time the port is
            // opened.
            serial.BaudRate = 19200;
            serial.StopBits = StopBits.One;

            serial.DataReceived += new SerialDataReceivedEventHandler(Serial_DataReceived);
        }
        
        private void Serial_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
        }

        private void btnOpenClosePort_Click(object sender, RoutedEventArgs e)
        {
            if (serial.IsOpen)
            {
                serial.Close();
                btnOpenClosePort.Content = "OPEN";
            }
            else
            {
                try
                {
                    btnOpenClosePort.Content = "CLOSE";
                    serial.PortName = tbComPort.Text;
                    serial.Open();
                }
                catch (System.Exception ex)
                {
                    // The label was switched to CLOSE before opening, so it is reset only when the
                    // port did not open.
                    if (serial.IsOpen == false)
                    {
                        btnOpenClosePort.Content = "OPEN";
                    }

                    MessageBox.Show("Chyba: " + ex.Message);
                }
            }
        }

        private void ClearDisplay()
        {
            charPos = 0;

            // Twelve frames with positions 0, 5, ..., 55 cover the same slots that the
            // twelve-character test string fills.
            for (int i = 0; i < 12; i++)
            {
                byte[] buffer = { 0X01, 0XA0, 0X0A, 0X20, charPos, 0X05, 0X0D, 0X0D };
                buffer[4] = charPos;

                serial.Write(buffer, 0, buffer.Length);

                charPos = (byte)(charPos + 5);

                // Blocks the UI thread for 10 ms between frames.
                Thread.Sleep(10);
            }

            charPos = 0;
        }

        private void btnWriteTestData_Click(object sender, RoutedEventArgs e)
        {
            ClearDisplay();
            charPos = 0;

            string testData = "Test-ABcd123";

            for (int i = 0; i < testData.Length; i++)
            {
                // For i = 2, this frame carries 's', position 10 and index 3.
                byte[] buffer = { 0X01, 0XA0, 0X0A, 0X00, 0X00, 0X00, 0X0D, 0X0D };
                buffer[3] = Encoding.ASCII.GetBytes(testData)[i];
                buffer[4] = charPos;
                buffer[5] = Convert.ToByte(i + 1);

                serial.Write(buffer, 0, buffer.Length);

                charPos = (byte)(charPos + 5);

                Thread.Sleep(10);
            }
        }
    }
}
