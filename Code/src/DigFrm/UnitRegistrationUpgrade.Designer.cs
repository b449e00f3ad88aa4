using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Code.DigFrm
{
    public class UnitRegistrationUpgrade : Form
    {
        /// <summary>
        /// 单元注册列表
        /// </summary>
        public List<UnitRegistrationClass> UnitRegistrationList = new List<UnitRegistrationClass>();
        //保存的数据
        public class UnitRegistrationClass
        {
            /// <summary>
            /// 单元ID
            /// </summary>
            public int mUnitID;
            /// <summary>
            /// 单元序列号
            /// </summary>
            public string mSER;
            /// <summary>
            /// 单元注册码
            /// </summary>
            public string mRC;
            public UnitRegistrationClass()
            {

            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Button Btn_GetCode;
        private Button Btn_ExCode;
        private Button Btn_SetCode;
        private ListView UnitCodeList;
        private ColumnHeader Code_ID;
        private ColumnHeader Code_SER;
        private ColumnHeader Code_RC;
        private Button Btn_ImportCode;

        public UnitRegistrationUpgrade()
        {
            InitializeComponent();
            InitLanguage();
        }
        /// <summary>
        /// 初始化语言
        /// </summary>
        public void InitLanguage()
        {
            this.Text = LanguageSwitching.ObtainTranslation("单元功能注册");
            Code_SER.Text = LanguageSwitching.ObtainTranslation("序列号");
            Code_RC.Text = LanguageSwitching.ObtainTranslation("注册码");
            Btn_GetCode.Text = LanguageSwitching.ObtainTranslation("获取序列号");
            Btn_ExCode.Text = LanguageSwitching.ObtainTranslation("导出序列号");
            Btn_ImportCode.Text = LanguageSwitching.ObtainTranslation("导入注册码");
            Btn_SetCode.Text = LanguageSwitching.ObtainTranslation("开始注册");
        }
        /// <summary>
        /// 刷新列表
        /// </summary>
        /// <param name="mStr"></param>
        public void RefreshUnitCodeList(string mStr)
        {
            if(mStr.Substring(10,6) == "0000FF")//序列号
            {
                string UnitIDStr = mStr.Substring(4, 1) + mStr.Substring(6, 2);
                int UnitID = Convert.ToInt32(UnitIDStr, 16);
                bool IsCanADD = false;
                foreach (UnitRegistrationClass mUnitCode in UnitRegistrationList)
                {
                    if(UnitID == mUnitCode.mUnitID)
                    {
                        mUnitCode.mSER = mStr;
                        IsCanADD = true;
                    }
                }
                if(!IsCanADD)
                {
                    UnitRegistrationClass mUnitCode = new UnitRegistrationClass();
                    mUnitCode.mUnitID = UnitID;
                    mUnitCode.mSER = mStr;
                    mUnitCode.mRC = "";
                    UnitRegistrationList.Add(mUnitCode);
                }
                InitUnitCodeListData();
            }
            else if (mStr.Substring(10, 6) == "110000" || mStr.Substring(10, 6) == "1100FF")//注册码
            {
                string UnitIDStr = mStr.Substring(4, 1) + mStr.Substring(6, 2);
                int UnitID = Convert.ToInt32(UnitIDStr, 16);
                for (int i = 0; i < UnitCodeList.Items.Count; i++)
                {
                    if(UnitCodeList.Items[i].SubItems[0].Text == UnitID.ToString())
                    {
                        if(mStr.Substring(10, 6) == "110000")
                        {
                            UnitCodeList.Items[i].BackColor = System.Drawing.Color.FromArgb(255, 34, 177, 76);
                        }
                        else
                        {
                            UnitCodeList.Items[i].BackColor = System.Drawing.Color.FromArgb(255, 237, 28, 36);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 初始化单元注册数据
        /// </summary>
        private void InitUnitCodeListData()
        {
            UnitCodeList.Items.Clear();
            foreach (UnitRegistrationClass mUnitCode in UnitRegistrationList)
            {
                ListViewItem mUnitCodeData = new ListViewItem();
                mUnitCodeData.Text = mUnitCode.mUnitID.ToString();
                mUnitCodeData.SubItems.Add(mUnitCode.mSER);
                mUnitCodeData.SubItems.Add(mUnitCode.mRC);
                UnitCodeList.Items.Add(mUnitCodeData);
            }
        }

        #region 设置界面
        /// <summary>
        /// 获取序列号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_GetCode_Click(object sender, EventArgs e)
        {
            UnitRegistrationList.Clear();
            Common.SendDataList.Add( "000A0500FFFF07000000FCFC");
        }
        /// <summary>
        /// 导出序列号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_ExCode_Click(object sender, EventArgs e)
        {
            string filePath = "";
            FolderBrowserDialog mFolderBrowser = new FolderBrowserDialog();
            mFolderBrowser.SelectedPath = "C:\\Users\\Administrator\\Desktop";
            DialogResult result = mFolderBrowser.ShowDialog();
            if (result == DialogResult.OK)
            {
                filePath = mFolderBrowser.SelectedPath + "\\Unit serial number.ini";
                if (!System.IO.File.Exists(filePath))//文件不存在：
                {
                    System.IO.FileStream stream = System.IO.File.Create(filePath);
                    stream.Close();
                }
                FilesCodeINI mFilesCodeINI = new FilesCodeINI();
                mFilesCodeINI.INIWrite("NumberSize", "SIZE", UnitRegistrationList.Count.ToString(), filePath );
                for (int i = 0; i < UnitRegistrationList.Count; i++)
                {
                    mFilesCodeINI.INIWrite("DATA_" + i.ToString(), "SER", UnitRegistrationList[i].mSER, filePath);
                    mFilesCodeINI.INIWrite("DATA_" + i.ToString(), "RC", "", filePath);
                }
            }
        }
        /// <summary>
        /// 导入注册码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_ImportCode_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;
            openFileDialog.Title = LanguageSwitching.ObtainTranslation("请选择文件");
            openFileDialog.Filter = "(*.ini)|*.ini";
            openFileDialog.InitialDirectory = "C:\\Users\\Administrator\\Desktop";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string filePath = openFileDialog.FileName;
                if(!System.IO.File.Exists(filePath))
                {
                    return;
                }
                FilesCodeINI mFilesCodeINI = new FilesCodeINI();
                string UnitListSizeStr = mFilesCodeINI.INIRead("NumberSize", "SIZE", filePath);
                int UnitListSize = 0;
                try
                {
                    UnitListSize = int.Parse(UnitListSizeStr);
                }
                catch
                {
                    UnitListSize = 0;
                }
                for (int i = 0; i < UnitListSize; i++)
                {
                    string SER = mFilesCodeINI.INIRead("DATA_"+i.ToString(), "SER", filePath);
                    string RC = mFilesCodeINI.INIRead("DATA_"+i.ToString(), "RC", filePath);
                    bool mIscanADD = false;
                    foreach (UnitRegistrationClass mUnitCode in UnitRegistrationList)
                    {
                        if(mUnitCode.mSER.Substring(4, 4) == SER.Substring(4, 4))
                        {
                            mUnitCode.mRC = RC;
                            mIscanADD = true;
                            break;
                        }
                    }
                    if(!mIscanADD)
                    {
                        UnitRegistrationClass mUnitCode = new UnitRegistrationClass();
                        bool ConvertFlag = true;
                        string UnitIDStr = SER.Substring(4, 1) + SER.Substring(6, 2);
                        int UnitID = 0;
                        try
                        {
                            UnitID = Convert.ToInt32(UnitIDStr, 16);
                        }
                        catch
                        {
                            ConvertFlag = !ConvertFlag;
                        }
                        if(ConvertFlag)
                        {
                            mUnitCode.mUnitID = UnitID;
                            mUnitCode.mSER = SER;
                            mUnitCode.mRC = RC;
                            UnitRegistrationList.Add(mUnitCode);
                        }
                    }
                }
                InitUnitCodeListData();
            }
        }
        /// <summary>
        /// 开始注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_SetCode_Click(object sender, EventArgs e)
        {
            NetCommunicate.ByteBuffer.SplicingCodeStatus = true;//打开批量修改的开关
            System.Threading.Thread.Sleep(200);
            foreach (UnitRegistrationClass mUnitCode in UnitRegistrationList)
            {
                Common.SendDataList.Add(DecryptureType(mUnitCode.mRC));
            }
            System.Threading.Thread.Sleep(200);//等待最后一个指令发送完毕
            NetCommunicate.ByteBuffer.SplicingCodeStatus = false;//关闭批量修改的开关
        }
        /// <summary>
        /// 重新生成指令
        /// </summary>
        /// <param name="mRC"></param>
        private string DecryptureType(string mRC)
        {
            string sendData = mRC;
            try
            {
                string mProtrcolHead = "";
                string mDeviceID = "";
                string mData = "";
                string sendCRCEnd = "";
                mProtrcolHead = mRC.Substring(0, "001205000001050001".Length);
                mDeviceID = mRC.Substring("001205000001050001".Length, "03D8C9".Length);
                mData = mRC.Substring("00120500000105000103D8C9".Length, "0055CE002C2100D3A6007F2D".Length);
                sendCRCEnd = mRC.Substring("00120500000105000103D8C90055CE002C2100D3A6007F2D".Length, "FCFC".Length);

                string str = mData.Substring(0, 6);
                int Length = Convert.ToInt32(mDeviceID, 16) - Convert.ToInt32(str, 16) + Convert.ToInt32(mDeviceID.Substring(1, 1), 16);
                str = Convert.ToString(Convert.ToInt32(Length), 16).PadLeft(4, '0').ToUpper();
                string str1 = mData.Substring(6, 6);
                int Volume = Convert.ToInt32(mDeviceID, 16) - Convert.ToInt32(str1, 16) + Convert.ToInt32(mDeviceID.Substring(5, 1), 16);
                str1 = Convert.ToString(Convert.ToInt32(Volume), 16).PadLeft(4, '0').ToUpper();
                string str2 = mData.Substring(12, 6);
                int Range = Convert.ToInt32(mDeviceID, 16) - Convert.ToInt32(str2, 16) + Convert.ToInt32(mDeviceID.Substring(4, 1), 16);
                str2 = Convert.ToString(Convert.ToInt32(Range), 16).PadLeft(4, '0').ToUpper();
                string str3 = mData.Substring(18, 6);
                int Sensitivity = Convert.ToInt32(mDeviceID, 16) - Convert.ToInt32(str3, 16);
                str3 = Convert.ToString(Convert.ToInt32(Sensitivity), 16).PadLeft(4, '0').ToUpper();
                //重新组合指令
                mData = str + str1 + str2 + str3;

                //确定字节转换
                string byteData_CM = mDeviceID.Substring(0, 2);
                string byteData_1 = byteData_CM + mDeviceID.Substring(2, 2);
                string byteData_2 = byteData_CM + mDeviceID.Substring(4, 2);
                int length_01 = Convert.ToInt32(byteData_1, 16);
                int length_02 = Convert.ToInt32(byteData_2, 16);
                if (length_01 < length_02)
                {
                    int num1 = Convert.ToInt32(byteData_1, 16) - (Convert.ToInt32(byteData_2, 16) - 256);
                    mDeviceID = Convert.ToString(Convert.ToInt32(num1), 16).PadLeft(2, '0').ToUpper();
                }
                else
                {
                    int num1 = Convert.ToInt32(byteData_1, 16) - Convert.ToInt32(byteData_2, 16);
                    mDeviceID = Convert.ToString(Convert.ToInt32(num1), 16).PadLeft(2, '0').ToUpper();
                }
                //拼接指令发送
                sendData = mProtrcolHead + mDeviceID + mData + sendCRCEnd;
            }
            catch
            {
                return mRC;
            }
            return sendData;
        }
        /// <summary>
        /// 文件操作
        /// </summary>
        class FilesCodeINI
        {
            [System.Runtime.InteropServices.DllImportAttribute("kernel32")]
            private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

            [System.Runtime.InteropServices.DllImportAttribute("kernel32")]
            private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

            //写INI
            public void INIWrite(string section, string key, string value, string path)
            {
                WritePrivateProfileString(section, key, value, path);
            }
            //读INI
            public string INIRead(string section, string key, string path)
            {
                System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
                int i = GetPrivateProfileString(section, key, "", temp, 255, path);
                return temp.ToString();
            }
            //删除INI
            public void INIDelete(string FilePath)
            {
                System.IO.File.Delete(FilePath);
            }
        }
        #endregion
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
            this.Btn_GetCode = new System.Windows.Forms.Button();
            this.Btn_ExCode = new System.Windows.Forms.Button();
            this.Btn_SetCode = new System.Windows.Forms.Button();
            this.UnitCodeList = new System.Windows.Forms.ListView();
            this.Code_ID = new System.Windows.Forms.ColumnHeader();
            this.Code_SER = new System.Windows.Forms.ColumnHeader();
            this.Code_RC = new System.Windows.Forms.ColumnHeader();
            this.Btn_ImportCode = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Btn_GetCode
            // 
            this.Btn_GetCode.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Btn_GetCode.Location = new System.Drawing.Point(122, 368);
            this.Btn_GetCode.Name = "Btn_GetCode";
            this.Btn_GetCode.Size = new System.Drawing.Size(173, 38);
            this.Btn_GetCode.TabIndex = 0;
            this.Btn_GetCode.Text = "获取序列号";
            this.Btn_GetCode.UseVisualStyleBackColor = true;
            this.Btn_GetCode.Click += new System.EventHandler(this.Btn_GetCode_Click);
            // 
            // Btn_ExCode
            // 
            this.Btn_ExCode.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Btn_ExCode.Location = new System.Drawing.Point(301, 368);
            this.Btn_ExCode.Name = "Btn_ExCode";
            this.Btn_ExCode.Size = new System.Drawing.Size(173, 38);
            this.Btn_ExCode.TabIndex = 1;
            this.Btn_ExCode.Text = "导出序列号";
            this.Btn_ExCode.UseVisualStyleBackColor = true;
            this.Btn_ExCode.Click += new System.EventHandler(this.Btn_ExCode_Click);
            // 
            // Btn_SetCode
            // 
            this.Btn_SetCode.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Btn_SetCode.Location = new System.Drawing.Point(659, 368);
            this.Btn_SetCode.Name = "Btn_SetCode";
            this.Btn_SetCode.Size = new System.Drawing.Size(173, 38);
            this.Btn_SetCode.TabIndex = 2;
            this.Btn_SetCode.Text = "开始注册";
            this.Btn_SetCode.UseVisualStyleBackColor = true;
            this.Btn_SetCode.Click += new System.EventHandler(this.Btn_SetCode_Click);
            // 
            // UnitCodeList
            // 
            this.UnitCodeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Code_ID,
            this.Code_SER,
            this.Code_RC});
            this.UnitCodeList.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.UnitCodeList.FullRowSelect = true;
            this.UnitCodeList.GridLines = true;
            this.UnitCodeList.HideSelection = false;
            this.UnitCodeList.Location = new System.Drawing.Point(12, 12);
            this.UnitCodeList.MultiSelect = false;
            this.UnitCodeList.Name = "UnitCodeList";
            this.UnitCodeList.Size = new System.Drawing.Size(820, 348);
            this.UnitCodeList.TabIndex = 3;
            this.UnitCodeList.UseCompatibleStateImageBehavior = false;
            this.UnitCodeList.View = System.Windows.Forms.View.Details;
            // 
            // Code_ID
            // 
            this.Code_ID.Text = "ID";
            this.Code_ID.Width = 63;
            // 
            // Code_SER
            // 
            this.Code_SER.Text = "序列号";
            this.Code_SER.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Code_SER.Width = 366;
            // 
            // Code_RC
            // 
            this.Code_RC.Text = "注册码";
            this.Code_RC.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Code_RC.Width = 385;
            // 
            // Btn_ImportCode
            // 
            this.Btn_ImportCode.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Btn_ImportCode.Location = new System.Drawing.Point(480, 368);
            this.Btn_ImportCode.Name = "Btn_ImportCode";
            this.Btn_ImportCode.Size = new System.Drawing.Size(173, 38);
            this.Btn_ImportCode.TabIndex = 4;
            this.Btn_ImportCode.Text = "导入注册码";
            this.Btn_ImportCode.UseVisualStyleBackColor = true;
            this.Btn_ImportCode.Click += new System.EventHandler(this.Btn_ImportCode_Click);
            // 
            // UnitRegistrationUpgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(844, 413);
            this.Controls.Add(this.Btn_ImportCode);
            this.Controls.Add(this.UnitCodeList);
            this.Controls.Add(this.Btn_SetCode);
            this.Controls.Add(this.Btn_ExCode);
            this.Controls.Add(this.Btn_GetCode);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnitRegistrationUpgrade";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "单元功能注册";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
