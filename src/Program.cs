/*
 * Starts the desktop client by creating the data folders, recording the assembly version and
 * hooking the exit and exception handlers. It then opens the update-check dialog, the login dialog
 * and the main form in that order. Each step runs only when the previous dialog left nJudge at 1.
 * On application exit it sends one encrypted logout for all logged-in users, waits briefly for it
 * to be delivered, and then releases and closes the mutex handle.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Security.Principal;
using System.Runtime.InteropServices;
using TradingSysUI.Helper;
using com.valtetix.csClientService.entity;
using TradingSysUI.Model;
namespace TradingSysUI
{
    static class Program
    {
        /// <summary>
        /// Trailing slashes and backslashes are trimmed so callers can append their own separator
        /// without doubling it.
        /// </summary>
        public static string StartupPath =
             AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        public static string SysVersion = "1.0.0.1";
        public static sohu_ip_info MyIpInfo = null;
 #region hqdata   
        public static string hqdata = "hqdata";
        /// <summary>
        /// Main creates one subfolder under hqdata for each entry, so adding an entry here adds a
        /// folder at startup.
        /// </summary>
        public static string[] hqperiod = new string[] { "m1", "m5", "m15", "m30", "h", "d", "w", "m" };
        public static bool IsTest = false;
  #endregion
        public static IntPtr m_hMutex;
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public extern static IntPtr CreateMutex(IntPtr lpMutexAttributes, int bInitialOwner, string lpName);
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        static extern bool ReleaseMutex(IntPtr hMutex);
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        static extern void CloseHandle(IntPtr hObject);
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            //数据存放的目录
            if (!Directory.Exists(hqdata))
            {
                // The path is relative, so it resolves against the current working directory,
                // which can differ from StartupPath.
                Directory.CreateDirectory(hqdata);
            }
            for (int i = 0; i < hqperiod.Length; i++)
            {
                if (!Directory.Exists(hqdata + "/" + hqperiod[i]))
                {
                    Directory.CreateDirectory(hqdata + "/" + hqperiod[i]);
                }
            }
            // Replaces the hard-coded default with the executing assembly's version.
            SysVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Both handlers are registered before any dialog opens, so exceptions thrown by the
            // update and login forms are also logged.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            Application.ThreadException += AppThreadException;
            CheckUpdateForm objCheckUpdateForm = new CheckUpdateForm();
            objCheckUpdateForm.ShowDialog();
            // Any nJudge value other than 1 makes Main return without running MainForm, and the
            // application ends.
            if (objCheckUpdateForm.nJudge==1)
            {
                LoginForm objLoginForm = new LoginForm();
                objLoginForm.ShowDialog();
                if (objLoginForm.nJudge == 1)
                {
                    Application.Run(new MainForm());
                }
            }
        }
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            LogOut();
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = e.ExceptionObject;
            HandleUnhandledException("OnUnhandledException", ex);
        }

        private static void AppThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            var ex = e.Exception;
            HandleUnhandledException("AppThreadException", ex);
        }

        private static void HandleUnhandledException(string type, object ex)
        {
            // The as cast yields null when the thrown object is not an Exception, and that null is
            // what gets passed to WriteException.
            var ex2 = ex as Exception;
            AppException.CALNOBEXException.WriteException(ex2);
        }
        private static void LogOut()
        {
            try
            {
                // The logout is sent only when at least one login result exists.
                if (MainForm._CommonData.list_LoginResult.Count > 0)
                {
                    HessianCommand hsCom = new HessianCommand();
                    hsCom.command = HessianRequestComand.Logout;
                    string str = "";
                    foreach (LoginResult item in MainForm._CommonData.list_LoginResult)
                    {
                        str += item.payload.userName + ",";
                    }
                    // The Count check guarantees at least one trailing comma; for example, users a
                    // and b build "a,b," and trimming gives "a,b".
                    str = str.Substring(0, str.Length - 1);
                    hsCom.commandJson = DESCryp.Encrypt(str, DESCryp.key);
                    HessianProxyAsync proxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
                    // Waits up to five seconds for the call to finish; the wait result is ignored,
                    // so exit continues even if the logout never completes.
                    proxy.BeginInvoke(hsCom, null, null).AsyncWaitHandle.WaitOne(5000);//程序退出前等待登出送达
                }
       
            }
            catch
            { }
            // A separate try keeps the mutex cleanup running even when the logout step throws.
            try
            {

                if (m_hMutex != null)
                {
                    ReleaseMutex(m_hMutex);
                    CloseHandle(m_hMutex);
                }
            }
            catch
            { 
            
            }
        }

    }
}
