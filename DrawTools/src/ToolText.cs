/*
 * Tools that place drawing objects on a DrawArea, plus a drag-to-zoom tool. Each placing tool
 * ignores a press for which isOutSide returns false. Otherwise it takes its settings from a shown
 * dialog, from a dialog's defaults or from fixed values, adds one object at the click point with
 * AddNewObject and runs its own mouse-up handling. In most paths it then resets the area cursor
 * and returns the area to the Pointer tool, so each new object needs the tool chosen again. The
 * zoom tool keeps its corner points across mouse down, move and up, and hands the final rectangle
 * to the document's zoom.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace DrawTools
{
    // The ToolText class draws a Text object
    class ToolText : ToolObject
    {
        public ToolText()
        {
            this.Cursor = Cursors.IBeam;
        }


        public override void OnMouseDown(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            // A press for which isOutSide returns false is ignored: no dialog opens and the active
            // tool stays as it is.
            if (!isOutSide(drawArea, e.Location))
                return;

            TextDialog dlg = new TextDialog();

            // Only an OK result creates an object; on cancel the code falls through to the reset
            // below.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // clone the text from the textbox
                string theText = dlg.TheText;

                // get the font info from the font dialog
                string theFontName = dlg.TheFont.Name;
                float theFontSize = dlg.TheFont.Size;
                Color theColor = dlg.TheColor;
                // FONTSTYLE
                int theFontStyle = dlg.FontSyle;
                bool ShowVertical = dlg.ShowVertical;
                AddNewObject(drawArea, new DrawText(e.X, e.Y, theText, theFontName, theFontSize, theColor, theFontStyle, ShowVertical, drawArea));
                this.OnMouseUp(drawArea, e);
            }

            // Runs whether the dialog was accepted or cancelled, so the tool serves a single
            // placement before the Pointer tool takes over.
            drawArea.Cursor = Cursors.Default;
            drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
        }
    }

    class ToolTextDynamic : ToolText
    {
        public ToolTextDynamic()
        {
            Cursor = Cursors.IBeam;
        }

        public override void OnMouseDown(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            if (!isOutSide(drawArea, e.Location))
                return;

            // 动态文本先创建默认值，后续可修改
            NewTextDialog dlg = new NewTextDialog();
            string theText = "[Text]";

            // get the font info from the font dialog
            string theFontName = dlg.TheFont.Name;
            // The dialog is never shown, so font, size, color, style and orientation all come from
            // the values NewTextDialog holds after construction.
            float theFontSize = dlg.TheFont.Size;
            Color theColor = dlg.TheColor;
            // FONTSTYLE
            int theFontStyle = dlg.FontSyle;
            bool ShowVertical = dlg.ShowVertical;
            AddNewObject(drawArea, new DrawTextDynamic(e.X, e.Y, theText, theFontName, theFontSize, theColor, theFontStyle, ShowVertical, drawArea));
            // Same one-shot sequence as ToolText, but with no cancel path: every press that passes
            // isOutSide adds an object.
            this.OnMouseUp(drawArea, e);
            drawArea.Cursor = Cursors.Default;
            drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
        }
    }

    // The ToolTitle class draws a Title object
    class ToolTitle : ToolObject
    {
        public ToolTitle()
        {
            // The cursor file is loaded from the application's startup folder each time this tool
            // is constructed.
            this.Cursor = new Cursor(Application.StartupPath + "\\CloneStampToolCursor.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            if (!isOutSide(drawArea, e.Location))
                return;

            TitleDialog dlg = new TitleDialog();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Whitespace-only text counts as empty; for example "   " trims to length 0.
                if (dlg.TheText.Trim().Length <= 0)
                {
                    MessageBox.Show(Code.LanguageHelper.get("tool_title_text_not_empty"));
                    // Passes the same press back to the draw area's mouse-down handler and returns
                    // before the cursor and tool reset, so the title tool stays active.
                    drawArea.DrawArea_MouseDown("", e);
                    return;
                }


                // clone the text from the textbox
                string theText = dlg.TheText;

                // FONTSTYLE
                int theFontStyle = dlg.FontSyle;
                SizeF boxSize = dlg.BoxSize;
                SizeF drawStringSize = dlg.drawStringSize;

                int BoxNum = dlg.BoxNum;

                int composition = dlg.composition;
                string ip = dlg.ip;


                List<DrawStringParam> dsList = dlg.drawStringList;
                // The argument order differs from DrawText: text, box count, sizes, ip and string
                // list, then the area, with composition last.
                AddNewObject(drawArea, new DrawTitle(e.X, e.Y, theText, BoxNum, drawStringSize, boxSize, ip, dsList, drawArea, composition));
                this.OnMouseUp(drawArea, e);
            }

            drawArea.Cursor = Cursors.Default;
            drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
        }

        public override void OnMouseMove(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            // Sets the area cursor on every move; moves do nothing else for this tool.
            drawArea.Cursor = this.Cursor;
        }
    }

    // The ToolBeepBtn class draws a beep button object
    class ToolBeepBtn : ToolObject
    {
        public ToolBeepBtn()
        {
            Cursor = Cursors.IBeam;
        }


        public override void OnMouseDown(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            if (!isOutSide(drawArea, e.Location))
                return;

            // No dialog is used: a beep button is placed at the press point at once.
            AddNewObject(drawArea, new DrawBeepBtn(e.X, e.Y, drawArea));
            this.OnMouseUp(drawArea, e);

            drawArea.Cursor = Cursors.Default;
            drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
        }
    }

    // The ToolVolume class draws a volume object
    class ToolVolume : ToolObject
    {
        public ToolVolume()
        {
            Cursor = Cursors.IBeam;
        }


        public override void OnMouseDown(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            if (!isOutSide(drawArea, e.Location))
                return;


            // Offers the area's host list; the new object takes the chosen IP and the dialog's
            // IsMaster flag.
            PointHostDialog dlg = new PointHostDialog(drawArea.GetHostList(), "",true);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The volume label starts as "0" in 8-point black Arial, style 0, horizontal.
                string theText = "0";
                string theFontName = "Arial";
                float theFontSize = 8.0f;
                Color theColor = Color.Black;
                // FONTSTYLE
                int theFontStyle = 0;
                bool ShowVertical = false;
                string ip = dlg.IP;

                AddNewObject(drawArea, new DrawVolume(e.X, e.Y, theText, theFontName, theFontSize, theColor, theFontStyle, ShowVertical, ip, drawArea, dlg.IsMaster));
                this.OnMouseUp(drawArea, e);
            }

            drawArea.Cursor = Cursors.Default;
            drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
        }
    }

    // The ToolZoomSelection class selects and shows a rectangle selection
    class ToolZoomSelection : ToolObject
    {
        /// <summary>
        /// Set on mouse down and cleared on mouse up; moves are ignored while it is false.
        /// </summary>
        private bool isStartSelection;
        private Point ptSelectionStart = Point.Empty;
        private Point ptSelectionEnd = Point.Empty;

        // Set the cursor for zoom
        public ToolZoomSelection()
        {
            Cursor = Cursors.Cross;
        }

        // User started to draw a new rectangle
        public override void OnMouseDown(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            drawArea.Cursor = Cursors.Cross;

            // start selection
            isStartSelection = true;
            ptSelectionStart.X = e.X;
            ptSelectionStart.Y = e.Y;

            // The end starts at the press, so a release without a move selects nothing.
            ptSelectionEnd.X = e.X;
            ptSelectionEnd.Y = e.Y;
        }

        // Draws a new rectangle while the user moves the mouse pointer
        public override void OnMouseMove(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            // is selection started?
            if (isStartSelection == true)
            {
                // The end point is stored before the bounds check, so mouse-up uses the last
                // position even if it lay outside the area.
                ptSelectionEnd.X = e.X;
                ptSelectionEnd.Y = e.Y;

                // is selection in drawarea?
                Rectangle notSizeRect = new Rectangle(0, 0, drawArea.Width - 1, drawArea.Height - 1);
                // The bounds are one pixel smaller than the area. For an 800×600 area the
                // rectangle is (0,0,799,599), and Contains accepts x from 0 to 798 and y from 0 to
                // 598, so moves on the last column or row update the end point but draw nothing.
                if (notSizeRect.Contains(new Point(e.X, e.Y)) == true)
                {
                    Rectangle rc = drawArea.drawAreaDoc.CalculateReversibleRectangle(ptSelectionStart, ptSelectionEnd);
                    drawArea.drawAreaDoc.DrawReversibleRectangle(rc);
                }
            }
        }

        // Zoom in the selected region
        public override void OnMouseUp(DrawArea drawArea, System.Windows.Forms.MouseEventArgs e)
        {
            // is selection in progress?
            if (isStartSelection == true)
            {
                // calculate the concerned rectangle
                Rectangle rc = drawArea.drawAreaDoc.CalculateReversibleRectangle(ptSelectionStart, ptSelectionEnd);

                // The points are reset to -1 only after rc has been computed from them.
                ptSelectionEnd.X = -1;
                ptSelectionEnd.Y = -1;

                ptSelectionStart.X = -1;
                ptSelectionStart.Y = -1;

                // The area's client origin, in screen coordinates, is passed to ZoomToSelection
                // together with rc.
                Point ptScreen = drawArea.PointToScreen(Point.Empty);

                // zoom
                drawArea.drawAreaDoc.drawing.ZoomToSelection(rc, ptScreen);

                drawArea.Refresh();
                drawArea.drawAreaDoc.UpdatePanels(true);
            }

            // Cleared outside the if, so a mouse-up without a matching mouse-down also leaves the
            // tool idle.
            isStartSelection = false;
        }

    }
}
