/*
 * Lets the user pick two colours for microphone states, status 0 labelled online and status 1
 * labelled request-to-speak, from seven named System.Drawing colours. The constructor that takes a
 * DrawRectangle preloads each combo box from Code.Common.MicroDefinitionStatusesData for that
 * rectangle's MicID, falling back to fixed defaults. Both combo boxes are owner-drawn with a
 * colour swatch beside each name. Confirming replaces every stored entry for each ID in
 * Code.Common.SelectTheMicrophoneID with two fresh entries, one per status. InitList reads
 * m_DrawRectangle, which only the two-argument constructor sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Code;

namespace DrawTools
{
    public class CustomStatusIcon : Form
    {
        public CustomStatusIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Translation is applied right after InitializeComponent, and m_DrawRectangle is stored
        /// before InitList because AnalyticalStatus reads its MicID.
        /// </summary>
        public CustomStatusIcon(DrawRectangle o, Code.RootNodeSingle root)
        {
            InitializeComponent();

            Code.LanguageHelper.SetLang(Code.LanguageHelper.LANG, this, this.GetType(), false);
            ShowIcon = false;

            m_DrawRectangle = o;
            m_RootNode = root;
            InitList();
        }

        
        private Code.RootNodeSingle m_RootNode;

        public void InitList()
        {
            ColorCmb_Init(ColorList_1, AnalyticalStatus(0));
            ColorCmb_Init(ColorList_2, AnalyticalStatus(1));
        }

        /// <summary>
        /// Returns the first stored setting matching this rectangle's MicID and the given status.
        /// With no match it returns DeepSkyBlue for status 0, Lime for status 1, and an empty
        /// string for any other status.
        /// </summary>
        private string AnalyticalStatus(int Status)
        {
            for (int i = 0; i < Code.Common.MicroDefinitionStatusesData.Count; ++i)
            {
                var item = Code.Common.MicroDefinitionStatusesData[i];
                if (item.MicID == m_DrawRectangle.MicID && item.MicStatus == Status)
                {
                    return item.MicStatusSetting;
                }
            }
            string s = "";
            switch (Status)
            {
                case 0:
                    s = "DeepSkyBlue";
                    break;
                case 1:
                    s = "Lime";
                    break;
            }
            return s;
        }

        /// <summary>
        /// Reflection yields the public static Color properties, and only the seven listed names
        /// are kept, in whatever order reflection returns them. Setting Text on a DropDownList
        /// selects the item with that name. The OK handler calls SelectedItem.ToString(), so each
        /// combo box needs a selection before it is confirmed.
        /// </summary>
        public void ColorCmb_Init(ComboBox cmb, string InitColor)
        {
            cmb.DrawMode = DrawMode.OwnerDrawFixed;
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.DrawItem += new DrawItemEventHandler(cmb_DrawItem);
            PropertyInfo[] infos = typeof(Color).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public);
            foreach (var propertyInfo in infos)
            {
                if (propertyInfo.Name == "Yellow" ||
                    propertyInfo.Name == "White" ||
                    propertyInfo.Name == "Lime" ||
                    propertyInfo.Name == "HotPink" ||
                    propertyInfo.Name == "BlueViolet" ||
                    propertyInfo.Name == "DeepSkyBlue" ||
                    propertyInfo.Name == "RoyalBlue")
                {
                    cmb.Items.Add(propertyInfo.Name);
                }
            }
            cmb.Text = InitColor;
        }

        /// <summary>
        /// The item bounds are shrunk by 2 pixels on each side, a 40-pixel-wide swatch is outlined
        /// and filled, and the colour name starts 50 pixels in. A negative index, meaning no item,
        /// gets only background and focus drawing.
        /// </summary>
        private void cmb_DrawItem(object sender, DrawItemEventArgs e)
        {//重绘事件
            e.DrawBackground();
            e.DrawFocusRectangle();
            if (e.Index < 0)
                return;
            ComboBox cmb = (ComboBox)sender;
            string colorName = cmb.Items[e.Index].ToString();
            Color clr = Color.FromName(colorName);
            SolidBrush sm = new SolidBrush(clr);
            Graphics g = e.Graphics;
            Rectangle rect = e.Bounds;
            rect.Inflate(-2, -2);
            Rectangle fillrect = new Rectangle(rect.Location, new Size(40, rect.Height));
            g.DrawRectangle(new Pen(e.ForeColor), fillrect);
            g.FillRectangle(sm, fillrect);
            g.DrawString(clr.Name, new Font("宋体", 9), new SolidBrush(e.ForeColor), rect.X + 50, rect.Y);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The removal pass runs first so that the append pass leaves exactly two entries per
        /// selected ID, one for status 0 and one for status 1.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Code.Common.SelectTheMicrophoneID.Count; ++i)
            {
                for (int z = 0; z < Code.Common.MicroDefinitionStatusesData.Count; ++z)
                {
                    var item = Code.Common.MicroDefinitionStatusesData[z];
                    if (item.MicID == Code.Common.SelectTheMicrophoneID[i])
                    {
                        Code.Common.MicroDefinitionStatusesData.Remove(item);
                        // Remove shifts later items down one slot, so z is stepped back to recheck
                        // the item that now sits at z.
                        z--;
                    }
                }
            }
            for (int i = 0; i < Code.Common.SelectTheMicrophoneID.Count; ++i)
            {
                MicroDefinitionStatus m_Item1 = new MicroDefinitionStatus();
                m_Item1.MicID = Code.Common.SelectTheMicrophoneID[i];
                m_Item1.MicStatus = 0;
                m_Item1.MicStatusSetting = ColorList_1.SelectedItem.ToString();
                Code.Common.MicroDefinitionStatusesData.Add(m_Item1);

                MicroDefinitionStatus m_Item2 = new MicroDefinitionStatus();
                m_Item2.MicID = Code.Common.SelectTheMicrophoneID[i];
                m_Item2.MicStatus = 1;
                m_Item2.MicStatusSetting = ColorList_2.SelectedItem.ToString();
                Code.Common.MicroDefinitionStatusesData.Add(m_Item2);
            }
            this.Close();
        }

        private DrawRectangle m_DrawRectangle = null;
        private List<string> ListString = new List<string>();

        private System.ComponentModel.IContainer components = null;
        private Label label2;
        private ComboBox ColorList_1;
        private ComboBox ColorList_2;
        private Label label3;
        private Button button1;
        private Button button2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.ColorList_1 = new System.Windows.Forms.ComboBox();
            this.ColorList_2 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 25);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "在线状态";
            // 
            // ColorList_1
            // 
            this.ColorList_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColorList_1.FormattingEnabled = true;
            this.ColorList_1.Location = new System.Drawing.Point(154, 20);
            this.ColorList_1.Margin = new System.Windows.Forms.Padding(2);
            this.ColorList_1.Name = "ColorList_1";
            this.ColorList_1.Size = new System.Drawing.Size(158, 20);
            this.ColorList_1.TabIndex = 3;
            // 
            // ColorList_2
            // 
            this.ColorList_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColorList_2.FormattingEnabled = true;
            this.ColorList_2.Location = new System.Drawing.Point(154, 59);
            this.ColorList_2.Margin = new System.Windows.Forms.Padding(2);
            this.ColorList_2.Name = "ColorList_2";
            this.ColorList_2.Size = new System.Drawing.Size(158, 20);
            this.ColorList_2.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 65);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "申请发言状态";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.button1.ForeColor = System.Drawing.Color.Red;
            this.button1.Location = new System.Drawing.Point(241, 109);
            this.button1.Margin = new System.Windows.Forms.Padding(2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(70, 25);
            this.button1.TabIndex = 8;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button2.Location = new System.Drawing.Point(167, 109);
            this.button2.Margin = new System.Windows.Forms.Padding(2);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(70, 25);
            this.button2.TabIndex = 9;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // CustomStatusIcon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(323, 145);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.ColorList_2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ColorList_1);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomStatusIcon";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
