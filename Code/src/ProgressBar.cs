/*
 * A topmost dialog with no control box that shows save progress. Its Load handler sets IsOK. After
 * that, callers set the maximum and advance the bar one unit per call, because Step is 1.
 */
using System;
using System.Windows.Forms;

namespace Code
{
    /// <summary>
    /// 保存进度窗口（DigSqlite保存时显示）：窗口加载完成后IsOK为true，之后设最大值并逐步前进
    /// </summary>
    public class ProgressBar : Form
    {
        private System.Windows.Forms.ProgressBar progressBar1;

        /// <summary>
        /// 窗口是否初始化完成
        /// </summary>
        public volatile bool IsOK = false;

        public ProgressBar()
        {
            InitializeComponent();
        }

        private void ProgressBar_Load(object sender, EventArgs e)
        {
            // IsOK is volatile, so another thread polling it sees this write once the form has
            // loaded.
            IsOK = true;
        }

        /// <summary>
        /// 设置进度条最大值
        /// </summary>
        public void SetBarMaxValue(int max)
        {
            progressBar1.Maximum = max;
            // Value is reset so a reused dialog starts empty. For example, with max 4, four
            // BarPerformStep calls fill the bar.
            progressBar1.Value = 0;
        }

        /// <summary>
        /// 进度条前进一步
        /// </summary>
        public void BarPerformStep()
        {
            progressBar1.PerformStep();
            progressBar1.Update();
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(360, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 0;
            // 
            // ProgressBar
            // 
            this.ClientSize = new System.Drawing.Size(384, 47);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProgressBar";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ProgressBar_Load);
            this.ResumeLayout(false);
        }
    }
}
