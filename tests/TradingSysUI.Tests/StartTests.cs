/*
 * Drives the start-up windows against the shared test server: the update check, login and logout.
 * The update check is judged by nJudge, where 1 lets start-up go on and 0 stops it. Login goes
 * through the real login window and waits for success or a message. Logout calls the program's
 * private exit handler by reflection.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TradingSysUI.Model;
using Xunit;

namespace TradingSysUI.Tests
{
    /// <summary>The start: update check, login and logout.</summary>
    public class StartTests
    {
        public StartTests()
        {
            TestHost.Reset();
        }

        private static CheckUpdateForm CheckUpdate()
        {
            CheckUpdateForm form = new CheckUpdateForm();
            form.Show();
            // The check form is considered done once it has closed or hidden itself.
            TestHost.Pump(() => form.IsDisposed || !form.Visible);
            return form;
        }

        [Fact]
        public void UpdateCheck_GoesOnWhenTheServerHasNoNewerVersion_AndStopsWhenItHas()
        {
            TestHost.Server.Data.clientVersion = "1.0.0.1";
            Assert.Equal(1, CheckUpdate().nJudge);
            Assert.Empty(TestHost.Messages);

            TestHost.Server.Data.clientVersion = "1.0.1.0";
            Assert.Equal(0, CheckUpdate().nJudge);
            Assert.Contains("1.0.1.0", TestHost.Messages.Single());
            // The server is started once and shared, so the version is put back for later tests.
            TestHost.Server.Data.clientVersion = "1.0.0.1";
        }

        [Fact]
        public void UpdateCheck_GoesOnWhenTheServerCannotBeReached()
        {
            // SetSetting rewrites the config file shared by every test, so the old value is kept
            // and restored in finally.
            string url = System.Configuration.ConfigurationManager.AppSettings["UpdateURL"];
            // Nothing listens on loopback port 1, so the connection fails.
            TestHost.SetSetting("UpdateURL", "http://127.0.0.1:1/version");
            try
            {
                Assert.Equal(1, CheckUpdate().nJudge);
                Assert.Contains("无法连接", TestHost.Messages.Single());
            }
            finally
            {
                TestHost.SetSetting("UpdateURL", url);
            }
        }

        [Fact]
        public void Login_WithTheRightPassword_KeepsTheAccountAndItsPassword()
        {
            LoginForm form = TestHost.Login("zhangsan", "123456");
            Assert.Equal(1, form.nJudge);
            Assert.Equal("zhangsan", MainForm._CommonData._LoginResult.payload.userName);
            Assert.Equal("123456", MainForm._CommonData._LoginResult.payload.password);
            // Exactly one login result is kept, and it is the same object as the current one.
            Assert.Same(MainForm._CommonData._LoginResult, MainForm._CommonData.list_LoginResult.Single());
            // These values come from the settings TestHost.Reset wrote.
            Assert.Equal(48, Global._SysProperty.CatalogID);
            Assert.Equal("yu", Global._SysProperty.SysType);
        }

        [Fact]
        public void Login_WithAWrongPassword_ShowsTheServiceMessageAndStays()
        {
            LoginForm form = TestHost.Login("zhangsan", "bad");
            Assert.Equal(0, form.nJudge);
            Assert.Equal("用户名或密码错误", TestHost.Messages.Single());
            // The window stays open for another try, so the test closes it itself.
            Assert.False(form.IsDisposed);
            Assert.Empty(MainForm._CommonData.list_LoginResult);
            form.Close();
        }

        [Fact]
        public void Exit_LogsOutEveryLoggedInAccount()
        {
            TestHost.Login("zhangsan", "123456");
            TestHost.Login("lisi", "654321", "1");
            // The logins may have recorded logouts of their own, so only those made by LogOut are
            // counted.
            TestHost.Server.LoggedOut.Clear();

            // Program.Main runs this on Application.ApplicationExit; the process ends right after
            // it, so the service must have the logout by the time it returns.
            typeof(MainForm).Assembly.GetType("TradingSysUI.Program").GetMethod("LogOut", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

            // Sorted because the order of the logouts is not fixed.
            Assert.Equal(new[] { "lisi", "zhangsan" }, TestHost.Server.LoggedOut.OrderBy(u => u));
        }
    }
}
