/*
 * Runs as a tray icon that starts Kodi with its window hidden, then lets the tray menu show, hide,
 * start or kill it and add or remove a per-user logon entry. The constructor sets up the icon and
 * calls OpenKodi, which finds Kodi.exe through the registry or two fixed folders and passes it to
 * LaunchKodiProcess. That method starts the process and polls HideKodi until the window is hidden.
 * Each time the menu opens, KodiIsRunning and the Run-key check decide which items are enabled and
 * checked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace Kodi.Stealth.Launcher
{
    public partial class Form1 : Form
    {
        static string WorkingDirectory = Application.StartupPath;

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int cmdShow);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern bool EnableWindow(IntPtr hwnd, bool enabled);

        const int SW_SHOWMAXIMIZED = 3;

        /// <summary>
        /// Win32 ShowWindow commands: 0 hides the window, and 5 activates it and shows it at its
        /// current size and position.
        /// </summary>
        const int SW_HIDE = 0;
        const int SW_SHOW = 5;

        /// <summary>
        /// Holds the process most recently started by LaunchKodiProcess; each launch replaces it.
        /// </summary>
        Process proc;
        /// <summary>
        /// Opened once, with write access, because the Enable and Disable handlers set and delete a
        /// value here; Windows starts the programs listed under this per-user Run key at logon.
        /// </summary>
        Microsoft.Win32.RegistryKey runWithWindowsKey = 
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
        

        /// <summary>
        /// Last resolved Kodi.exe path; it stays null until OpenKodi has run.
        /// </summary>
        string kodiPath = null;

        public Form1()
        {
            // Disposing the NotifyIcon on exit stops the icon from lingering in the notification
            // area.
            Application.ApplicationExit += new EventHandler(this.Application_ApplicationExit);            
            InitializeComponent();
            // Show Tray Ico
            this.TrayIcon.Visible = true;
            this.TrayIcon.DoubleClick += new EventHandler(TrayIcon_DoubleClick);
            // The launch runs inside the constructor and blocks it, for up to about 31 seconds,
            // until the window is hidden or Kodi exits.
            this.OpenKodi();            

            // Check If Kodi is running
            if (Process.GetProcessesByName("Kodi").Count() != 0)
            {
                // The balloon appears whenever any process named Kodi exists, whether this
                // launcher started it or it was already running.
                TrayIcon.BalloonTipIcon = ToolTipIcon.Info;
                TrayIcon.BalloonTipText = "Kodi Media Center has \n successfuly started";
                TrayIcon.BalloonTipTitle = "Kodi Is Running!";
                TrayIcon.Text = "Kodi Is Running!";
                // Display tip
                TrayIcon.ShowBalloonTip(10000);
            }
        }

        private void TrayIcon_DoubleClick(object sender, EventArgs e)
        {            
            this.ShowKodi();            
        }

        void Application_ApplicationExit(object sender, EventArgs e)
        {
            this.TrayIcon.Dispose();
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        private bool HideKodi()
        {
            try
            {
                // FindWindow return 0 when not found the window
                IntPtr hWnd = FindWindow(null, "Kodi");
                // Returning false without touching the menu lets the polling loop in
                // LaunchKodiProcess try again.
                if (hWnd == IntPtr.Zero) return false;
                ShowWindow(hWnd, SW_HIDE);

                // Update context menu
                showKodiToolStripMenuItem.Enabled = true;
                hideKodiToolStripMenuItem.Enabled = false;

                return true;
            }
            catch
            {
                return false;
            }


        }
        /// <summary>
        /// Reverses HideKodi: it shows and foregrounds the window found by the title "Kodi", then
        /// enables Hide and disables Show, and returns false only if an exception is thrown.
        /// </summary>
        private bool ShowKodi()
        {
            try
            {
                // FindWindow return 0 when not found the window
                IntPtr hWnd = FindWindow(null, "Kodi");
                ShowWindow(hWnd, SW_SHOW);
                SetForegroundWindow(hWnd);

                // Update context menu
                showKodiToolStripMenuItem.Enabled = false;
                hideKodiToolStripMenuItem.Enabled = true;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The default value of HKCU\Software\Kodi is read as the install folder, so "D:\Apps\Kodi"
        /// becomes "D:\Apps\Kodi\Kodi.exe".
        /// </summary>
        private void OpenKodi()
        {
            //Open Registry Key
            Microsoft.Win32.RegistryKey installKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Kodi");
            //Check If key was opened
            if (installKey != null)
            {

                //Find kodi.exe            
                kodiPath = installKey.GetValue("") as string + @"\Kodi.exe";

                //Launch Kodi process
                if (LaunchKodiProcess(kodiPath))
                {

                    // If the key exists but the launch is refused, neither fixed folder is tried.
                    return;
                }
            }

            else
            {
                // This local shadows the field; the field is set only after the x64 launch
                // succeeds, while the x86 path is stored before it is tried.
                string kodiPath = @"C:\Program Files\Kodi\Kodi.exe";
                //Open Kodi x64
                if (LaunchKodiProcess(kodiPath))
                {
                    this.kodiPath = kodiPath;
                }
                else
                {   //Open Kodi x86
                    kodiPath = @"C:\Program Files (x86)\Kodi\Kodi.exe";
                    this.kodiPath = kodiPath;
                    //Launch Kodi process
                    LaunchKodiProcess(kodiPath);
                }
            }
        }



        /// <summary>
        /// Starts Kodi only when the path is non-null, the file exists and no process named Kodi is
        /// running, and returns true after the start-and-hide sequence. In the loop, each pass
        /// calls HideKodi and, if that fails, waits 100 ms for Kodi to exit: at most 300 passes,
        /// about 30 s, and it stops early if Kodi exits.
        /// </summary>
        private bool LaunchKodiProcess(string path)
        {
            Process[] pname = Process.GetProcessesByName("Kodi");

            if (path != null && File.Exists(path) && pname.Length < 1)
            {
                proc = new Process();
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.StartInfo.FileName = path;
                proc.Start();

                // Waits at most one second for the new process to reach an idle message loop.
                proc.WaitForInputIdle(1000);
                // Hide Kodi window, waiting up to 30 s for Kodi to create it
                for (int wait = 0; !this.HideKodi() && wait < 300 && !proc.WaitForExit(100); wait++) { }

                return true;
            }
            else
            {
                // On refusal, Hide is enabled only when no Kodi process exists at all.
                if (pname.Count() == 0) this.hideKodiToolStripMenuItem.Enabled = true;
                return false;
            }
        }

        private void showKodiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowKodi();
        }

        private void hideKodiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HideKodi();
        }

        private void startKodiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenKodi();
        }

        private void closeKodiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process[] pname = Process.GetProcessesByName("Kodi");

            // A kill happens only when exactly one Kodi process exists; with none or several,
            // nothing is killed and the menu is just refreshed.
            if (pname.Count() == 1) pname[0].Kill();

            KodiIsRunning();

        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void enableToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The value holds this launcher's own path, so at logon Windows runs the launcher,
            // which in turn starts Kodi.
            this.runWithWindowsKey.SetValue("Kodi.Stealth.Launcher", Application.ExecutablePath);

        }

        private void disableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // DeleteValue throws ArgumentException when the value is absent; Menu_Opening disables
            // this item in that case.
            this.runWithWindowsKey.DeleteValue("Kodi.Stealth.Launcher");
        }

        /// <summary>
        /// Sets the Start and Close items and the tooltip from whether any process named Kodi
        /// exists.
        /// </summary>
        private void KodiIsRunning()
        {

            Process[] pname = Process.GetProcessesByName("Kodi");
            if (pname.Count() != 0)
            {

                this.startKodiToolStripMenuItem.Enabled = false;
                this.closeKodiToolStripMenuItem.Enabled = true;

                this.TrayIcon.Text = "Kodi Is Running!";

            }
            else
            {
                this.startKodiToolStripMenuItem.Enabled = true;
                this.closeKodiToolStripMenuItem.Enabled = false;
                this.TrayIcon.Text = "Kodi Is Not Running!";
            }
        }


        private void Menu_Opening(object sender, CancelEventArgs e)
        {

            KodiIsRunning();

            // The checkmarks follow whether the Run value is present, and the item for the current
            // state is disabled.
            if (this.runWithWindowsKey.GetValue("Kodi.Stealth.Launcher") != null)
            {
                this.disableToolStripMenuItem.Checked = false;
                this.disableToolStripMenuItem.Enabled = true;
                this.enableToolStripMenuItem.Checked = true;
                this.enableToolStripMenuItem.Enabled = false;
            }
            else
            {
                this.disableToolStripMenuItem.Checked = true;
                this.disableToolStripMenuItem.Enabled = false;
                this.enableToolStripMenuItem.Checked = false;
                this.enableToolStripMenuItem.Enabled = true;
            }
        }
    }
}
