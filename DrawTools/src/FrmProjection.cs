/*
 * Paints a scaled projection of either a drawing page or a rendered PDF page onto a borderless,
 * double-buffered form. A caller first picks the source with SetGraphicslist or SetPDFInfo; each
 * stores its input and sets Projective_type. The Paint handler reads that state on every repaint.
 * ZoomOut and ZoomIn change the shared factor scalVal and invalidate the form, so the next Paint
 * redraws at the new scale.
 */
using System.Windows.Forms;
using System.Drawing;
using Code;
using System.Drawing.Drawing2D;

namespace DrawTools
{
	public class FrmProjection : System.Windows.Forms.Form
	{
		private DrawArea draw;
		private Bitmap pdfbmp;
		private EPageType Projective_type;

		/// <summary>
		/// Its height divided by the form's height gives the screen ratio used in every paint.
		/// </summary>
		public Size ProjectionSize;

		private RectangleF PDFrf;

		private GraphicsList Projective_lst;
		/// <summary>
		/// Extra user zoom, changed in steps of 0.05 and multiplied into every projected size.
		/// </summary>
		private float scalVal = 1f;
		/// <summary>
		/// このコンポーネントの必須デザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FrmProjection()
		{
			InitializeComponent();

			LanguageHelper.SetLang(LanguageHelper.LANG, this, this.GetType(), false);
		}

		private void ProjectionFrm_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;

			// For example, a projection height of 768 on a form 384 high gives a ratio of 2.
			double screenzoom = (double)ProjectionSize.Height/(double)Height;

			if(draw!=null || Projective_type == EPageType.TypePDF)
			{
				switch(Projective_type)
				{
					case EPageType.TypeDRAW:
						double zoom = draw.drawAreaDoc.Zoom/100.0;

						int w = Width ;
						int h = Height ;
						Point p = new Point(0,0);
						Size s=new Size((int)(w*screenzoom*scalVal),(int)(h*screenzoom*scalVal));
						Rectangle r=new Rectangle(p, s);

						if(draw.isLoadBackgroudImage)
						{
							// The scaled copy is made from a clone of the document's image, and
							// the clone is disposed once it has been drawn.
							Image bmp_tm = (Image)draw.drawAreaDoc.drawing.Image.Clone();

							// The image is shrunk by the screen ratio and scaled by scalVal, then
							// clamped to at least one pixel because a Bitmap needs positive
							// dimensions.
							int x = (int)(bmp_tm.Width/(float)screenzoom*scalVal);
							int y = (int)(bmp_tm.Height/(float)screenzoom*scalVal);

							if(x<1)
								x = 1;
							if(y<1)
								y =1;

							using (Bitmap bitmap1 = new Bitmap(bmp_tm, new Size(x,y)))
							{
								e.Graphics.DrawImage(bitmap1,0,0);
							}
							bmp_tm.Dispose();
						}
						else
						{
							SolidBrush b = new SolidBrush(draw.backGroudColor);
							e.Graphics.FillRectangle(b,r);
							b.Dispose();
						}

						e.Graphics.TranslateTransform(p.X, p.Y); // 描画位置を戻す
						//将数据清空
						this.Projective_lst = new GraphicsList();
						//clone information of shapes in GraphicsList
						DrawObject tmpdo = null;
						PointF tmp_point = new PointF();
						SizeF tmp_size = new SizeF();
						for(int i=0;i<draw.drawAreaDoc.GraphicsList.Count;i++)
						{
							DrawObject mDObj = draw.drawAreaDoc.GraphicsList[i];
							// Hosts, buttons, beep buttons and speaker controls are left out of
							// the projection.
							if(mDObj is DrawHost||mDObj is DrawButton
								|| mDObj is DrawBeepBtn|| mDObj is DrawSpeakCtrl)
							{
								continue;
							}
							tmpdo = mDObj.Clone();

							// Example: prejectivepot.X of 200 at document Zoom 200 (factor 2) and
							// a screen ratio of 2 with scalVal 1 gives X = 50.
							tmp_point.X = mDObj.prejectivepot.X/(float)zoom/(float)screenzoom*scalVal;
							tmp_point.Y = mDObj.prejectivepot.Y/(float)zoom/(float)screenzoom*scalVal;
							tmp_size.Width = mDObj.GetSize.Width/(float)zoom/(float)screenzoom*scalVal;
							tmp_size.Height = mDObj.GetSize.Height/(float)zoom/(float)screenzoom*scalVal;
							tmpdo.GetPoint = tmp_point;
							tmpdo.GetSize = tmp_size;
							tmpdo.ScaleVal = scalVal;
							Projective_lst.Add(tmpdo);
						}
						// The projection list is rebuilt on every paint and passed to the document
						// list's Draw, so the document's own shapes are never moved.
						draw.drawAreaDoc.GraphicsList.Draw(e.Graphics,this.Projective_lst);
						break;
					case EPageType.TypePDF:
						RectangleF rf = PDFrf;
						rf.Width = (float)(rf.Width/screenzoom);
						rf.Height = (float)(rf.Height/screenzoom);
						// The PDF page is centred horizontally. For example, a form 551 wide and a
						// page 300 wide give X = 125.5, while Y keeps the stored value.
						rf.X = (this.Width-rf.Width)/2;
						if(pdfbmp != null)
						{
							e.Graphics.DrawImage(pdfbmp,rf);
						}
						break;
				}
			}
		}

		//获得图元的信息
		public void SetGraphicslist(DrawArea m_draw)
		{
			// Switches the form to drawing mode. The Paint case for this mode dereferences draw,
			// so it must be non-null.
			draw = m_draw;

			Projective_type=EPageType.TypeDRAW;
		}

		public void SetPDFInfo(Bitmap bmp,RectangleF m_rf)
		{
			pdfbmp = bmp;
			PDFrf = m_rf;
			Projective_type=EPageType.TypePDF;
		}
		// 将窗体放大5%,不包含speaker和button
		public void ZoomOut()
		{
			scalVal += 0.05f;
			Invalidate();
		}
		// 将窗体缩小5%,不包含speaker和button
		public void ZoomIn()
		{
			// The 0.001 margin absorbs float drift from repeated 0.05 steps, so shrinking stops at
			// about 0.1.
			if(this.scalVal <= 0.1f + 0.001f)
				return;
			scalVal -= 0.05f;
			Invalidate();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FrmProjection
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.ClientSize = new System.Drawing.Size(551, 383);
		    this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FrmProjection";
			this.ShowInTaskbar = false;
			this.Text = "FrmProjection";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProjectionFrm_Paint);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
