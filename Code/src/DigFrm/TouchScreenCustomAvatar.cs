/*
 * Lets the user replace any of the nine avatars held in UnitManagement.AvatarListImage and
 * Common.AvatarImageClassData, restore the built-in set, or queue a resend to every touch-screen
 * unit. A mouse press on a picture sets selected before the shared context menu opens, so the
 * change handler knows which index to replace. The chosen file is scaled to the image list size,
 * saved as a PNG in the Built-in-avatar folder and put into the list at that index. Restore walks
 * the avatar records, deletes each custom file and reloads through UnitArt.Load. Sync only queues
 * commands in Common.SendDataList, which MyNetClient's send threads later deliver.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Code;

namespace Code.DigFrm
{
    /// <summary>
    /// 自定义头像：9 个头像（触屏单元管理的头像 0..8），右键“更换图片”换成自选图片
    /// （存为 Built-in-avatar\custom&lt;n&gt;.png），“恢复出厂”换回内置头像，
    /// “同步所有头像”把每个单元的头像（连同姓名、国家）重新发给单元
    /// </summary>
    public class TouchScreenCustomAvatar : Form
    {
        private Label labelTips;
        private GroupBox groupBoxAvatar;
        /// <summary>
        /// The index in this array is the avatar index used for AvatarListImage.Images and
        /// Common.AvatarImageClassData, so the three must stay in the same order.
        /// </summary>
        private PictureBox[] pictures = new PictureBox[9];
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem itemChange;
        private Button btnRestore;
        private Button btnSync;
        //右键选中的头像，-1 为未选中
        private int selected = -1;

        /// <summary>
        /// InitializeComponent must run first because it creates the nine PictureBoxes, and
        /// UnitArt.Load must run before ShowAvatars, which reads Images[0] to Images[8].
        /// </summary>
        public TouchScreenCustomAvatar()
        {
            InitializeComponent();
            UnitArt.Load();
            ShowAvatars();
        }

        private void ShowAvatars()
        {
            for (int i = 0; i < pictures.Length; i++)
            {
                pictures[i].Image = UnitManagement.AvatarListImage.Images[i];
                // The selected picture gets a 3D border; with selected at -1, every picture gets
                // the single border.
                pictures[i].BorderStyle = i == selected ? BorderStyle.Fixed3D : BorderStyle.FixedSingle;
            }
        }

        private void picture_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button sets the selection, so a right click selects the picture before its
            // context menu appears.
            selected = Array.IndexOf(pictures, sender);
            ShowAvatars();
        }

        private void groupBoxAvatar_MouseDown(object sender, MouseEventArgs e)
        {
            // A press on the group box outside the pictures clears the selection, so choosing the
            // menu item there shows the not-selected tip.
            selected = -1;
            ShowAvatars();
        }

        //更换图片
        private void itemChange_Click(object sender, EventArgs e)
        {
            if (selected < 0)
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("未选中要设置的内容"), "Tip");
                return;
            }
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = LanguageSwitching.ObtainTranslation("请选择文件");
            dlg.Filter = "(*.jpg;*.jpeg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp";
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Image image;
            try
            {
                image = Image.FromFile(dlg.FileName);
            }
            catch (Exception ex) when (ex is OutOfMemoryException || ex is ArgumentException)
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("不支持该类型文件！"), "Tip");
                return;
            }
            AvatarImageClass avatar = Common.AvatarImageClassData[selected];
            // AvatarDefault 0 marks a custom image, and btnRestore_Click uses it to find which
            // files to delete; for selected 3 the file is custom3.png.
            avatar.ImageName = "custom" + selected + ".png";
            avatar.AvatarDefault = 0;
            // Scaling to the image list's ImageSize keeps all nine avatars the same size.
            using (Bitmap scaled = new Bitmap(image, UnitManagement.AvatarListImage.ImageSize))
            {
                scaled.Save(Path.Combine(UnitArt.Folder("Built-in-avatar"), avatar.ImageName), System.Drawing.Imaging.ImageFormat.Png);
                UnitManagement.AvatarListImage.Images[selected] = scaled;
            }
            // Image.FromFile keeps the source file open until the image is disposed.
            image.Dispose();
            ShowAvatars();
        }

        //恢复出厂：删除自选图片，换回内置头像
        private void btnRestore_Click(object sender, EventArgs e)
        {
            foreach (AvatarImageClass avatar in Common.AvatarImageClassData)
            {
                // Only records marked custom are touched: the file is deleted and the name is set
                // back to AvatarImageID plus .jpg, so an ID of 5 gives 5.jpg.
                if (avatar.AvatarDefault == 0)
                {
                    File.Delete(Path.Combine(UnitArt.Folder("Built-in-avatar"), avatar.ImageName));
                    avatar.ImageName = avatar.AvatarImageID + ".jpg";
                    avatar.AvatarDefault = 1;
                }
            }
            //重新读入
            UnitManagement.AvatarListImage.Images.Clear();
            UnitArt.Load();
            ShowAvatars();
        }

        //同步所有头像：每个单元一条显示指令（头像、国家、姓名）
        private void btnSync_Click(object sender, EventArgs e)
        {
            // MyNetClient sets Common.ConnectionStatus on connect and recomputes it on disconnect.
            if (!Common.ConnectionStatus)
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }
            foreach (TouchScreenManagement unit in Common.TouchScreenManagementData)
            {
                // Each unit gets one entry built from its MicID; the entries are sent later by
                // MyNetClient's send loop, so the message below confirms only that they were
                // queued.
                Common.SendDataList.Add(Common.GenerateSpecifiedCode(unit.MicID.ToString()));
            }
            MessageBox.Show(LanguageSwitching.ObtainTranslation("操作已完成！"), "Tip");
        }

        /// <summary>
        /// Pictures are placed five per row, 86 pixels apart horizontally and 90 vertically, so
        /// picture 7 sits at (184, 112); the pictures and the group box share contextMenu.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTips = new Label();
            this.groupBoxAvatar = new GroupBox();
            this.contextMenu = new ContextMenuStrip();
            this.itemChange = new ToolStripMenuItem();
            this.btnRestore = new Button();
            this.btnSync = new Button();
            this.groupBoxAvatar.SuspendLayout();
            this.SuspendLayout();
            // labelTips
            this.labelTips.AutoSize = true;
            this.labelTips.Location = new Point(12, 12);
            this.labelTips.Text = LanguageSwitching.ObtainTranslation("Tips：") + " " + LanguageSwitching.ObtainTranslation("单击右键进行照片管理");
            // contextMenu
            this.itemChange.Text = LanguageSwitching.ObtainTranslation("更换图片");
            this.itemChange.Click += new EventHandler(this.itemChange_Click);
            this.contextMenu.Items.Add(this.itemChange);
            // groupBoxAvatar：头像 0..8，每行 5 个
            for (int i = 0; i < pictures.Length; i++)
            {
                PictureBox picture = new PictureBox();
                picture.Location = new Point(12 + (i % 5) * 86, 22 + (i / 5) * 90);
                picture.Size = new Size(72, 78);
                picture.SizeMode = PictureBoxSizeMode.CenterImage;
                picture.ContextMenuStrip = this.contextMenu;
                picture.MouseDown += new MouseEventHandler(this.picture_MouseDown);
                this.pictures[i] = picture;
                this.groupBoxAvatar.Controls.Add(picture);
            }
            this.groupBoxAvatar.Location = new Point(12, 36);
            this.groupBoxAvatar.Size = new Size(444, 206);
            this.groupBoxAvatar.Text = LanguageSwitching.ObtainTranslation("照片编辑区：");
            this.groupBoxAvatar.ContextMenuStrip = this.contextMenu;
            this.groupBoxAvatar.MouseDown += new MouseEventHandler(this.groupBoxAvatar_MouseDown);
            // btnRestore
            this.btnRestore.Location = new Point(226, 254);
            this.btnRestore.Size = new Size(110, 32);
            this.btnRestore.Text = LanguageSwitching.ObtainTranslation("恢复出厂");
            this.btnRestore.Click += new EventHandler(this.btnRestore_Click);
            // btnSync
            this.btnSync.Location = new Point(346, 254);
            this.btnSync.Size = new Size(110, 32);
            this.btnSync.Text = LanguageSwitching.ObtainTranslation("同步所有头像");
            this.btnSync.Click += new EventHandler(this.btnSync_Click);
            // TouchScreenCustomAvatar
            this.ClientSize = new Size(468, 298);
            this.Controls.Add(this.labelTips);
            this.Controls.Add(this.groupBoxAvatar);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.btnSync);
            this.Font = new Font("Arial", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = LanguageSwitching.ObtainTranslation("自定义头像");
            this.groupBoxAvatar.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
