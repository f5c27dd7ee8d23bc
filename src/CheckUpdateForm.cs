/*
 * Shows a small waiting dialog that, once on screen, downloads a version string from the UpdateURL
 * app setting and compares it with Program.SysVersion. The completion handler sets nJudge and then
 * closes the dialog, so the caller must read nJudge only after the dialog has ended. nJudge stays
 * 0 only when the server reports a strictly newer version; an equal or older version, or a failed
 * check, gives 1.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using AppException;

namespace TradingSysUI
{
    /// <summary>
    /// 启动时的升级检查：服务器上的最新版本比本程序新时，提示先安装新版本，程序结束（nJudge 为 0）；
    /// 否则 nJudge = 1，继续登录。
    /// </summary>
    public class CheckUpdateForm : Form
    {
        public int nJudge = 0;
        private Label label1;
        private WebClient webClient = new WebClient();

        public CheckUpdateForm()
        {
            this.label1 = new Label();
            this.label1.Dock = DockStyle.Fill;
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.label1.Text = "正在检查更新……";
            this.ClientSize = new Size(300, 80);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "检查更新";
            this.Shown += new EventHandler(this.CheckUpdateForm_Shown);
            webClient.DownloadStringCompleted += webClient_DownloadStringCompleted;
        }

        private void CheckUpdateForm_Shown(object sender, EventArgs e)
        {
            webClient.DownloadStringAsync(new Uri(ConfigurationManager.AppSettings["UpdateURL"]));
        }

        private void webClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                // If the download failed, reading e.Result throws, and a reply that is not a
                // version string makes the Version constructor throw; both reach the catch below.
                // A reply of "1.2.3" followed by a line break is trimmed to 1.2.3 before parsing.
                Version latest = new Version(e.Result.Trim());
                if (latest > new Version(Program.SysVersion))
                {
                    MessageBox.Show("发现新版本 " + latest + "，请先安装新版本后再使用。", "升级");
                }
                else
                {
                    nJudge = 1;
                }
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
                MessageBox.Show("无法连接升级服务器，暂不检查更新。", "升级");
                nJudge = 1;
            }
            this.Close();
        }
    }
}
