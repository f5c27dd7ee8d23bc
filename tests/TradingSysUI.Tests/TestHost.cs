using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using TradingSysUI;
using TradingSysUI.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TradingSysUI.Tests
{
    /// <summary>
    /// Shared test set-up: the stand-in server on a free loopback port with tests/data, the app
    /// settings pointed at it, fresh client state per test, a message pump, and a watcher that
    /// answers modal dialogs and message boxes the way a user would.
    /// </summary>
    public static class TestHost
    {
        public static TradeServer.StandInServer Server;
        public static string BaseUrl;
        public static readonly List<string> Messages = new List<string>();
        private static readonly List<KeyValuePair<Type, Action<Form>>> formActions = new List<KeyValuePair<Type, Action<Form>>>();
        private static readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private static System.Windows.Forms.Timer watcher;
        private static int watcherThread;

        /// <summary>Starts the server once, resets the client's shared state and the recorded messages.</summary>
        public static void Reset()
        {
            if (Server == null)
            {
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                foreach (string period in new[] { "m1", "m5", "m15", "m30", "h", "d", "w", "m" })
                    Directory.CreateDirectory(Path.Combine("hqdata", period));
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Server = new TradeServer.StandInServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "test-data.json"));
                Server.Start(port);
                BaseUrl = "http://127.0.0.1:" + port + "/";
                SetSetting("ServiceURL", BaseUrl + "service");
                SetSetting("HQURL", BaseUrl + "quote/");
                SetSetting("UpdateURL", BaseUrl + "version");
                SetSetting("CatalogID", "48");
                SetSetting("Comm", "0.003");
                SetSetting("SysType", "yu");
            }
            MainForm._CommonData = new CommonData();
            Messages.Clear();
            formActions.Clear();
            if (watcherThread != Thread.CurrentThread.ManagedThreadId)
            {
                watcherThread = Thread.CurrentThread.ManagedThreadId;
                watcher = new System.Windows.Forms.Timer { Interval = 50 };
                watcher.Tick += (s, e) => Watch();
                watcher.Start();
            }
        }

        /// <summary>Sets an app setting by rewriting this test assembly's config file.</summary>
        public static void SetSetting(string key, string value)
        {
            settings[key] = value;
            XElement appSettings = new XElement("appSettings", settings.Select(s => new XElement("add", new XAttribute("key", s.Key), new XAttribute("value", s.Value))));
            new XDocument(new XElement("configuration", appSettings)).Save(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            ConfigurationManager.RefreshSection("appSettings");
            // Mono keeps the parsed configuration and its RefreshSection does not drop it.
            object configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null);
            configSystem?.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(configSystem, null);
        }

        /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
        public static bool Pump(Func<bool> condition, int ms = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>When a form of type T opens (e.g. a modal dialog), run the action on it once.</summary>
        public static void OnForm<T>(Action<T> action) where T : Form
        {
            formActions.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => action((T)f)));
        }

        /// <summary>Logs in through the login window as the program does; returns the window.</summary>
        public static LoginForm Login(string user, string password, string type = "")
        {
            LoginForm form = new LoginForm(type);
            form.Show();
            int messages = Messages.Count;
            Fill(form, user, password);
            Pump(() => form.nJudge == 1 || Messages.Count > messages);
            return form;
        }

        public static void Fill(LoginForm form, string user, string password)
        {
            Find<TextBox>(form, "textBox1").Text = user;
            Find<TextBox>(form, "textBox2").Text = password;
            Find<Button>(form, "button1").PerformClick();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        private static void Watch()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible)
                    continue;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    string text = Field<string>(form, "msgbox_text");
                    Messages.Add(text);
                    form.DialogResult = text.Contains("确定要退出") ? DialogResult.Yes : DialogResult.OK;
                    form.Close();
                    continue;
                }
                int i = formActions.FindIndex(a => a.Key == form.GetType());
                if (i >= 0)
                {
                    Action<Form> action = formActions[i].Value;
                    formActions.RemoveAt(i);
                    action(form);
                }
            }
        }
    }
}
