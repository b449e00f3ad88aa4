/*
 * Registration dialog: the constructor shows the machine code from RegisterUtil.CreateMachineCode
 * in a read-only box, and Register passes the trimmed code to RegisterUtil.CompareKeyIfTrueSet.
 * Only a valid code stores the result and closes the window with OK. An empty or invalid code
 * shows a message and keeps the window open, while Cancel closes it with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Code.DigFrm
{
    /// <summary>
    /// 软件注册：显示本机机器码，输入注册码校验；校验通过才返回 OK
    /// </summary>
    public class RegisterWindow : Form
    {
        private Label labelMachineCode;
        private TextBox textBoxMachineCode;
        private Label labelRegisterCode;
        private TextBox textBoxRegisterCode;
        private Button buttonRegister;
        private Button buttonCancel;

        public RegisterWindow()
        {
            InitializeComponent();

            this.Text = LanguageHelper.get("register_window_title");
            this.labelMachineCode.Text = LanguageHelper.get("register_window_machine_code");
            this.labelRegisterCode.Text = LanguageHelper.get("register_window_register_code");
            this.buttonRegister.Text = LanguageHelper.get("register_window_register");
            this.buttonCancel.Text = LanguageHelper.get("register_window_cancel");
            this.textBoxMachineCode.Text = RegisterUtil.CreateMachineCode();
        }

        /// <summary>
        /// 窗口置顶（启动时注册窗口压在其它窗口之上）
        /// </summary>
        public bool MaskTopMost
        {
            // Wraps TopMost so callers can raise the window above others.
            get { return this.TopMost; }
            set { this.TopMost = value; }
        }

        //注册
        private void buttonRegister_Click(object sender, EventArgs e)
        {
            string code = this.textBoxRegisterCode.Text.Trim();
            if (code.Length == 0)
            {
                MessageBox.Show(this, LanguageHelper.get("register_window_code_empty"), this.Text);
                return;
            }
            // The returned object carries both the validity and the role list used below.
            ValidObj validObj = RegisterUtil.CompareKeyIfTrueSet(code);
            if (!validObj.IsValidSuccess)
            {
                MessageBox.Show(this, LanguageHelper.get("register_window_code_invalid"), this.Text);
                return;
            }
            //与启动时校验通过一样：设置角色组，保存校验结果
            Role.SelfRole.getInstance().RoleString = validObj.RoleList;
            RootNodeSingle.GetInstance().ValidObj = validObj;
            // Closes a modally shown window, reached only after the role and the result are
            // stored.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Tab order starts at the register code box, and Enter triggers Register through
        /// AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMachineCode = new System.Windows.Forms.Label();
            this.textBoxMachineCode = new System.Windows.Forms.TextBox();
            this.labelRegisterCode = new System.Windows.Forms.Label();
            this.textBoxRegisterCode = new System.Windows.Forms.TextBox();
            this.buttonRegister = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMachineCode
            // 
            this.labelMachineCode.AutoSize = true;
            this.labelMachineCode.Location = new System.Drawing.Point(20, 22);
            this.labelMachineCode.Name = "labelMachineCode";
            // 
            // textBoxMachineCode
            // 
            this.textBoxMachineCode.Location = new System.Drawing.Point(130, 18);
            this.textBoxMachineCode.Name = "textBoxMachineCode";
            this.textBoxMachineCode.ReadOnly = true;
            this.textBoxMachineCode.Size = new System.Drawing.Size(300, 21);
            this.textBoxMachineCode.TabIndex = 2;
            // 
            // labelRegisterCode
            // 
            this.labelRegisterCode.AutoSize = true;
            this.labelRegisterCode.Location = new System.Drawing.Point(20, 60);
            this.labelRegisterCode.Name = "labelRegisterCode";
            // 
            // textBoxRegisterCode
            // 
            this.textBoxRegisterCode.Location = new System.Drawing.Point(130, 56);
            this.textBoxRegisterCode.Name = "textBoxRegisterCode";
            this.textBoxRegisterCode.Size = new System.Drawing.Size(300, 21);
            this.textBoxRegisterCode.TabIndex = 0;
            // 
            // buttonRegister
            // 
            this.buttonRegister.Location = new System.Drawing.Point(244, 100);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new System.Drawing.Size(88, 27);
            this.buttonRegister.TabIndex = 1;
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(342, 100);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 27);
            this.buttonCancel.TabIndex = 3;
            // 
            // RegisterWindow
            // 
            this.AcceptButton = this.buttonRegister;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(452, 146);
            this.Controls.Add(this.labelMachineCode);
            this.Controls.Add(this.textBoxMachineCode);
            this.Controls.Add(this.labelRegisterCode);
            this.Controls.Add(this.textBoxRegisterCode);
            this.Controls.Add(this.buttonRegister);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
