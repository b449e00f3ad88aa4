/*
 * A modal dialog for editing the text, font name, size, bold, italic and underline style, color
 * and vertical flag of text shapes. Load fills the font list from the installed fonts and the
 * sizes 1 to 32, and copies in the values of the shape when exactly one item is selected. Each
 * change to the text, size or font name calls Refresh, which raises Paint; the Paint handler
 * rebuilds _font, fontName and fonSize and redraws the preview label, so those fields are only
 * current after a paint. OK writes the values to every selected DrawText, and a color pick is
 * applied to the shape at once and undone by Cancel.
 */
using System;
using System.Drawing.Text;
using System.Windows.Forms;
using Code;
using System.Drawing;

namespace DrawTools
{
	internal class TextDialog : Form
    {
		/// <summary>
		/// The shape the dialog was opened for. It is null with the parameterless constructor, and
		/// then OK updates no shapes and a picked color goes only to _color.
		/// </summary>
		private DrawText textObject = null;

		private string _text;
		private Font _font;
		
		/// <summary>
		/// fontName and fonSize are set by the Paint handler from the combo boxes, and OK reads
		/// them, so they hold the last painted values.
		/// </summary>
		private string fontName;
		private int fonSize;
		/// <summary>
		/// nStyle is the sum of nblod (1), nItalic (2) and nUnderLine (4). These match the Bold,
		/// Italic and Underline bits of FontStyle, so bold plus underline gives 5, which casts to
		/// Bold | Underline.
		/// </summary>
		private int nStyle;
		private int nblod;
		private int nItalic;
		private int nUnderLine;
		
		private Color _color;

		/// <summary>
		/// oldcolor keeps the color from before the first pick in this session. IsChangeColor
		/// records that a pick happened, so Cancel knows whether to restore it.
		/// </summary>
		private Color oldcolor;
		private bool IsChangeColor = false;
        private bool isVertical;

		#region 字体类型选择按钮点击判断
		/// <summary>
		/// Toggle state of the bold, italic and underline buttons. Each click flips its flag and
		/// sets the matching part of nStyle.
		/// </summary>
		private bool isClick=false;
		private bool isClick2 = false;
		private bool isClick3 = false;
        #endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtTheText;
		private System.Windows.Forms.FontDialog dlgFont;
		private Button btnOK;
		private Button btnCancel;
		private ComboBox comBoxFontName;
		private ComboBox comBoxFontSize;
		private Button btnBlod;
		private Button btnItalic;
		private Button btnUnderline;
		private Button btnColor;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private Label labelFont;
        private CheckBox chkBoxVerticalText;

        public TextDialog()
		{
			InitializeComponent();
			LanguageHelper.SetLang(LanguageHelper.LANG, this, this.GetType(), false);
		}

		public TextDialog(DrawText o) : this()
		{
			textObject = o;
		}
		

		#region 属性方法
        public string TheText
		{
			get{return _text;}
			set{_text=value;}
		}

		public Font TheFont
        {
			get { return _font; }
			set { _font = value; }
        }

		public Color TheColor
        {
			get{return _color;}
			set{_color=value;}
        }

		public int FontSyle
        {
			get { return nStyle; }
			set { nStyle = value; }
        }

        #region 垂直属性
		public bool ShowVertical
        {
			get { return isVertical; }
			set { isVertical = value; }
        }
        #endregion
		#endregion

        /// <summary>
        /// Defaults are black text and the text box's font. The size list is fixed at 1 to 32, so
        /// the Paint handler always parses a whole number.
        /// </summary>
        private void TextDialog_Load(object sender, EventArgs e)
        {
            _color = Color.Black;
			_font = txtTheText.Font;
			_text = "";
			
			InstalledFontCollection fonts = new InstalledFontCollection();
			foreach (FontFamily family in fonts.Families)
			{
				comBoxFontName.Items.Add(family.Name);
			}
			comBoxFontName.Text = "Arial";

			for (int i = 1; i < 33; i++)
			{
				comBoxFontSize.Items.Add(i);
			}
			comBoxFontSize.Text = "16";
			
			// The shape's own values are loaded only when exactly one item is selected. Otherwise
			// the defaults Arial, 16 and black stay. Setting the combo texts raises the handlers
			// that call Refresh, and that keeps the preview in step.
			if (textObject != null && textObject.ParentControl.drawAreaDoc.GraphicsList.SelectionCount == 1)
            {
				this.txtTheText.Text = textObject.text;
				this.comBoxFontName.Text = textObject.fonName;
				int fonSize =(int) textObject.fonSize;
				this.nStyle = this.textObject.nStyle;
				this._color = this.textObject.Color;
				this.comBoxFontSize.Text = fonSize.ToString();

                #region 垂直属性
                this.chkBoxVerticalText.Checked = this.textObject.isVertical;
                #endregion
            }
		}

        /// <summary>
        /// Makes the text read-only, so the dialog can then change only formatting.
        /// </summary>
        public void SetDynamicUI()
        {
            txtTheText.ReadOnly = true;
        }

        // set the properties when the OK button is pressed
        #region 确定按钮（OK）
		private void btnOK_Click(object sender, EventArgs e)
        {
			#region 文字为空时的释义
            // For blank or whitespace-only text, setting DialogResult to None keeps the dialog
            // open even though btnOK is set to OK. The box is then reset to the shape's current
            // text.
            if (txtTheText.Text.Trim().Length <= 0)
            {
                MessageBox.Show(LanguageHelper.get("text_dialog_text_not_empty"));
                this.DialogResult = DialogResult.None;
                if (textObject != null)
                {
                    txtTheText.Text = textObject.text;
                }
                return;
            }
            #endregion


            #region 文本属性（字体类型、垂直属性和文本大小

            this._text = txtTheText.Text;

            #region 垂直属性
            this.ShowVertical = this.chkBoxVerticalText.Checked;
            #endregion

            #endregion

            #region 只管选中图形的文字属性

            // Each selected DrawText gets the same font, name, size, color, text, style and
            // vertical flag. The values come from the last Paint, not from a fresh read of the
            // combo boxes.
            if (textObject != null)
            {
                // Only selected items that are DrawText are updated; other types are skipped.
                foreach (object item in textObject.ParentControl.drawAreaDoc.GraphicsList.Selection)
                {
                    DrawText pointObject = item as DrawText;
                    if (pointObject != null && pointObject.Selected)
                    {
                        pointObject.fon = _font;
                        pointObject.fonName = this.fontName;
                        pointObject.fonSize = this.fonSize;
                        pointObject.Color = _color;
                        pointObject.text = _text;
                        pointObject.nStyle = nStyle;

                        #region 垂直属性
                        pointObject.isVertical = this.isVertical;
                        #endregion

                        // The FontSizeList update runs only for multi-line text. The first line,
                        // the part before the first CRLF, is the key that is looked up.
                        if (_text.IndexOf("\r\n", 0) != -1)
                        {
                            GraphicsList gl = textObject.ParentControl.drawAreaDoc.GraphicsList;
                            for (int index = 0; index < gl.Count; index++)
                            {
                                if (gl[index].Selected)
                                {
                                    textObject.ParentControl.drawAreaDoc.GraphicsList[index].FontSize = fonSize;
                                    int id = textObject.ParentControl.drawAreaDoc.GraphicsList[index].MicID;
                                    string name = _text.Substring(0, _text.IndexOf("\r\n"));
                                    bool bSuccess = false;
                                    // Entries have the form id+name+size. For example,
                                    // "7+Label+12", when the first line is "Label" and fonSize is
                                    // 16, becomes "7+Label+16". Every matching entry is rewritten,
                                    // and entries with fewer than two '+' signs are skipped.
                                    for (int i = 0; i < Code.Common.FontSizeList.Count; i++)
                                    {
                                        string oldFontSize = Code.Common.FontSizeList[i];
                                        int index1 = oldFontSize.IndexOf("+");
                                        int index2 = oldFontSize.IndexOf("+", index1 + 1);
                                        if (index1 != -1 && index2 != -1)
                                        {
                                            string id1 = oldFontSize.Substring(0, index1);
                                            string name1 = oldFontSize.Substring(index1 + 1, index2 - index1 - 1);
                                            string size1 = oldFontSize.Substring(index2 + 1);
                                            if (name == name1)
                                            {
                                                string str = id1 + "+" + name1 + "+" + fonSize.ToString();
                                                Code.Common.FontSizeList[i] = str;
                                                bSuccess = true;
                                            }
                                        }

                                    }
                                    // Raised when no entry's name matched the first line of the
                                    // text, for each selected item in the list.
                                    if (bSuccess == false)
                                    {
                                        MessageBox.Show("error:ID lost");
                                    }
                                }
                            }


                        }
                    }
                }
            }
            #endregion

        }
        #endregion



        private void btnColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            if(cd.ShowDialog() == DialogResult.OK)
            {
                // The original color is saved only on the first pick. After several picks followed
                // by Cancel, the color goes back to the one from before the first pick.
                if (!IsChangeColor)
                {
                    oldcolor = this._color;
                }
                IsChangeColor = true;
                this._color = cd.Color;
                if (textObject != null)
                {
                    // The shape is recolored at once, before OK, which is why Cancel has to undo
                    // it.
                    this.textObject.Color = cd.Color;
                }
            }
            this.Invalidate();
        }

        #region Blod按钮
        private void btnBlod_Click(object sender, EventArgs e)
        {
            isClick = !isClick;
            if (isClick == true)
            {
                this.btnBlod.BackColor = SystemColors.ActiveCaption;
                this.nblod = 1;
            }
            else
            {
                this.btnBlod.BackColor = SystemColors.Control;
                this.nblod = 0;
            }
            // The result is recomputed from all three parts, so the toggles combine in any order.
            // For example, italic then bold gives 2 + 1 = 3.
            this.nStyle = nblod + nItalic + nUnderLine;
            this.Invalidate();
        }


        #endregion

        #region Italic按钮
        private void btnItalic_Click(object sender, EventArgs e)
        {
            isClick2 = !isClick2;
            if (isClick2 == true)
            {
                this.btnItalic.BackColor = SystemColors.ActiveCaption;
                this.nItalic = 2;
            }
            else
            {
                this.btnItalic.BackColor = SystemColors.Control;
                this.nItalic = 0;
            }
            this.nStyle = nblod + nItalic + nUnderLine;
            this.Invalidate();
        }
        #endregion

        #region Underline按钮
        private void btnUnderline_Click(object sender, EventArgs e)
        {
            isClick3 = !isClick3;
            if (isClick3 == true)
            {
                this.btnUnderline.BackColor = SystemColors.ActiveCaption;
                this.nUnderLine = 4;
            }
            else
            {
                this.btnUnderline.BackColor = SystemColors.Control;
                this.nUnderLine = 0;
            }
            this.nStyle = nblod + nItalic + nUnderLine;
            this.Invalidate();
        }
        #endregion

        private void TextDialog_Paint(object sender, PaintEventArgs e)
        {
            #region 字体大小
            // Paint is the single place where the size and name are read from the combos and
            // turned into the fields that OK uses.
            fonSize = Convert.ToInt32(comBoxFontSize.Text);
            if (fonSize < 1)
            {
                fonSize = 1;
            }
            fontName = comBoxFontName.Text;
            #endregion

			#region 字体类型
            // If the font cannot be built, fontName becomes Arial and _font keeps its previous
            // value.
            try
            {
                _font = new Font(fontName, (float)fonSize, (FontStyle)nStyle);
            }
            catch (Exception)
            {
                fontName = "Arial";
            }
			#endregion

            #region 文字预览
            // Centers the preview in groupBox2. For example, a width of 205 and a label width of
            // 41 give a left edge of 82.
            labelFont.Left = (groupBox2.Width - labelFont.Width) / 2;
            labelFont.Top = (groupBox2.Height - labelFont.Height) / 2;
			labelFont.Font = this._font;
            labelFont.Text = txtTheText.Text;

            // When a shape is being edited, its color is used, because btnColor writes picks
            // straight to it.
            if (textObject != null)
            {
                labelFont.ForeColor = textObject.Color;
            }
            else
            {
                labelFont.ForeColor = this._color;
            }
            #endregion
        }

        private void comBoxFontSize_TextChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private void comBoxFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private void txtTheText_TextChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only undoes a color pick. Text, font and style changes are applied only in OK, so
            // there is nothing else to undo.
            if (IsChangeColor)
            {
                IsChangeColor = false;
                _color = oldcolor;
                if (textObject != null)
                {
                    textObject.Color = oldcolor;
                }
            }
        }

        #region 窗体代码生成

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtTheText = new System.Windows.Forms.TextBox();
            this.dlgFont = new System.Windows.Forms.FontDialog();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.comBoxFontName = new System.Windows.Forms.ComboBox();
            this.comBoxFontSize = new System.Windows.Forms.ComboBox();
            this.btnBlod = new System.Windows.Forms.Button();
            this.btnItalic = new System.Windows.Forms.Button();
            this.btnUnderline = new System.Windows.Forms.Button();
            this.btnColor = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkBoxVerticalText = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelFont = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "文本:";
            // 
            // txtTheText
            // 
            this.txtTheText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.txtTheText.Location = new System.Drawing.Point(50, 9);
            this.txtTheText.Name = "txtTheText";
            this.txtTheText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTheText.Size = new System.Drawing.Size(384, 29);
            this.txtTheText.TabIndex = 1;
            this.txtTheText.Text = "文本";
            this.txtTheText.TextChanged += new System.EventHandler(this.txtTheText_TextChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(104, 184);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(113, 37);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(228, 184);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(113, 37);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // comBoxFontName
            // 
            this.comBoxFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBoxFontName.FormattingEnabled = true;
            this.comBoxFontName.Location = new System.Drawing.Point(22, 20);
            this.comBoxFontName.Name = "comBoxFontName";
            this.comBoxFontName.Size = new System.Drawing.Size(108, 20);
            this.comBoxFontName.TabIndex = 6;
            this.comBoxFontName.SelectedIndexChanged += new System.EventHandler(this.comBoxFontName_SelectedIndexChanged);
            // 
            // comBoxFontSize
            // 
            this.comBoxFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBoxFontSize.FormattingEnabled = true;
            this.comBoxFontSize.Location = new System.Drawing.Point(136, 20);
            this.comBoxFontSize.Name = "comBoxFontSize";
            this.comBoxFontSize.Size = new System.Drawing.Size(48, 20);
            this.comBoxFontSize.TabIndex = 7;
            this.comBoxFontSize.TextChanged += new System.EventHandler(this.comBoxFontSize_TextChanged);
            // 
            // btnBlod
            // 
            this.btnBlod.FlatAppearance.BorderColor = System.Drawing.SystemColors.HotTrack;
            this.btnBlod.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnBlod.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnBlod.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBlod.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnBlod.Location = new System.Drawing.Point(22, 46);
            this.btnBlod.Name = "btnBlod";
            this.btnBlod.Size = new System.Drawing.Size(24, 25);
            this.btnBlod.TabIndex = 8;
            this.btnBlod.Text = "B";
            this.btnBlod.UseVisualStyleBackColor = true;
            this.btnBlod.Click += new System.EventHandler(this.btnBlod_Click);
            // 
            // btnItalic
            // 
            this.btnItalic.FlatAppearance.BorderColor = System.Drawing.SystemColors.HotTrack;
            this.btnItalic.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnItalic.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnItalic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnItalic.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Italic);
            this.btnItalic.Location = new System.Drawing.Point(52, 46);
            this.btnItalic.Name = "btnItalic";
            this.btnItalic.Size = new System.Drawing.Size(24, 25);
            this.btnItalic.TabIndex = 9;
            this.btnItalic.Text = "I";
            this.btnItalic.UseVisualStyleBackColor = true;
            this.btnItalic.Click += new System.EventHandler(this.btnItalic_Click);
            // 
            // btnUnderline
            // 
            this.btnUnderline.FlatAppearance.BorderColor = System.Drawing.SystemColors.HotTrack;
            this.btnUnderline.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnUnderline.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnUnderline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUnderline.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Underline);
            this.btnUnderline.Location = new System.Drawing.Point(82, 46);
            this.btnUnderline.Name = "btnUnderline";
            this.btnUnderline.Size = new System.Drawing.Size(24, 25);
            this.btnUnderline.TabIndex = 10;
            this.btnUnderline.Text = "U";
            this.btnUnderline.UseVisualStyleBackColor = true;
            this.btnUnderline.Click += new System.EventHandler(this.btnUnderline_Click);
            // 
            // btnColor
            // 
            this.btnColor.FlatAppearance.BorderColor = System.Drawing.SystemColors.HotTrack;
            this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor.Location = new System.Drawing.Point(112, 46);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(72, 25);
            this.btnColor.TabIndex = 11;
            this.btnColor.Text = "字体颜色";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkBoxVerticalText);
            this.groupBox1.Controls.Add(this.comBoxFontName);
            this.groupBox1.Controls.Add(this.btnColor);
            this.groupBox1.Controls.Add(this.comBoxFontSize);
            this.groupBox1.Controls.Add(this.btnUnderline);
            this.groupBox1.Controls.Add(this.btnBlod);
            this.groupBox1.Controls.Add(this.btnItalic);
            this.groupBox1.Location = new System.Drawing.Point(17, 60);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 106);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "字体设置";
            // 
            // chkBoxVerticalText
            // 
            this.chkBoxVerticalText.AutoSize = true;
            this.chkBoxVerticalText.Location = new System.Drawing.Point(22, 84);
            this.chkBoxVerticalText.Name = "chkBoxVerticalText";
            this.chkBoxVerticalText.Size = new System.Drawing.Size(96, 16);
            this.chkBoxVerticalText.TabIndex = 12;
            this.chkBoxVerticalText.Text = "垂直排列文字";
            this.chkBoxVerticalText.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.labelFont);
            this.groupBox2.Location = new System.Drawing.Point(228, 60);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(205, 106);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "预览";
            // 
            // labelFont
            // 
            this.labelFont.AutoSize = true;
            this.labelFont.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelFont.Location = new System.Drawing.Point(72, 46);
            this.labelFont.Name = "labelFont";
            this.labelFont.Size = new System.Drawing.Size(41, 12);
            this.labelFont.TabIndex = 0;
            this.labelFont.Text = "label2";
            // 
            // TextDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.ClientSize = new System.Drawing.Size(458, 257);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtTheText);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TextDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文本设置";
            this.Load += new System.EventHandler(this.TextDialog_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TextDialog_Paint);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
