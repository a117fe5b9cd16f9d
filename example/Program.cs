/*
 * Builds a small window around a CertificateCheckControl and loads its certificate from the file
 * path given as the first command-line argument; with no argument, args[0] throws
 * IndexOutOfRangeException before any window appears. The button's handler prints the result of
 * Verify, then of VerifyChain, then each ChainStatus entry, which is read after VerifyChain so
 * that it reports that call.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Styx.Controls.CertificateCheck.Example
{
    /// <summary>
    /// Пример программы, размещающей элемент управления на форме
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            CertificateCheckControl control = new CertificateCheckControl();
            control.Certificate = new X509Certificate2(args[0]);

            Button button = new Button();
            button.Text = "Проверить";
            button.AutoSize = true;
            button.Click += delegate
            {
                Console.WriteLine(control.Verify(control.Certificate));
                Console.WriteLine(control.VerifyChain(control.Certificate));
                foreach (string status in control.ChainStatus)
                    Console.WriteLine(status);
            };

            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.FlowDirection = FlowDirection.TopDown;
            panel.AutoSize = true;
            panel.Controls.Add(control);
            panel.Controls.Add(button);

            Form form = new Form();
            form.Text = "Проверка сертификата";
            form.AutoSize = true;
            // GrowAndShrink lets the form fit itself to the auto-sized panel, both growing and
            // shrinking.
            form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            form.Controls.Add(panel);
            Application.Run(form);
        }
    }
}
