/*
 * Creates the tray form, then runs a message loop without a main form.
 */
using System;
using System.Windows.Forms;

namespace Kodi.Stealth.Launcher
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            new Form1();
            Application.Run();
        }
    }
}
