/*
 * Shows and edits one background image per touch-screen type, chosen with the two radio buttons.
 * TypeName and TypeSize follow radioMAW, and BackgroundFile is derived from TypeName, so every
 * handler acts on the type that is currently checked. Change scales the chosen file to the type's
 * full size and saves it as PNG, and restore deletes it. Both then call ShowBackground, which
 * redraws a scaled preview or leaves the box empty so its SteelBlue back color shows.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Code;

namespace Code.DigFrm
{
    /// <summary>
    /// 自定义背景：两种触屏单元（MAW 800*424、DMD 480*647）各一张背景图。
    /// “更换背景”选一张图片（按该类型的尺寸存为 Custom-background\&lt;类型&gt;.png），
    /// “恢复出厂”删除自选图片，回到默认背景颜色
    /// </summary>
    public class TouchScreenCustomBack : Form
    {
        private RadioButton radioMAW;
        private RadioButton radioDMD;
        private PictureBox pictureBack;
        private Button btnChange;
        private Button btnRestore;

        public TouchScreenCustomBack()
        {
            InitializeComponent();
            ShowBackground();
        }

        //当前类型与其尺寸
        private string TypeName { get { return radioMAW.Checked ? "MAW" : "DMD"; } }
        private Size TypeSize { get { return radioMAW.Checked ? new Size(800, 424) : new Size(480, 647); } }

        /// <summary>
        /// 当前类型的背景图文件
        /// </summary>
        public string BackgroundFile { get { return Path.Combine(UnitArt.Folder("Custom-background"), TypeName + ".png"); } }

        //预览：按类型的宽高比缩小；没有自选图片时为默认背景颜色
        private void ShowBackground()
        {
            Size size = TypeSize;
            // Both sides are scaled by 240/647 with integer division: MAW 800*424 gives 296*157,
            // and DMD 480*647 gives 178*240.
            pictureBack.Size = new Size(size.Width * 240 / 647, size.Height * 240 / 647);
            // The old preview bitmap is disposed before it is replaced.
            pictureBack.Image?.Dispose();
            pictureBack.Image = null;
            if (File.Exists(BackgroundFile))
            {
                // The preview is a new Bitmap copy and the loaded image is disposed at once, so
                // the file is not held open and can later be overwritten or deleted.
                using (Image image = Image.FromFile(BackgroundFile))
                {
                    pictureBack.Image = new Bitmap(image, pictureBack.Size);
                }
            }
        }

        /// <summary>
        /// Only radioMAW subscribes to this handler. Because the two radio buttons share a
        /// container, its Checked value changes whenever either one is clicked, so this one handler
        /// covers both.
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            ShowBackground();
        }

        //更换背景
        private void btnChange_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = LanguageSwitching.ObtainTranslation("请选择文件");
            dlg.Filter = "(*.jpg;*.jpeg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp";
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                using (Image image = Image.FromFile(dlg.FileName))
                using (Bitmap scaled = new Bitmap(image, TypeSize))
                {
                    // CreateDirectory does nothing when the folder already exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(BackgroundFile));
                    scaled.Save(BackgroundFile, System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            catch (Exception ex) when (ex is OutOfMemoryException || ex is ArgumentException)
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("不支持该类型文件！"), "Tip");
                return;
            }
            ShowBackground();
        }

        //恢复出厂
        private void btnRestore_Click(object sender, EventArgs e)
        {
            // File.Delete raises no error when the file is absent, so restoring with no custom
            // image just redraws the default color.
            File.Delete(BackgroundFile);
            ShowBackground();
        }

        private void InitializeComponent()
        {
            this.radioMAW = new RadioButton();
            this.radioDMD = new RadioButton();
            this.pictureBack = new PictureBox();
            this.btnChange = new Button();
            this.btnRestore = new Button();
            this.SuspendLayout();
            // radioMAW
            this.radioMAW.AutoSize = true;
            this.radioMAW.Checked = true;
            this.radioMAW.Location = new Point(12, 12);
            this.radioMAW.Text = LanguageSwitching.ObtainTranslation("MAW类型(800*424)");
            this.radioMAW.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            // radioDMD
            this.radioDMD.AutoSize = true;
            this.radioDMD.Location = new Point(200, 12);
            this.radioDMD.Text = LanguageSwitching.ObtainTranslation("DMD类型(480*647)");
            // pictureBack
            this.pictureBack.BackColor = Color.SteelBlue;
            this.pictureBack.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBack.Location = new Point(12, 42);
            // btnChange
            this.btnChange.Location = new Point(330, 300);
            this.btnChange.Size = new Size(100, 32);
            this.btnChange.Text = LanguageSwitching.ObtainTranslation("更换背景");
            this.btnChange.Click += new EventHandler(this.btnChange_Click);
            // btnRestore
            this.btnRestore.Location = new Point(220, 300);
            this.btnRestore.Size = new Size(100, 32);
            this.btnRestore.Text = LanguageSwitching.ObtainTranslation("恢复出厂");
            this.btnRestore.Click += new EventHandler(this.btnRestore_Click);
            // TouchScreenCustomBack
            this.ClientSize = new Size(442, 344);
            this.Controls.Add(this.radioMAW);
            this.Controls.Add(this.radioDMD);
            this.Controls.Add(this.pictureBack);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.btnRestore);
            this.Font = new Font("Arial", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = LanguageSwitching.ObtainTranslation("自定义背景");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
