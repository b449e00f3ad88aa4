/*
 * Shows a login dialog that checks the typed user name and password against the entries in
 * Common.UserAuthorityStructureData. The first entry whose name and password both match becomes
 * Common.CurrentLoginName. Its three permission fields then set the project, management and
 * ordinary status flags, and one of those modes is switched on. The form's DialogResult is OK
 * after a match; otherwise a message is shown and the result is reset to None.
 */
using Code;
using System;
using System.Windows.Forms;




namespace Code.DigFrm
{
    /// <summary>
    /// 用户登陆
    /// </summary>
    public class UserAuthentication : Form
    {
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button buttonLogin;
        private System.Windows.Forms.TextBox textBoxPasswd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox texBoxUserName;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public UserAuthentication()
        {
            InitializeComponent();

            // Translated captions replace the designer's default texts, so the form must be fully
            // initialized first.
            this.Text = LanguageHelper.get("user_authentication_user_login");
            this.label1.Text = LanguageHelper.get("user_authentication_username");
            this.label2.Text = LanguageHelper.get("user_authentication_password");
            this.buttonLogin.Text = LanguageHelper.get("user_authenticatiuser_Log_in");
            this.button_Cancel.Text = LanguageHelper.get("user_authentication_Cancel");
            
        }

        /// <summary>
        /// 设置用户名
        /// </summary>
        /// <param name="Name"></param>
        public void SetUserName(string Name)
        {
            this.texBoxUserName.Text = Name;
        }
        //确认
        private void buttonLogin_Click(object sender, EventArgs e)
        {
            string  name = this.texBoxUserName.Text;
            string  pw = this.textBoxPasswd.Text;


            // Entries are scanned in list order and compared with exact, case-sensitive string
            // equality, so the first matching entry wins. An empty list goes straight to the
            // failure message.
            foreach (UserAuthorityStructureClass mPersonnel in Common.UserAuthorityStructureData)
            {

                if (mPersonnel.UserName == name
                    && mPersonnel.Password == pw)
                {
                    if (Code.Common.CurrentLoginName == null) Code.Common.CurrentLoginName = new UserAuthorityStructureClass();
                    Code.Common.CurrentLoginName = mPersonnel;
                    // Permission fields are strings: only exactly "1" grants a flag, and any other
                    // value, including null, turns that flag off.
                    if (Code.Common.CurrentLoginName.CurrentOperation_PROJECT == "1")
                    {
                        Code.Common.SwitchingProject_status(true);
                    }
                    else
                    {
                        Code.Common.SwitchingProject_status(false);
                    }
                    if (Code.Common.CurrentLoginName.CurrentOperation_ADMIN == "1")
                    {
                        Code.Common.SwitchManagement_status(true);
                    }
                    else
                    {
                        Code.Common.SwitchManagement_status(false);
                    }
                    if (Code.Common.CurrentLoginName.CurrentOperation_USER == "1")
                    {
                        Code.Common.SwitchOrdinary_status(true);
                    }
                    else
                    {
                        Code.Common.SwitchOrdinary_status(false);
                    }

                    // Only one mode is switched on, with project first, then management, then
                    // ordinary. For example, PROJECT "0", ADMIN "1" and USER "1" set both the
                    // management and ordinary flags, but only SwitchManagement(true) is called.
                    if (Code.Common.CurrentLoginName.CurrentOperation_PROJECT == "1")
                    {
                        Code.Common.SwitchingProject(true);
                    }
                    else if(Code.Common.CurrentLoginName.CurrentOperation_ADMIN == "1")
                    {
                        Code.Common.SwitchManagement(true);
                    }
                    else
                    {
                        Code.Common.SwitchOrdinary(true);
                    }
                    this.DialogResult = DialogResult.OK;
                    // Returning here skips the failure message and ignores any later matching
                    // entries.
                    return;
                }
            }
            MessageBox.Show(LanguageHelper.get("user_login_frm_mb_login_failure"), "tip");

            // buttonLogin's own DialogResult is OK, and WinForms applies it to the form before
            // this handler runs. Resetting it to None keeps a failed login from ending the dialog
            // as a success.
            this.DialogResult = DialogResult.None;
        }


        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.None;
            
            // The form is closed directly here instead of relying on the button's DialogResult.
            this.Close();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Cancel = new System.Windows.Forms.Button();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.textBoxPasswd = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.texBoxUserName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button_Cancel.Location = new System.Drawing.Point(184, 137);
            this.button_Cancel.Margin = new System.Windows.Forms.Padding(2);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(69, 27);
            this.button_Cancel.TabIndex = 15;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // buttonLogin
            // 
            this.buttonLogin.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonLogin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonLogin.Location = new System.Drawing.Point(93, 137);
            this.buttonLogin.Margin = new System.Windows.Forms.Padding(2);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(68, 27);
            this.buttonLogin.TabIndex = 14;
            this.buttonLogin.Text = "登录";
            this.buttonLogin.UseVisualStyleBackColor = true;
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // textBoxPasswd
            // 
            this.textBoxPasswd.Location = new System.Drawing.Point(140, 75);
            this.textBoxPasswd.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxPasswd.Name = "textBoxPasswd";
            this.textBoxPasswd.PasswordChar = '*';
            this.textBoxPasswd.Size = new System.Drawing.Size(161, 21);
            this.textBoxPasswd.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(36, 84);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "密  码：";
            // 
            // texBoxUserName
            // 
            this.texBoxUserName.Location = new System.Drawing.Point(140, 32);
            this.texBoxUserName.Margin = new System.Windows.Forms.Padding(2);
            this.texBoxUserName.Name = "texBoxUserName";
            this.texBoxUserName.Size = new System.Drawing.Size(161, 21);
            this.texBoxUserName.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(36, 41);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "用户名：";
            // 
            // UserAuthentication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(345, 191);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.textBoxPasswd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.texBoxUserName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserAuthentication";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户登陆";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
