/*
 * Drives the tray form through reflection: the tests read its private fields (menu items, tray
 * icon, context menu) and invoke protected event methods. They then check the real Kodi processes,
 * the X window map state that xwininfo reports, and the per-user Run key. Each test builds a new
 * Form1, which the assertions expect to start one hidden Kodi. Dispose kills every Kodi process
 * and removes the autostart value, so the next test starts clean.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Kodi.Stealth.Launcher.Tests
{
    // One class, so the tests run one after another: they share the Kodi process name and the registry.
    // Run them through stubs/start, which sets HKCU\Software\Kodi to the stand-in Kodi's folder.
    // xunit.runner.json keeps them in the test host's domain: Mono can hang unloading a domain that used Windows Forms.
    public class Form1Tests : IDisposable
    {
        Form1 form;
        /// <summary>
        /// Opened writable because Dispose deletes the autostart value that the tests create.
        /// </summary>
        readonly RegistryKey run = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);

        /// <summary>
        /// Reads a private instance field of the current form by its exact name; a misspelt name
        /// makes GetField return null and the call fail.
        /// </summary>
        T Get<T>(string field) => (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        /// <summary>
        /// Menu item fields follow the pattern name plus "ToolStripMenuItem", so "showKodi" reads
        /// showKodiToolStripMenuItem.
        /// </summary>
        ToolStripMenuItem Item(string name) => Get<ToolStripMenuItem>(name + "ToolStripMenuItem");
        string TrayText => Get<NotifyIcon>("TrayIcon").Text;
        /// <summary>
        /// Calls a non-public On... method so that the event fires as if it came from the UI, with
        /// no real click or menu.
        /// </summary>
        static void Raise(object target, string method, EventArgs e) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
        /// <summary>
        /// The tests raise Opening before checking the states of startKodi, closeKodi, enable and
        /// disable, as a user would see them on opening the menu.
        /// </summary>
        void OpenMenu() => Raise(Get<ContextMenuStrip>("Menu"), "OnOpening", new CancelEventArgs());
        string TestFolder => Path.GetDirectoryName(GetType().Assembly.Location);
        static Process[] Kodi() => Process.GetProcessesByName("Kodi");

        static bool KodiGone()
        {
            // Polls up to 50 times at 100 ms, which gives Kodi about five seconds to exit.
            for (int i = 0; i < 50 && Kodi().Length > 0; i++) Thread.Sleep(100);
            return Kodi().Length == 0;
        }

        static string KodiWindow()
        {
            // xwininfo prints the map state of the window named Kodi; the tests look for
            // IsUnMapped when it is hidden and IsViewable when it is shown.
            var xwininfo = Process.Start(new ProcessStartInfo("xwininfo", "-name Kodi") { RedirectStandardOutput = true, UseShellExecute = false });
            return xwininfo.StandardOutput.ReadToEnd();
        }

        public void Dispose()
        {
            foreach (var kodi in Kodi()) kodi.Kill();
            // Asserting here makes a Kodi that will not die fail the test instead of leaking into
            // the next one.
            Assert.True(KodiGone());
            // Passing false means no exception is thrown when the value was never set.
            run.DeleteValue("Kodi.Stealth.Launcher", false);
        }

        [Fact]
        public void StartRunsKodiHidden()
        {
            form = new Form1();
            Assert.Single(Kodi());
            Assert.Contains("IsUnMapped", KodiWindow());
            Assert.Equal("Kodi Is Running!", TrayText);

            // A Kodi that takes two seconds to create its window is hidden too, once it has.
            Kodi()[0].Kill();
            Assert.True(KodiGone());
            // Set only around the constructor, since the Kodi it starts inherits the process
            // environment; finally clears it even if the constructor throws.
            Environment.SetEnvironmentVariable("KODI_START_DELAY_MS", "2000");
            try { form = new Form1(); }
            finally { Environment.SetEnvironmentVariable("KODI_START_DELAY_MS", null); }
            Assert.Contains("IsUnMapped", KodiWindow());
            Assert.True(Item("showKodi").Enabled);
            Assert.False(Item("hideKodi").Enabled);
        }

        [Fact]
        public void DoubleClickShowsKodi()
        {
            form = new Form1();
            Raise(Get<NotifyIcon>("TrayIcon"), "OnDoubleClick", EventArgs.Empty);
            Assert.Contains("IsViewable", KodiWindow());
            Assert.False(Item("showKodi").Enabled);
            Assert.True(Item("hideKodi").Enabled);
        }

        [Fact]
        public void HideKodiHidesTheWindow()
        {
            form = new Form1();
            Item("showKodi").PerformClick();
            Item("hideKodi").PerformClick();
            Assert.Contains("IsUnMapped", KodiWindow());
            Assert.True(Item("showKodi").Enabled);
            Assert.False(Item("hideKodi").Enabled);
        }

        [Fact]
        public void StartKodiStartsOneHiddenKodi()
        {
            form = new Form1();
            // Single also asserts that exactly one Kodi runs after construction.
            int running = Kodi().Single().Id;
            Item("startKodi").PerformClick();
            // The same Id shows that startKodi left the running Kodi alone instead of starting a
            // second one.
            Assert.Equal(running, Kodi().Single().Id);

            Kodi()[0].Kill();
            Assert.True(KodiGone());
            Item("startKodi").PerformClick();
            Assert.Single(Kodi());
            Assert.Contains("IsUnMapped", KodiWindow());
        }

        [Fact]
        public void CloseKodiEndsKodi()
        {
            form = new Form1();
            OpenMenu();
            Assert.False(Item("startKodi").Enabled);
            Item("closeKodi").PerformClick();
            Assert.True(KodiGone());
            OpenMenu();
            Assert.True(Item("startKodi").Enabled);
            Assert.False(Item("closeKodi").Enabled);
            Assert.Equal("Kodi Is Not Running!", TrayText);
        }

        [Fact]
        public void AutoStartEnableAndDisable()
        {
            form = new Form1();
            Item("enable").PerformClick();
            Assert.Equal(Application.ExecutablePath, run.GetValue("Kodi.Stealth.Launcher"));
            OpenMenu();
            Assert.True(Item("enable").Checked);
            Assert.False(Item("disable").Checked);

            Item("disable").PerformClick();
            Assert.Null(run.GetValue("Kodi.Stealth.Launcher"));
            OpenMenu();
            Assert.False(Item("enable").Checked);
            Assert.True(Item("disable").Checked);
        }

        [Fact]
        public void ExitEndsTheLoopAndRemovesTheTrayIcon()
        {
            // Mono posts Exit's quit message to the thread that first used Windows Forms, so the loop
            // runs in a domain of its own, where this thread is the first, as in the program.
            var domain = AppDomain.CreateDomain("Exit", null, new AppDomainSetup { ApplicationBase = TestFolder });
            // Runs as a background thread so that a hung loop cannot keep the test host alive;
            // Join allows it ten seconds.
            var loop = new Thread(() => domain.DoCallBack(RunUntilExit)) { IsBackground = true };
            loop.Start();
            Assert.True(loop.Join(10000));
            // The flag crosses the domain boundary through SetData and GetData, because the form
            // lives in the other domain.
            Assert.Equal(true, domain.GetData("trayIconDisposed"));
            // Exit ends the loop but leaves Kodi running.
            Assert.Single(Kodi());
        }

        static void RunUntilExit()
        {
            // Runs inside the new domain, so it needs an instance of its own to reach the form
            // through the helpers.
            var test = new Form1Tests { form = new Form1() };
            test.Get<NotifyIcon>("TrayIcon").Disposed += (s, e) => AppDomain.CurrentDomain.SetData("trayIconDisposed", true);
            // Idle fires once Application.Run is processing messages, so exit is clicked from
            // inside the loop it must end.
            Application.Idle += (s, e) => test.Item("exit").PerformClick();
            Application.Run();
        }

        [Fact]
        public void WithoutKodiExeStartKodiStartsNothingAndCloseKodiEndsNothing()
        {
            form = new Form1();
            Item("closeKodi").PerformClick();
            Assert.True(KodiGone());
            var install = Registry.CurrentUser.OpenSubKey(@"Software\Kodi", true);
            // The empty name reads the key's default value, which holds Kodi's folder.
            object kodiFolder = install.GetValue("");
            // Points the install folder at the test output folder for this one click only; finally
            // restores the saved value.
            install.SetValue("", TestFolder);
            try { Item("startKodi").PerformClick(); }
            finally { install.SetValue("", kodiFolder); }
            Assert.Empty(Kodi());
            // After the failed start, hideKodi is still enabled, so the next closeKodi click runs
            // while no Kodi exists.
            Assert.True(Item("hideKodi").Enabled);

            Item("closeKodi").PerformClick();
            OpenMenu();
            Assert.True(Item("startKodi").Enabled);
            Assert.Equal("Kodi Is Not Running!", TrayText);
        }
    }
}
