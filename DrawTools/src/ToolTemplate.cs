/*
 * Adds a ready-made statistics chart to a DrawArea with one click. OnMouseDown opens
 * SelectTemplateFrm, reads the chosen ControlType and IsPie, and dispatches to one of eight add
 * methods: one per chart kind, each in a histogram and a pie shape. Each add method scales fixed
 * layout sizes by the document zoom and measures label text with the Graphics held in the graphics
 * field. It then adds a title, a DrawHistogram or DrawPie, static DrawText labels and
 * DrawTextDynamic value fields through AddNewObject, calling keepOne after most additions. Label
 * strings pass through getTextBySetup, which swaps known label keys for LanguageHelper lookups;
 * every created piece ends up Selected, and once the dialog closes the tool hands control back to
 * the pointer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Code;

namespace DrawTools
{
    /// <summary>
    /// Tool that drops a whole template group instead of drawing a single shape. It keeps no state
    /// between clicks except the Graphics used to measure text.
    /// </summary>
    class ToolTemplate : ToolObject
    {
        /// <summary>
        /// Used only by the add methods, through MeasureString, to size labels before the value
        /// fields are placed beside them. It stays null when only the parameterless constructor
        /// runs, and every add method dereferences it, so placing a template needs an instance
        /// built with the Graphics constructor.
        /// </summary>
        Graphics graphics;
        /// <summary>
        /// Sets the cursor shown while this tool is active. OnMouseDown later resets the DrawArea's
        /// own cursor to the default.
        /// </summary>
        public ToolTemplate()
        {
            
            this.Cursor = Cursors.IBeam;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the cursor is set before the Graphics
        /// is stored.
        /// </summary>
        public ToolTemplate(Graphics graphics)
            : this()
        {
            this.graphics = graphics;
        }

        /// <summary>
        /// Runs the whole placement on mouse down. The click point becomes the anchor (e.X, e.Y)
        /// for every offset computed in the add methods: the chart is created at e.X, e.Y and the
        /// title is placed above it.
        /// </summary>
        public override void OnMouseDown(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            // Placement goes ahead only when isOutSide returns true for the click location.
            // Otherwise the method returns before the dialog and leaves the cursor and active tool
            // as they were.
            if (!this.isOutSide(drawArea, e.Location))
            {
                return;
            }
            // The dialog is modal, so nothing is added until the user closes it. Any result other
            // than OK skips straight to the tool reset at the end.
            SelectTemplateFrm frm = new SelectTemplateFrm();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // ControlType is matched against four literal chart-kind strings, and IsPie picks
                // the pie variant over the histogram variant for that kind. The same literals
                // reappear in each add method as the first field of the chart's data string and as
                // mainType on the value fields.
                switch (frm.ControlType)
                {
                    case "投票":
                        if (frm.IsPie)
                        {
                            this.addVoteUsePie(drawArea, e);
                        }
                        else
                        {
                            this.addVoteUseHistogram(drawArea, e);
                        }
                        break;
                    case "选举":
                        if (frm.IsPie)
                        {
                            this.addElectionUsePie(drawArea, e);
                        }
                        else
                        {
                            this.addElectionUseHistogram(drawArea, e);
                        }
                        break;
                    case "评级":
                        if (frm.IsPie)
                        {
                            this.addRateUsePie(drawArea, e);
                        }
                        else
                        {
                            this.addRateUseHistogram(drawArea, e);
                        }
                        break;
                    case "签到":
                        if (frm.IsPie)
                        {
                            this.addSignInUsePie(drawArea, e);
                        }
                        else
                        {
                            this.addSignUseHistogram(drawArea, e);
                        }
                        break;
                    // An unrecognized ControlType adds nothing, but OnMouseUp is still called and
                    // the tool still resets.
                    default:
                        break;
                }
                // Called once after the chosen add method returns. In every add method except
                // addVoteUsePie, the final value field is added without a following keepOne, so
                // this call is the one that comes after that last addition.
                this.OnMouseUp(drawArea, e);
            }
            // Reached after OK and after cancel alike, so the template tool is single-use: after
            // one dialog the DrawArea is back on the Pointer tool with the default cursor.
            drawArea.Cursor = Cursors.Default;
            drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;

        }

        /// <summary>
        /// Calls the base class's OnMouseUp directly, which bypasses virtual dispatch to any
        /// override. The add methods call it between AddNewObject calls, so each piece gets that
        /// base handling before the next piece is created.
        /// </summary>
        private void keepOne(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(drawArea, e);
        }

        #region 绘制签到统计图(直方图)
        /// <summary>
        /// Sign-in template, histogram shape. It builds a 150 by 150 chart at the click, a centered
        /// title above it, and two label rows to its right at 10 and 60 scaled px below the click.
        /// Each row has a value field placed just past the label's measured width.
        /// </summary>
        private void addSignUseHistogram(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            // Zoom is stored as a percentage, so 100 gives a factor of 1 and 150 gives 1.5. Every
            // text offset below is multiplied by this factor, while the chart receives the
            // unscaled 150 by 150 size and the raw click point.
            float zoom = (float)(drawArea.drawAreaDoc.Zoom / 100.0f);
            //图的像素大小(默认视图比例100%)
            int pic_width = 150;
            int pic_height = 150;
            //文本之间的间距
            int space = (int)(20 * zoom);
            DrawText drawText_title;
            DrawHistogram drawHistogram;
            DrawText drawText_sign;
            DrawText drawText_noSign;
            DrawTextDynamic drawTextDynamic_sign;
            DrawTextDynamic drawTextDynamic_noSign;

            float fontSize = 15;
            // The title is centered on a measurement of this literal at font size 15, taken at
            // 100% scale. The result is multiplied by zoom only where it is used.
            SizeF tempSize = graphics.MeasureString("签到", new Font("Microsoft YaHei", fontSize, FontStyle.Regular));
            // Half the width left over beside the measured text. For a measured width of 40,
            // pic_move is (150 - 40) / 2 = 55, and at zoom 1.5 the title starts about 82 px right
            // of the click after the int cast. Text wider than 150 gives a negative value and
            // shifts the title left of the click.
            int pic_move = (int)((pic_width - tempSize.Width) / 2);
            // Starting h*zoom + 20*zoom above the click leaves a 20 scaled px gap under a title of
            // measured height h. With h = 27 at zoom 1, the title starts 47 px above e.Y.
            this.AddNewObject(drawArea, drawText_title = new DrawText((int)(e.X + pic_move * zoom), (int)(e.Y - tempSize.Height * zoom - 20 * zoom), LanguageHelper.get("button_set_cb_sign"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // The last argument is a comma-joined string of three parts, in this order: the
            // chart-kind literal, the value returned by initNum, and 50. The pie methods pass a
            // string of the same shape to DrawPie.
            this.AddNewObject(drawArea, drawHistogram = new DrawHistogram(e.X, e.Y, pic_width, pic_height, drawArea, "签到" + "," + initNum() + "," + 50));
            keepOne(drawArea, e);
            // The label column starts past the scaled chart width plus the spacing. At zoom 1.5
            // that is 150 * 1.5 + 30 = 255 px right of the click.
            this.AddNewObject(drawArea, drawText_sign = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 10 * zoom), getTextBySetup("已签到:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_noSign = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 60 * zoom), getTextBySetup("未签到:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // The label is measured only after it exists, because its text comes from
            // getTextBySetup and can change width with the language. A fixed offset would let long
            // translations run into the value field.
            tempSize = graphics.MeasureString(drawText_sign.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // x = click + label width + chart width + spacing, all scaled. With a label 60 px wide
            // at zoom 1.5, that is 90 + 225 + 30 = 345 px right of the click. The field is created
            // with the literal [Text] and switched to 0 below.
            this.AddNewObject(drawArea, drawTextDynamic_sign = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 10 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_noSign.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_noSign = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 60 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));


            // mainType and subType tag the field with its chart kind and count name. text is set
            // to 0 after placement, so the position computed above never depends on the field's
            // own content.
            drawTextDynamic_sign.mainType = "签到";
            drawTextDynamic_sign.subType = "已签到数";
            drawTextDynamic_sign.text = "0";

            drawTextDynamic_noSign.mainType = "签到";
            drawTextDynamic_noSign.subType = "未签到数";
            drawTextDynamic_noSign.text = "0";

            // Every piece of the template is marked Selected, so the whole group comes out
            // selected together after placement.
            drawText_title.Selected = true;
            drawHistogram.Selected = true;
            drawText_sign.Selected = true;
            drawText_noSign.Selected = true;
            drawTextDynamic_sign.Selected = true;
            drawTextDynamic_noSign.Selected = true;
        }
        #endregion

        #region 绘制签到统计图(饼状图)
        /// <summary>
        /// Sign-in template, pie shape. A 100 by 100 DrawPie sits at the click with the centered
        /// title above it, and the two label rows are stacked below the pie instead of beside it.
        /// </summary>
        private void addSignInUsePie(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            float zoom = (float)(drawArea.drawAreaDoc.Zoom / 100.0f);
            //图的像素大小(默认视图比例100%)
            int pic_width = 100;
            int pic_height = 100;
            DrawText drawText_title;
            DrawHistogram drawHistogram;
            DrawText drawText_sign;
            DrawText drawText_noSign;
            DrawTextDynamic drawTextDynamic_sign;
            DrawTextDynamic drawTextDynamic_noSign;
            float fontSize = 15;
            SizeF tempSize = graphics.MeasureString("签到", new Font("Microsoft YaHei", fontSize, FontStyle.Regular));
            int pic_move = (int)((pic_width - tempSize.Width) / 2);
            // Same centering as the histogram variant, but against the 100 px pie width: a
            // measured width of 40 gives pic_move = 30.
            this.AddNewObject(drawArea, drawText_title = new DrawText((int)(e.X + pic_move * zoom), (int)(e.Y - tempSize.Height * zoom - 20 * zoom), LanguageHelper.get("button_set_cb_sign"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // DrawPie is stored in the DrawHistogram variable, so it is assignable to that type.
            // After this line the method uses it only to set Selected.
            this.AddNewObject(drawArea, drawHistogram = new DrawPie(e.X, e.Y, pic_width, pic_height, drawArea, "签到" + "," + initNum() + "," + 50));
            keepOne(drawArea, e);

            // The first row starts at the click's x and 5 scaled px below the pie's scaled height.
            // That is 105 px below the click at zoom 1, or 157 px at zoom 1.5 after truncation.
            this.AddNewObject(drawArea, drawText_sign = new DrawText((int)(e.X), (int)(e.Y + pic_height * zoom + 5 * zoom), getTextBySetup("已签到:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // This one measurement serves twice: its height moves the second row below the first,
            // and its width places the first value field.
            tempSize = graphics.MeasureString(drawText_sign.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // The second row is one measured label height below the first. With a 27 px label at
            // zoom 1, it starts 132 px below the click.
            this.AddNewObject(drawArea, drawText_noSign = new DrawText((int)(e.X), (int)(e.Y + pic_height * zoom + tempSize.Height * zoom + 5 * zoom), getTextBySetup("未签到:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // The value field starts right after the first label's scaled width, on the first
            // row's y.
            this.AddNewObject(drawArea, drawTextDynamic_sign = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom), (int)(e.Y + pic_height * zoom + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_noSign.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // Width comes from the second label, measured just above. The y repeats the second
            // row's formula, using that same measurement's height.
            this.AddNewObject(drawArea, drawTextDynamic_noSign = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom), (int)(e.Y + pic_height * zoom + tempSize.Height * zoom + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));


            // Both fields share the sign-in mainType; subType tells the signed and not-signed
            // counts apart.
            drawTextDynamic_sign.mainType = "签到";
            drawTextDynamic_sign.subType = "已签到数";
            drawTextDynamic_sign.text = "0";

            drawTextDynamic_noSign.mainType = "签到";
            drawTextDynamic_noSign.subType = "未签到数";
            drawTextDynamic_noSign.text = "0";

            drawText_title.Selected = true;
            drawHistogram.Selected = true;
            drawText_sign.Selected = true;
            drawText_noSign.Selected = true;
            drawTextDynamic_sign.Selected = true;
            drawTextDynamic_noSign.Selected = true;
        }
        #endregion
        #region 绘制投票统计图(直方图)
        /// <summary>
        /// Vote template, histogram shape. Three rows (agree, giveup, disagree) sit beside the 150
        /// px chart at 10, 60 and 110 scaled px below the click, 50 scaled px apart, and each label
        /// has a value field after it.
        /// </summary>
        private void addVoteUseHistogram(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            float zoom = (float)(drawArea.drawAreaDoc.Zoom / 100.0f);
            //图的像素大小(默认视图比例100%)
            int pic_width = 150;
            int pic_height = 150;
            //文本之间的间距
            int space = (int)(20 * zoom);
            DrawText drawText_title;
            DrawHistogram drawHistogram;
            DrawText drawText_agree;
            DrawText drawText_giveup;
            DrawText drawText_disagree;
            DrawTextDynamic drawTextDynamic_agree;
            DrawTextDynamic drawTextDynamic_giveup;
            DrawTextDynamic drawTextDynamic_disagree;

            float fontSize = 15;
            SizeF tempSize = graphics.MeasureString("投票", new Font("Microsoft YaHei", fontSize, FontStyle.Regular));
            int pic_move = (int)((pic_width - tempSize.Width) / 2);
            // The gap under the title uses space, which is the truncated (int)(20 * zoom), rather
            // than 20 * zoom. At zoom 1.25 both give 25; at zoom 1.33, space is 26 against 26.6.
            this.AddNewObject(drawArea, drawText_title = new DrawText((int)(e.X + pic_move * zoom), (int)(e.Y - tempSize.Height * zoom - space), LanguageHelper.get("button_set_cb_vote"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // The chart data string follows the same kind,initNum,50 pattern, with the vote
            // literal first.
            this.AddNewObject(drawArea, drawHistogram = new DrawHistogram(e.X, e.Y, pic_width, pic_height, drawArea, "投票" + "," + initNum() + "," + 50));
            keepOne(drawArea, e);
            // All three labels share one x and differ only in their fixed y offsets. The third
            // row, at 110 scaled px, still starts inside the chart's 150 px height.
            this.AddNewObject(drawArea, drawText_agree = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 10 * zoom), getTextBySetup("赞成:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_giveup = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 60 * zoom), getTextBySetup("弃权:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_disagree = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 110 * zoom), getTextBySetup("反对:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // Each value field's x comes from its own label, so rows whose translated labels
            // differ in width get value fields at different x positions.
            tempSize = graphics.MeasureString(drawText_agree.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_agree = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 10 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_giveup.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_giveup = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 60 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_disagree.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // This is the last addition, and no keepOne follows it; OnMouseDown's OnMouseUp call
            // comes after it instead.
            this.AddNewObject(drawArea, drawTextDynamic_disagree = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 110 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));

            drawTextDynamic_agree.mainType = "投票";
            drawTextDynamic_agree.subType = "赞成票数";
            drawTextDynamic_agree.text = "0";

            drawTextDynamic_giveup.mainType = "投票";
            drawTextDynamic_giveup.subType = "弃权票数";
            drawTextDynamic_giveup.text = "0";

            drawTextDynamic_disagree.mainType = "投票";
            drawTextDynamic_disagree.subType = "反对票数";
            drawTextDynamic_disagree.text = "0";
            drawText_title.Selected = true;
            drawHistogram.Selected = true;
            drawText_agree.Selected = true;
            drawText_giveup.Selected = true;
            drawText_disagree.Selected = true;
            drawTextDynamic_agree.Selected = true;
            drawTextDynamic_giveup.Selected = true;
            drawTextDynamic_disagree.Selected = true;
        }
        #endregion
        #region 绘制投票统计图(饼状图)
        /// <summary>
        /// Vote template, pie shape. Three rows sit under the 100 px pie; row heights come from
        /// measured label heights, and rowOffset carries the first row's height into the third
        /// row's position.
        /// </summary>
        private void addVoteUsePie(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            float zoom = (float)(drawArea.drawAreaDoc.Zoom / 100.0f);
            //图的像素大小(默认视图比例100%)
            int pic_width = 100;
            int pic_height = 100;
            DrawText drawText_title;
            DrawHistogram drawHistogram;
            DrawText drawText_agree;
            DrawText drawText_giveup;
            DrawText drawText_disagree;
            DrawTextDynamic drawTextDynamic_agree;
            DrawTextDynamic drawTextDynamic_giveup;
            DrawTextDynamic drawTextDynamic_disagree;
            // Accumulates scaled row heights. In this method it is added to only once, after the
            // first row.
            float rowOffset = 0;

            float fontSize = 15;
            SizeF tempSize = graphics.MeasureString("投票", new Font("Microsoft YaHei", fontSize, FontStyle.Regular));
            int pic_move = (int)((pic_width - tempSize.Width) / 2);
            this.AddNewObject(drawArea, drawText_title = new DrawText((int)(e.X + pic_move * zoom), (int)(e.Y - tempSize.Height * zoom - 20 * zoom), LanguageHelper.get("button_set_cb_vote"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawHistogram = new DrawPie(e.X, e.Y, pic_width, pic_height, drawArea, "投票" + "," + initNum() + "," + 50));
            keepOne(drawArea, e);

            // The agree row sits at the click's x, 5 scaled px under the pie's scaled height.
            this.AddNewObject(drawArea, drawText_agree = new DrawText((int)(e.X), (int)(e.Y + pic_height * zoom + 5 * zoom), getTextBySetup("赞成:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_agree.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // From here, rowOffset holds the first row's scaled height.
            rowOffset += tempSize.Height * zoom;
            // The giveup row sits one measured agree-label height below the agree row, which is
            // the same amount rowOffset now holds.
            this.AddNewObject(drawArea, drawText_giveup = new DrawText((int)(e.X), (int)(e.Y + pic_height * zoom + tempSize.Height * zoom + 5 * zoom), getTextBySetup("弃权:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_giveup.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // The third row's offset is rowOffset plus the abstain label's height. For a uniform row
            // height h at zoom 1, the rows sit at 105, 105 + h and 105 + 2h px below the click
            // point.
            this.AddNewObject(drawArea, drawText_disagree = new DrawText((int)(e.X), (int)(e.Y + pic_height * zoom + rowOffset + tempSize.Height * zoom + 5 * zoom), getTextBySetup("反对:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // The value fields reuse their row's y formula. Their x is the click plus the scaled
            // width currently held in tempSize.
            this.AddNewObject(drawArea, drawTextDynamic_agree = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom), (int)(e.Y + pic_height * zoom + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawTextDynamic_giveup = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom), (int)(e.Y + pic_height * zoom + tempSize.Height * zoom + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_disagree.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // The disagree label is measured before this field is placed, so the field's x follows
            // that label. Its y matches the disagree row's formula, using this measurement's
            // height.
            this.AddNewObject(drawArea, drawTextDynamic_disagree = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom), (int)(e.Y + pic_height * zoom + rowOffset + tempSize.Height * zoom + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            // Unlike in the other add methods, the final value field here is followed by keepOne.
            // OnMouseUp therefore runs once here and once more from OnMouseDown.
            keepOne(drawArea, e);

            drawTextDynamic_agree.mainType = "投票";
            drawTextDynamic_agree.subType = "赞成票数";
            drawTextDynamic_agree.text = "0";

            drawTextDynamic_giveup.mainType = "投票";
            drawTextDynamic_giveup.subType = "弃权票数";
            drawTextDynamic_giveup.text = "0";

            drawTextDynamic_disagree.mainType = "投票";
            drawTextDynamic_disagree.subType = "反对票数";
            drawTextDynamic_disagree.text = "0";
            drawText_title.Selected = true;
            drawHistogram.Selected = true;
            drawText_agree.Selected = true;
            drawText_giveup.Selected = true;
            drawText_disagree.Selected = true;
            drawTextDynamic_agree.Selected = true;
            drawTextDynamic_giveup.Selected = true;
            drawTextDynamic_disagree.Selected = true;
        }
        #endregion
        #region 绘制选举统计图(直方图)
        /// <summary>
        /// Election template, histogram shape. Five candidate rows sit beside the 150 px chart at
        /// fixed offsets of 0, 35, 70, 105 and 140 scaled px below the click, so at zoom 1 the rows
        /// span almost the chart's full height.
        /// </summary>
        private void addElectionUseHistogram(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            float zoom = (float)(drawArea.drawAreaDoc.Zoom / 100.0f);
            //图的像素大小(默认视图比例100%)
            int pic_width = 150;
            int pic_height = 150;
            //文本之间的间距
            int space = (int)(20 * zoom);
            DrawText drawText_title;
            DrawHistogram drawHistogram;
            DrawText drawText_Candidate_1;
            DrawText drawText_Candidate_2;
            DrawText drawText_Candidate_3;
            DrawText drawText_Candidate_4;
            DrawText drawText_Candidate_5;
            DrawTextDynamic drawTextDynamic_Candidate_1;
            DrawTextDynamic drawTextDynamic_Candidate_2;
            DrawTextDynamic drawTextDynamic_Candidate_3;
            DrawTextDynamic drawTextDynamic_Candidate_4;
            DrawTextDynamic drawTextDynamic_Candidate_5;

            float fontSize = 15;
            SizeF tempSize = graphics.MeasureString("选举", new Font("Microsoft YaHei", fontSize, FontStyle.Regular));
            int pic_move = (int)((pic_width - tempSize.Width) / 2);
            // The title text comes from the button_set_cb_xuanju key. Its vertical gap is space,
            // the truncated scaled 20.
            this.AddNewObject(drawArea, drawText_title = new DrawText((int)(e.X + pic_move * zoom), (int)(e.Y - tempSize.Height * zoom - space), LanguageHelper.get("button_set_cb_xuanju"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // The chart's data string starts with the election literal, matching the mainType
            // given to the value fields below.
            this.AddNewObject(drawArea, drawHistogram = new DrawHistogram(e.X, e.Y, pic_width, pic_height, drawArea, "选举" + "," + initNum() + "," + 50));
            keepOne(drawArea, e);

            // All five labels are created before any value field, and the value fields are placed
            // in a second pass. Each label has to exist first, because its translated text is what
            // gets measured.
            this.AddNewObject(drawArea, drawText_Candidate_1 = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 0 * zoom), getTextBySetup("第一人选:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_Candidate_2 = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 35 * zoom), getTextBySetup("第二人选:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_Candidate_3 = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 70 * zoom), getTextBySetup("第三人选:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_Candidate_4 = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 105 * zoom), getTextBySetup("第四人选:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_Candidate_5 = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 140 * zoom), getTextBySetup("第五人选:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);

            // x for each value field: a 75 px label at zoom 1 gives 75 + 150 + 20 = 245 px right
            // of the click, on the label's own y.
            tempSize = graphics.MeasureString(drawText_Candidate_1.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Candidate_1 = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 0 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Candidate_2.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Candidate_2 = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 35 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Candidate_3.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Candidate_3 = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 70 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Candidate_4.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Candidate_4 = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 105 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Candidate_5.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Candidate_5 = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 140 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));


            // subType names each candidate's count; all five fields share the election mainType.
            drawTextDynamic_Candidate_1.mainType = "选举";
            drawTextDynamic_Candidate_1.subType = "第一人选数";
            drawTextDynamic_Candidate_1.text = "0";

            drawTextDynamic_Candidate_2.mainType = "选举";
            drawTextDynamic_Candidate_2.subType = "第二人选数";
            drawTextDynamic_Candidate_2.text = "0";

            drawTextDynamic_Candidate_3.mainType = "选举";
            drawTextDynamic_Candidate_3.subType = "第三人选数";
            drawTextDynamic_Candidate_3.text = "0";

            drawTextDynamic_Candidate_4.mainType = "选举";
            drawTextDynamic_Candidate_4.subType = "第四人选数";
            drawTextDynamic_Candidate_4.text = "0";

            drawTextDynamic_Candidate_5.mainType = "选举";
            drawTextDynamic_Candidate_5.subType = "第五人选数";
            drawTextDynamic_Candidate_5.text = "0";
            // Title, chart, five labels and five value fields: all twelve pieces are marked
            // Selected.
            drawText_title.Selected = true;
            drawHistogram.Selected = true;
            drawText_Candidate_1.Selected = true;
            drawText_Candidate_2.Selected = true;
            drawText_Candidate_3.Selected = true;
            drawText_Candidate_4.Selected = true;
            drawText_Candidate_5.Selected = true;
            drawTextDynamic_Candidate_1.Selected = true;
            drawTextDynamic_Candidate_2.Selected = true;
            drawTextDynamic_Candidate_3.Selected = true;
            drawTextDynamic_Candidate_4.Selected = true;
            drawTextDynamic_Candidate_5.Selected = true;
        }
        #endregion
        #region 绘制选举统计图(饼状图)
        /// <summary>
        /// Election template, pie shape. Five label and value pairs are stacked under the 100 px
        /// pie; each row is placed by the running rowOffset and shifted left of the click by space.
        /// </summary>
        private void addElectionUsePie(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            float zoom = (float)(drawArea.drawAreaDoc.Zoom / 100.0f);
            //图的像素大小(默认视图比例100%)
            int pic_width = 100;
            int pic_height = 100;
            //文本之间的间距
            int space = (int)(50 * zoom);
            DrawText drawText_title;
            DrawHistogram drawHistogram;
            DrawText drawText_Candidate_1;
            DrawText drawText_Candidate_2;
            DrawText drawText_Candidate_3;
            DrawText drawText_Candidate_4;
            DrawText drawText_Candidate_5;
            DrawTextDynamic drawTextDynamic_Candidate_1;
            DrawTextDynamic drawTextDynamic_Candidate_2;
            DrawTextDynamic drawTextDynamic_Candidate_3;
            DrawTextDynamic drawTextDynamic_Candidate_4;
            DrawTextDynamic drawTextDynamic_Candidate_5;
            // Running total of scaled row heights. It grows after each row is placed, so each row
            // sits below the sum of the heights of the rows before it.
            float rowOffset = 0;

            float fontSize = 15;
            SizeF tempSize = graphics.MeasureString("选举", new Font("Microsoft YaHei", fontSize, FontStyle.Regular));
            int pic_move = (int)((pic_width - tempSize.Width) / 2);
            // The title is centered over the 100 px pie and leaves a 20*zoom gap above the click.
            this.AddNewObject(drawArea, drawText_title = new DrawText((int)(e.X + pic_move * zoom), (int)(e.Y - tempSize.Height * zoom - 20 * zoom), LanguageHelper.get("button_set_cb_xuanju"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawHistogram = new DrawPie(e.X, e.Y, pic_width, pic_height, drawArea, "选举" + "," + initNum() + "," + 50));
            keepOne(drawArea, e);

            // space here is 50 scaled px rather than 20, and it is subtracted. Rows start 50 px
            // left of the click at zoom 1, or 75 px at zoom 1.5, so they extend past the pie's
            // left edge.
            this.AddNewObject(drawArea, drawText_Candidate_1 = new DrawText((int)(e.X - space), (int)(e.Y + pic_height * zoom + 5 * zoom), getTextBySetup("第一人选:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Candidate_1.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // Each label and its value field are added as a pair before the next row, because one
            // measurement gives both the field's x and the next row's height. x = click + label
            // width*zoom - space, so a 75 px label at zoom 1 puts the field 25 px right of the
            // click.
            this.AddNewObject(drawArea, drawTextDynamic_Candidate_1 = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom - space), (int)(e.Y + pic_height * zoom + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // rowOffset collects the heights of the rows already placed, so each row sits directly
            // under the one before. At a uniform height h, the rows are at 105, 105 + h, 105 + 2h
            // and so on at zoom 1.
            rowOffset += tempSize.Height * zoom;
            // rowOffset now holds the first row's height, so this row starts that far below the
            // first row.
            this.AddNewObject(drawArea, drawText_Candidate_2 = new DrawText((int)(e.X - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), getTextBySetup("第二人选:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Candidate_2.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Candidate_2 = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // The height added is the second label's, measured just before, so the rows follow
            // each label's own measured height.
            rowOffset += tempSize.Height * zoom;
            this.AddNewObject(drawArea, drawText_Candidate_3 = new DrawText((int)(e.X - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), getTextBySetup("第三人选:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Candidate_3.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Candidate_3 = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            rowOffset += tempSize.Height * zoom;
            this.AddNewObject(drawArea, drawText_Candidate_4 = new DrawText((int)(e.X - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), getTextBySetup("第四人选:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Candidate_4.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Candidate_4 = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            rowOffset += tempSize.Height * zoom;
            this.AddNewObject(drawArea, drawText_Candidate_5 = new DrawText((int)(e.X - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), getTextBySetup("第五人选:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Candidate_5.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // In the final row, rowOffset holds the first four heights. At a uniform 27 px height
            // and zoom 1, this row starts 105 + 108 = 213 px below the click.
            this.AddNewObject(drawArea, drawTextDynamic_Candidate_5 = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));


            // The value fields get the same mainType and subType pairs as in the election
            // histogram, so the two shapes tag their fields identically.
            drawTextDynamic_Candidate_1.mainType = "选举";
            drawTextDynamic_Candidate_1.subType = "第一人选数";
            drawTextDynamic_Candidate_1.text = "0";

            drawTextDynamic_Candidate_2.mainType = "选举";
            drawTextDynamic_Candidate_2.subType = "第二人选数";
            drawTextDynamic_Candidate_2.text = "0";

            drawTextDynamic_Candidate_3.mainType = "选举";
            drawTextDynamic_Candidate_3.subType = "第三人选数";
            drawTextDynamic_Candidate_3.text = "0";

            drawTextDynamic_Candidate_4.mainType = "选举";
            drawTextDynamic_Candidate_4.subType = "第四人选数";
            drawTextDynamic_Candidate_4.text = "0";

            drawTextDynamic_Candidate_5.mainType = "选举";
            drawTextDynamic_Candidate_5.subType = "第五人选数";
            drawTextDynamic_Candidate_5.text = "0";

            // All twelve pieces are marked Selected, as in the histogram variant.
            drawText_title.Selected = true;
            drawHistogram.Selected = true;
            drawText_Candidate_1.Selected = true;
            drawText_Candidate_2.Selected = true;
            drawText_Candidate_3.Selected = true;
            drawText_Candidate_4.Selected = true;
            drawText_Candidate_5.Selected = true;
            drawTextDynamic_Candidate_1.Selected = true;
            drawTextDynamic_Candidate_2.Selected = true;
            drawTextDynamic_Candidate_3.Selected = true;
            drawTextDynamic_Candidate_4.Selected = true;
            drawTextDynamic_Candidate_5.Selected = true;
        }
        #endregion

        #region 绘制评级统计图(直方图)
        /// <summary>
        /// Rating template, histogram shape. It uses the same layout as the election histogram:
        /// five level rows at 0, 35, 70, 105 and 140 scaled px beside a 150 px chart, with the
        /// title taken from the button_set_cb_pj key.
        /// </summary>
        private void addRateUseHistogram(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            float zoom = (float)(drawArea.drawAreaDoc.Zoom / 100.0f);
            //图的像素大小(默认视图比例100%)
            int pic_width = 150;
            int pic_height = 150;
            //文本之间的间距
            int space = (int)(20 * zoom);
            DrawText drawText_title;
            DrawHistogram drawHistogram;
            DrawText drawText_First;
            DrawText drawText_Second;
            DrawText drawText_Third;
            DrawText drawText_Fourth;
            DrawText drawText_Five;
            DrawTextDynamic drawTextDynamic_First;
            DrawTextDynamic drawTextDynamic_Second;
            DrawTextDynamic drawTextDynamic_Third;
            DrawTextDynamic drawTextDynamic_Fourth;
            DrawTextDynamic drawTextDynamic_Five;

            float fontSize = 15;
            SizeF tempSize = graphics.MeasureString("评级", new Font("Microsoft YaHei", fontSize, FontStyle.Regular));
            int pic_move = (int)((pic_width - tempSize.Width) / 2);
            this.AddNewObject(drawArea, drawText_title = new DrawText((int)(e.X + pic_move * zoom), (int)(e.Y - tempSize.Height * zoom - space), LanguageHelper.get("button_set_cb_pj"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // The chart data string starts with the rating literal, which matches the mainType on
            // the value fields.
            this.AddNewObject(drawArea, drawHistogram = new DrawHistogram(e.X, e.Y, pic_width, pic_height, drawArea, "评级" + "," + initNum() + "," + 50));
            keepOne(drawArea, e);
            // The five level labels are created first, all at x = click + 150*zoom + space. Their
            // value fields follow in a second pass once each label can be measured.
            this.AddNewObject(drawArea, drawText_First = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 0 * zoom), getTextBySetup("第一级:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_Second = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 35 * zoom), getTextBySetup("第二级:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_Third = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 70 * zoom), getTextBySetup("第三级:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_Fourth = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 105 * zoom), getTextBySetup("第四级:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            this.AddNewObject(drawArea, drawText_Five = new DrawText((int)(e.X + pic_width * zoom + space), (int)(e.Y + 140 * zoom), getTextBySetup("第五级:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);

            // The value field lands after the first label. At zoom 2, a 60 px label gives 120 +
            // 300 + 40 = 460 px right of the click.
            tempSize = graphics.MeasureString(drawText_First.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_First = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 0 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Second.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Second = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 35 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Third.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Third = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 70 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Fourth.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Fourth = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 105 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Five.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Five = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom + pic_width * zoom + space), (int)(e.Y + 140 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));


            // subType repeats the level label text without its colon, whereas the election fields
            // use a subType that differs from their label.
            drawTextDynamic_First.mainType = "评级";
            drawTextDynamic_First.subType = "第一级";
            drawTextDynamic_First.text = "0";

            drawTextDynamic_Second.mainType = "评级";
            drawTextDynamic_Second.subType = "第二级";
            drawTextDynamic_Second.text = "0";

            drawTextDynamic_Third.mainType = "评级";
            drawTextDynamic_Third.subType = "第三级";
            drawTextDynamic_Third.text = "0";

            drawTextDynamic_Fourth.mainType = "评级";
            drawTextDynamic_Fourth.subType = "第四级";
            drawTextDynamic_Fourth.text = "0";

            drawTextDynamic_Five.mainType = "评级";
            drawTextDynamic_Five.subType = "第五级";
            drawTextDynamic_Five.text = "0";

            // All twelve pieces are marked Selected.
            drawText_title.Selected = true;
            drawHistogram.Selected = true;
            drawText_First.Selected = true;
            drawText_Second.Selected = true;
            drawText_Third.Selected = true;
            drawText_Fourth.Selected = true;
            drawText_Five.Selected = true;
            drawTextDynamic_First.Selected = true;
            drawTextDynamic_Second.Selected = true;
            drawTextDynamic_Third.Selected = true;
            drawTextDynamic_Fourth.Selected = true;
            drawTextDynamic_Five.Selected = true;
        }
        #endregion
        #region 绘制评级统计图(饼状图)
        /// <summary>
        /// Rating template with a pie chart. The layout matches the election pie: rows are shifted
        /// 50 scaled px left and stacked by the running height in rowOffset.
        /// </summary>
        private void addRateUsePie(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            // Zoom factor. With Zoom at 200, the gap under the pie is 10 px and space is 100 px.
            float zoom = (float)(drawArea.drawAreaDoc.Zoom / 100.0f);
            //图的像素大小(默认视图比例100%)
            int pic_width = 100;
            int pic_height = 100;
            //文本之间的间距
            int space = (int)(50 * zoom);
            DrawText drawText_title;
            DrawHistogram drawHistogram;
            DrawText drawText_First;
            DrawText drawText_Second;
            DrawText drawText_Third;
            DrawText drawText_Fourth;
            DrawText drawText_Five;
            DrawTextDynamic drawTextDynamic_First;
            DrawTextDynamic drawTextDynamic_Second;
            DrawTextDynamic drawTextDynamic_Third;
            DrawTextDynamic drawTextDynamic_Fourth;
            DrawTextDynamic drawTextDynamic_Five;
            float rowOffset = 0;

            float fontSize = 15;
            SizeF tempSize = graphics.MeasureString("评级", new Font("Microsoft YaHei", fontSize, FontStyle.Regular));
            int pic_move = (int)((pic_width - tempSize.Width) / 2);
            // The title is centered over the 100 px pie, with a 20*zoom gap above the click.
            this.AddNewObject(drawArea, drawText_title = new DrawText((int)(e.X + pic_move * zoom), (int)(e.Y - tempSize.Height * zoom - 20 * zoom), LanguageHelper.get("button_set_cb_pj"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // DrawPie gets the unscaled 100 by 100 size and the rating data string, and is held in
            // the DrawHistogram variable.
            this.AddNewObject(drawArea, drawHistogram = new DrawPie(e.X, e.Y, pic_width, pic_height, drawArea, "评级" + "," + initNum() + "," + 50));
            keepOne(drawArea, e);

            // The first level row starts at click x minus space and 5 scaled px below the pie's
            // scaled height. At zoom 1 that is 50 px left of and 105 px below the click.
            this.AddNewObject(drawArea, drawText_First = new DrawText((int)(e.X - space), (int)(e.Y + pic_height * zoom + 5 * zoom), getTextBySetup("第一级:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_First.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // The value field sits on the same y, offset by the first label's scaled width; the
            // same measurement's height then feeds rowOffset.
            this.AddNewObject(drawArea, drawTextDynamic_First = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom - space), (int)(e.Y + pic_height * zoom + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            // After this, the second row starts one first-label height below the first row.
            rowOffset += tempSize.Height * zoom;
            this.AddNewObject(drawArea, drawText_Second = new DrawText((int)(e.X - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), getTextBySetup("第二级:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Second.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Second = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            rowOffset += tempSize.Height * zoom;
            this.AddNewObject(drawArea, drawText_Third = new DrawText((int)(e.X - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), getTextBySetup("第三级:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Third.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Third = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            rowOffset += tempSize.Height * zoom;
            this.AddNewObject(drawArea, drawText_Fourth = new DrawText((int)(e.X - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), getTextBySetup("第四级:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Fourth.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            this.AddNewObject(drawArea, drawTextDynamic_Fourth = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            rowOffset += tempSize.Height * zoom;
            this.AddNewObject(drawArea, drawText_Five = new DrawText((int)(e.X - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), getTextBySetup("第五级:"), "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));
            keepOne(drawArea, e);
            tempSize = graphics.MeasureString(drawText_Five.text, new Font("Microsoft YaHei", 15, FontStyle.Regular));
            // In the last row, rowOffset holds the four earlier heights. At zoom 1.5 with 27 px
            // labels, this row starts 157.5 + 162 = 319.5 px below the click before the int cast.
            this.AddNewObject(drawArea, drawTextDynamic_Five = new DrawTextDynamic((int)(e.X + tempSize.Width * zoom - space), (int)(e.Y + pic_height * zoom + rowOffset + 5 * zoom), "[Text]", "Microsoft YaHei", fontSize, Color.Black, 0, false, drawArea));


            // The rating value fields use the same mainType and subType pairs as the histogram
            // variant.
            drawTextDynamic_First.mainType = "评级";
            drawTextDynamic_First.subType = "第一级";
            drawTextDynamic_First.text = "0";

            drawTextDynamic_Second.mainType = "评级";
            drawTextDynamic_Second.subType = "第二级";
            drawTextDynamic_Second.text = "0";

            drawTextDynamic_Third.mainType = "评级";
            drawTextDynamic_Third.subType = "第三级";
            drawTextDynamic_Third.text = "0";

            drawTextDynamic_Fourth.mainType = "评级";
            drawTextDynamic_Fourth.subType = "第四级";
            drawTextDynamic_Fourth.text = "0";

            drawTextDynamic_Five.mainType = "评级";
            drawTextDynamic_Five.subType = "第五级";
            drawTextDynamic_Five.text = "0";

            // All twelve pieces are marked Selected, matching every other template.
            drawText_title.Selected = true;
            drawHistogram.Selected = true;
            drawText_First.Selected = true;
            drawText_Second.Selected = true;
            drawText_Third.Selected = true;
            drawText_Fourth.Selected = true;
            drawText_Five.Selected = true;
            drawTextDynamic_First.Selected = true;
            drawTextDynamic_Second.Selected = true;
            drawTextDynamic_Third.Selected = true;
            drawTextDynamic_Fourth.Selected = true;
            drawTextDynamic_Five.Selected = true;
        }
        #endregion


        /// <summary>
        /// 将标签文本转换为当前语言的文本
        /// </summary>
        public String getTextBySetup(String text)
        {
            // Holds the lookup result; every branch, including default, assigns it before the
            // return.
            String str;
            // Matches the exact label key, including its trailing colon. A key with a different
            // colon or extra spacing falls through to default and is returned as written.
            switch (text)
            {
                case "赞成:":
                    str = LanguageHelper.get("draw_histogram_agree");
                    break;
                case "反对:":
                    str = LanguageHelper.get("draw_histogram_disagree");
                    break;
                case "弃权:":
                    str = LanguageHelper.get("draw_histogram_giveup");
                    break;
                case "已签到:":
                    str = LanguageHelper.get("draw_histogram_already_sign");
                    break;
                case "未签到:":
                    str = LanguageHelper.get("draw_histogram_never_sign");
                    break;
                // Two spellings of each candidate key map to the same lookup key; the templates in
                // this class pass the shorter form.
                case "第一候选人:":
                case "第一人选:":
                    str = LanguageHelper.get("draw_histogram_one_man");
                    break;
                case "第二候选人:":
                case "第二人选:":
                    str = LanguageHelper.get("draw_histogram_two_man");
                    break;
                case "第三候选人:":
                case "第三人选:":
                    str = LanguageHelper.get("draw_histogram_three_man");
                    break;
                case "第四候选人:":
                case "第四人选:":
                    str = LanguageHelper.get("draw_histogram_four_man");
                    break;
                case "第五候选人:":
                case "第五人选:":
                    str = LanguageHelper.get("draw_histogram_five_man");
                    break;
                case "第一级:":
                    str = LanguageHelper.get("draw_histogram_one_level");
                    break;
                case "第二级:":
                    str = LanguageHelper.get("draw_histogram_two_level");
                    break;
                case "第三级:":
                    str = LanguageHelper.get("draw_histogram_three_level");
                    break;
                case "第四级:":
                    str = LanguageHelper.get("draw_histogram_four_level");
                    break;
                case "第五级:":
                    str = LanguageHelper.get("draw_histogram_five_level");
                    break;
                case "通过！":
                    str = LanguageHelper.get("draw_histogram_pass");
                    break;
                // Unknown text comes back unchanged. A null text also reaches this branch, because
                // a switch on a null string matches no case, so null is returned.
                default:
                    str = text;
                    break;
            }
            return str;
        }
    }
}
