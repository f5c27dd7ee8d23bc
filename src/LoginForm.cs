/*
 * Collects a user name and password and sends them as a DES-encrypted JSON Login command to the
 * trading service through a delegate run on a pool thread. The reply is handled back on the UI
 * thread. A successful login is stored in MainForm._CommonData as _LoginResult, appended to
 * list_LoginResult, and sets nJudge to 1 before the form closes; any other outcome shows a message
 * and leaves the form open. The constructor also builds the global SysProperty from app settings,
 * so those settings are read before any login can be attempted.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using AppException;
using Newtonsoft.Json;
using TradingSysUI.Helper;
using TradingSysUI.Model;
using com.valtetix.csClientService.entity;

namespace TradingSysUI
{
    /// <summary>
    /// 登录窗口。LoginForm("1") 为在已登录的客户端中添加其他交易帐户。
    /// </summary>
    public class LoginForm : Form
    {
        public int nJudge = 0;
        private string type = "";
        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private TextBox textBox2;
        private Button button1;
        private Button button2;

        public LoginForm()
            : this("")
        {
        }

        public LoginForm(string type)
        {
            InitializeComponent();
            this.type = type;
            if (type == "1")
                this.Text = "添加其他交易帐户";
            //系统参数
            SysProperty property = new SysProperty();
            property.CatalogID = Convert.ToInt32(ConfigurationManager.AppSettings["CatalogID"]);
            property.Comm = Convert.ToDouble(ConfigurationManager.AppSettings["Comm"]);
            property.SysType = ConfigurationManager.AppSettings["SysType"];
            Global._SysProperty = property;
        }

        //登录
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The password is captured here because the UI callback runs later and copies this
                // text onto the stored login payload.
                string password = textBox2.Text;
                HessianCommand cmd = new HessianCommand();
                cmd.command = HessianRequestComand.Login;
                cmd.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(new { userName = textBox1.Text.Trim(), password = password }), DESCryp.key);
                // Wrapping the singleton's synchronous send in a delegate lets BeginInvoke run it
                // on a pool thread, so the form stays responsive during the network call.
                HessianProxyAsync _HessianProxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
                Action<IAsyncResult> resultFunction = (asyresult) =>
                {
                    button1.Enabled = true;
                    try
                    {
                        HessianResult result = _HessianProxy.EndInvoke(asyresult);
                        // DecryptHessianResult gives false for a null result or a code other than
                        // "000000", so only a decrypted body reaches the JSON parse.
                        if (HessianHelper.DecryptHessianResult(ref result))
                        {
                            LoginResult loginResult = JsonConvert.DeserializeObject<LoginResult>(result.body);
                            if (loginResult.success)
                            {
                                loginResult.payload.password = password;
                                MainForm._CommonData._LoginResult = loginResult;
                                MainForm._CommonData.list_LoginResult.Add(loginResult);
                                nJudge = 1;
                                this.Close();
                            }
                            else
                            {
                                MessageBox.Show(loginResult.message);
                            }
                        }
                        else
                        {
                            MessageBox.Show(result.msg);
                        }
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                        MessageBox.Show("无法连接交易服务器");
                    }
                };
                // The callback fires on the pool thread, so it only hands the result to the UI
                // thread. Control.BeginInvoke throws if the form's handle is gone, and that case
                // is logged.
                AsyncCallback synCallback = new AsyncCallback((asyResult) =>
                {
                    try
                    {
                        this.BeginInvoke(resultFunction, new object[] { asyResult });
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                });
                // Disabling the button before the call starts keeps a second click from sending a
                // parallel login. The button is re-enabled first thing in the UI callback,
                // whatever the outcome.
                button1.Enabled = false;
                _HessianProxy.BeginInvoke(cmd, synCallback, null);
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(30, 28);
            this.label1.Name = "label1";
            this.label1.Text = "用户名：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(30, 64);
            this.label2.Name = "label2";
            this.label2.Text = "密  码：";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(100, 25);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(160, 21);
            this.textBox1.TabIndex = 0;
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(100, 61);
            this.textBox2.Name = "textBox2";
            this.textBox2.PasswordChar = '*';
            this.textBox2.Size = new Size(160, 21);
            this.textBox2.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new Point(100, 100);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 25);
            this.button1.TabIndex = 2;
            this.button1.Text = "登录";
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(185, 100);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 25);
            this.button2.TabIndex = 3;
            this.button2.Text = "取消";
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(300, 150);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "交易系统登录";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
