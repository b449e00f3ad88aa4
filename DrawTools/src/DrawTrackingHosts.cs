/*
 * Places a tracking-host element on a DrawArea canvas. On the canvas it is only a picture
 * stretched over a resizable rectangle; its real window and settings live in native code, reached
 * through Common.DllExport_* calls keyed by mUniqueID. The positioned constructor assigns that
 * key. InitializeWindow then creates the native widget and pushes each configuration field to it,
 * and GetConfigParameters reads the values back. SaveToDataBase makes sure TB_UNIT_TRACKING_HOSTS
 * exists, refreshes the fields from the widget and queues one parameterized INSERT. The context
 * menu opens the widget's settings pages, and DeleteTrackingHost releases the widget.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Console = System.Diagnostics.Debug;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;
using System.Security;
using Code;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace DrawTools
{
    #region DrawTrackingHosts
    /// <summary>
    /// Keeps a managed copy of the native widget's settings so they can be saved to SQLite, and
    /// handles drawing and resizing through the DrawRectangleBase overrides.
    /// </summary>
    internal class DrawTrackingHosts : DrawRectangleBase
    {
        #region Define attribute variables
        /// <summary>
        /// Each instance loads its own Bitmap from the Picture folder under the startup path, so a
        /// missing file makes the Bitmap constructor throw while the object is being created.
        /// </summary>
        Bitmap bm = new Bitmap(Application.StartupPath + "\\Picture\\Track Host.png");

        /// <summary>
        /// These field values are the defaults sent by InitializeWindow, and GetConfigParameters
        /// overwrites them with whatever the native widget currently holds.
        /// </summary>
        public string mTrackHostIP = "192.168.1.189";
        public string mTrackHostPortControl = "80";
        public string mTrackHostPortFile = "6666";
        public int mAutoConnect = 0;
        public int mNameShowStatus = 1;
        public string mNameFontName = "Microsoft YaHei UI";
        public int mNameFontSize = 41;
        public int mNameHorizontalPosition = 0;
        public int mNameVerticalPosition = 0;
        public int mNameRGBColor_R = 255;
        public int mNameRGBColor_G = 2;
        public int mNameRGBColor_B = 2;
        public int mNameBold = 0;
        public int mNameTilt = 0;
        public int mNameUnderline = 0;
        public int mNameSignalInputPort = 1;
        public int mTimingShowStatus = 1;
        public int mTimingFontSize = 68;
        public int mTimingHorizontalPosition = 0;
        public int mTimingVerticalPosition = 0;
        public int mTimingRGBColor_R = 255;
        public int mTimingRGBColor_G = 2;
        public int mTimingRGBColor_B = 2;

        /// <summary>
        /// Key for every native call made by this object. The parameterless constructor leaves it
        /// at 0; only the positioned constructor fetches a real value.
        /// </summary>
        public int mUniqueID = 0;
        #endregion

        public DrawTrackingHosts()
        {
        }

        public DrawTrackingHosts(int x, int y, DrawArea drawArea, int t_width, int t_height, int SqlPageid2 = 0)
        {
            this.ParentControl = drawArea;
            // applyListWid is only set while it is still 0, so the first object created fixes it.
            // ScaleVal is truncated to int before the multiply, so a ScaleVal of 1.5 with t_width
            // 100 gives 100.
            if (applyListWid.Equals(0))
            {
                applyListWid = t_width * (int)ScaleVal;
            }
            // The rectangle keeps the unscaled t_width and t_height, even though applyListWid uses
            // the scaled width.
            Rectangle = new RectangleF(x, y, t_width, t_height);

            // A SqlPageid2 of 0 means the object is new rather than loaded, so it takes the
            // current secondary page ID from Common.
            if (SqlPageid2 == 0)
                pageid_2 = Common.GetCuurrentSecondaryLevelID();
            else
                pageid_2 = SqlPageid2;

            // Must be assigned before InitializeWindow, because every DllExport call below
            // identifies the widget by this ID.
            mUniqueID = Common.GetUniqueID();
        }

        #region 绘制全局变量
        /// <summary>
        /// DllExport_InitWidget has to run first so the ID exists on the native side, with
        /// ParentControl's window handle as parent. The setters then stage each value, and
        /// ConfigureWindowParameters comes last to apply them.
        /// </summary>
        public void InitializeWindow()
        {
            //Initialization object
            Common.DllExport_InitWidget(mUniqueID, ParentControl.Handle);
            //Set the parameters required for the window
            Common.DllExport_SetTrackHostIP(mUniqueID, System.Text.Encoding.UTF8.GetBytes(mTrackHostIP));
            // Ports are held as strings and passed as UTF-8 bytes, the same as the IP and font
            // name.
            Common.DllExport_SetTrackHostPortControl(mUniqueID, System.Text.Encoding.UTF8.GetBytes(mTrackHostPortControl));
            Common.DllExport_SetTrackHostPortFile(mUniqueID, System.Text.Encoding.UTF8.GetBytes(mTrackHostPortFile));
            Common.DllExport_SetAutoConnect(mUniqueID, mAutoConnect);
            Common.DllExport_SetNameShowStatus(mUniqueID, mNameShowStatus);
            Common.DllExport_SetNameFontName(mUniqueID, System.Text.Encoding.UTF8.GetBytes(mNameFontName));
            Common.DllExport_SetNameFontSize(mUniqueID, mNameFontSize);
            Common.DllExport_SetNameHorizontalPosition(mUniqueID, mNameHorizontalPosition);
            Common.DllExport_SetNameVerticalPosition(mUniqueID, mNameVerticalPosition);
            Common.DllExport_SetNameRGBColor_R(mUniqueID, mNameRGBColor_R);
            Common.DllExport_SetNameRGBColor_G(mUniqueID, mNameRGBColor_G);
            Common.DllExport_SetNameRGBColor_B(mUniqueID, mNameRGBColor_B);
            Common.DllExport_SetNameBold(mUniqueID, mNameBold);
            Common.DllExport_SetNameTilt(mUniqueID, mNameTilt);
            Common.DllExport_SetNameUnderline(mUniqueID, mNameUnderline);
            Common.DllExport_SetNameSignalInputPort(mUniqueID, mNameSignalInputPort);
            Common.DllExport_SetTimingShowStatus(mUniqueID, mTimingShowStatus);
            Common.DllExport_SetTimingFontSize(mUniqueID, mTimingFontSize);
            Common.DllExport_SetTimingHorizontalPosition(mUniqueID, mTimingHorizontalPosition);
            Common.DllExport_SetTimingVerticalPosition(mUniqueID, mTimingVerticalPosition);
            Common.DllExport_SetTimingRGBColor_R(mUniqueID, mTimingRGBColor_R);
            Common.DllExport_SetTimingRGBColor_G(mUniqueID, mTimingRGBColor_G);
            Common.DllExport_SetTimingRGBColor_B(mUniqueID, mTimingRGBColor_B);

            //Configure parameters
            Common.DllExport_ConfigureWindowParameters(mUniqueID);
        }
        #endregion

        /// <summary>
        /// Read window configuration parameters
        /// </summary>
        public void GetConfigParameters()
        {
            // Pulls every configuration field back from the native widget, so any change made
            // there since InitializeWindow, for example in the settings pages opened from the
            // context menu, reaches the managed copy that SaveToDataBase writes.
            mTrackHostIP = DllExportRetToString(Common.DllExport_GetTrackHostIP(mUniqueID));
            mTrackHostPortControl = DllExportRetToString(Common.DllExport_GetTrackHostPortControl(mUniqueID));
            mTrackHostPortFile = DllExportRetToString(Common.DllExport_GetTrackHostPortFile(mUniqueID));
            mAutoConnect = Common.DllExport_GetAutoConnect(mUniqueID);
            mNameShowStatus = Common.DllExport_GetNameShowStatus(mUniqueID);
            mNameFontName = DllExportRetToString(Common.DllExport_GetNameFontName(mUniqueID));
            mNameFontSize = Common.DllExport_GetNameFontSize(mUniqueID);
            mNameHorizontalPosition = Common.DllExport_GetNameHorizontalPosition(mUniqueID);
            mNameVerticalPosition = Common.DllExport_GetNameVerticalPosition(mUniqueID);
            mNameRGBColor_R = Common.DllExport_GetNameRGBColor_R(mUniqueID);
            mNameRGBColor_G = Common.DllExport_GetNameRGBColor_G(mUniqueID);
            mNameRGBColor_B = Common.DllExport_GetNameRGBColor_B(mUniqueID);
            mNameBold = Common.DllExport_GetNameBold(mUniqueID);
            mNameTilt = Common.DllExport_GetNameTilt(mUniqueID);
            mNameUnderline = Common.DllExport_GetNameUnderline(mUniqueID);
            mNameSignalInputPort = Common.DllExport_GetNameSignalInputPort(mUniqueID);
            mTimingShowStatus = Common.DllExport_GetTimingShowStatus(mUniqueID);
            mTimingFontSize = Common.DllExport_GetTimingFontSize(mUniqueID);
            mTimingHorizontalPosition = Common.DllExport_GetTimingHorizontalPosition(mUniqueID);
            mTimingVerticalPosition = Common.DllExport_GetTimingVerticalPosition(mUniqueID);
            mTimingRGBColor_R = Common.DllExport_GetTimingRGBColor_R(mUniqueID);
            mTimingRGBColor_G = Common.DllExport_GetTimingRGBColor_G(mUniqueID);
            mTimingRGBColor_B = Common.DllExport_GetTimingRGBColor_B(mUniqueID);
        }

        // Delete objects
        public void DeleteTrackingHost()
        {
            // Only the native widget is released here; mUniqueID keeps its value afterwards.
            Common.DllExport_DeleteWidget(mUniqueID);
        }

        /// <summary>
        /// The native string is read as UTF-16 up to the first zero unit and turned back into those
        /// raw bytes. The bytes are then decoded as UTF-8, and everything from the first '\0' on is
        /// cut off. Example: bytes 61 62 63 00 00 00 read as units 0x6261, 0x0063, which become
        /// bytes 61 62 63 00, then "abc\0", and the result is "abc".
        /// </summary>
        private string DllExportRetToString(IntPtr data)
        {
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(Marshal.PtrToStringUni(data));
            var utf8 = System.Text.Encoding.UTF8.GetString(bytes);

            string[] partten = utf8.Split('\0');
            if (partten.Length != 0)
            {
                return partten[0];
            }
            return "";
        }

        #region Zoom Drawing Area
        /// <summary>
        /// Each handle moves only the edges it owns, and each axis is checked on its own against a
        /// minimum of 48 pixels times ScaleVal. An axis that would fall below the minimum keeps its
        /// old edge while the other axis may still change.
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            double minWidth = 48 * ScaleVal;
            double minHeight = 48 * ScaleVal;

            RectangleF r = Rectangle;

            switch (handleNumber)
            {
                // Dragging the left edge keeps the right edge fixed. With ScaleVal 1, X=100 and
                // Width=200, point.X=250 gives Width 50 and X 250. point.X=260 would give 40,
                // which is under 48, so X and Width stay as they were.
                case 1: // top left
                    if ((Rectangle.Width - (point.X - Rectangle.X)) >= minWidth)
                    {
                        r.Width = Rectangle.Width - (point.X - Rectangle.X);
                        r.X = point.X;
                    }
                    if ((Rectangle.Height - (point.Y - Rectangle.Y)) >= minHeight)
                    {
                        r.Height = Rectangle.Height - (point.Y - Rectangle.Y);
                        r.Y = point.Y;
                    }
                    break;
                case 2: // top middle
                    if ((Rectangle.Height - (point.Y - Rectangle.Y)) >= minHeight)
                    {
                        r.Height = Rectangle.Height - (point.Y - Rectangle.Y);
                        r.Y = point.Y;
                    }
                    break;
                case 3: // top right
                    // The expression reduces to point.X - Rectangle.X, so the right edge follows
                    // the pointer while X stays fixed.
                    if ((Rectangle.Width + (point.X - Rectangle.X - Rectangle.Width)) >= minWidth)
                    {
                        r.Width = Rectangle.Width + (point.X - Rectangle.X - Rectangle.Width);
                    }
                    if ((Rectangle.Height - (point.Y - Rectangle.Y)) >= minHeight)
                    {
                        r.Height = Rectangle.Height - (point.Y - Rectangle.Y);
                        r.Y = point.Y;
                    }
                    break;
                case 4: // middle right
                    if ((point.X - Rectangle.X) >= minWidth)
                    {
                        r.Width = point.X - Rectangle.X;
                    }
                    break;
                case 5: // bottom right
                    if ((point.X - Rectangle.X) >= minWidth)
                    {
                        r.Width = point.X - Rectangle.X;
                    }
                    if ((point.Y - Rectangle.Y) >= minHeight)
                    {
                        r.Height = point.Y - Rectangle.Y;
                    }
                    break;
                case 6: // bottom middle
                    if ((point.Y - Rectangle.Y) >= minHeight)
                    {
                        r.Height = point.Y - Rectangle.Y;
                    }
                    break;
                case 7: // bottom left
                    if ((Rectangle.Width - (point.X - Rectangle.X)) >= minWidth)
                    {
                        r.Width = Rectangle.Width - (point.X - Rectangle.X);
                        r.X = point.X;
                    }
                    if ((point.Y - Rectangle.Y) >= minHeight)
                    {
                        r.Height = point.Y - Rectangle.Y;
                    }
                    break;
                case 8: // middle left
                    if ((Rectangle.Width - (point.X - Rectangle.X)) >= minWidth)
                    {
                        r.Width = Rectangle.Width - (point.X - Rectangle.X);
                        r.X = point.X;
                    }
                    break;
            }
            // The struct copy is assigned back in one step, so rejected axes keep their previous
            // values.
            Rectangle = r;
        }
        #endregion

        public override DrawObject Clone()
        {
            // The parameterless constructor skips Common.GetUniqueID, so the clone starts with
            // mUniqueID 0 and the field-initializer settings. Only Rectangle and whatever
            // FillDrawObjectFields copies come from this object.
            DrawTrackingHosts clone = new DrawTrackingHosts();
            clone.Rectangle = Rectangle;
            FillDrawObjectFields(clone);
            return clone;
        }

        public override void OnDoubleClick()
        {
        }

        #region Rendering
        // Draw image
        public override void Draw(Graphics g)
        {
            // The fixed bitmap is scaled into the rectangle returned by GetNormalizedRectangle, so
            // the canvas shows only a placeholder picture.
            g.DrawImage(bm, GetNormalizedRectangle(Rectangle));
        }
        #endregion

        #region Right-click menu
        public override void InitContextMenu()
        {
            // Clearing first keeps repeated calls from stacking duplicate items. Outside the
            // "PROJECT" operation mode the menu is left empty.
            contextMenu.Items.Clear();

            if (Common.CurrentOperationMode == "PROJECT")
            {
                // Both captions pass through LanguageSwitching.ObtainTranslation, so the text
                // shown depends on the current language.
                var itemShowSet = new ToolStripMenuItem(LanguageSwitching.ObtainTranslation("网络设置"));
                var itemShowSet_2 = new ToolStripMenuItem(LanguageSwitching.ObtainTranslation("台标设置"));

                contextMenu.Items.Add(itemShowSet);
                // The items are freshly created, so removing the handler before adding it leaves
                // exactly one handler attached.
                itemShowSet.Click -= new EventHandler(itemShowSet_Click);
                itemShowSet.Click += new EventHandler(itemShowSet_Click);

                contextMenu.Items.Add(itemShowSet_2);
                itemShowSet_2.Click -= new EventHandler(itemShowSet_2_Click);
                itemShowSet_2.Click += new EventHandler(itemShowSet_2_Click);
            }
        }

        private void itemShowSet_Click(object sender, EventArgs e)
        {
            //The first parameter mUniqueID, the second parameter 1-bring the window to the foreground; the third ShowInd should be 0, that is, as if the Network Settings button was clicked
            Common.DllExport_ShowWidget(mUniqueID, 1, 0);
        }
        private void itemShowSet_2_Click(object sender, EventArgs e)
        {
            //The first parameter mUniqueID, the second parameter 1-bring the window to the foreground; the third ShowInd is 1, that is, the logo settings page
            Common.DllExport_ShowWidget(mUniqueID, 1, 1);
        }
        #endregion

        #region Save to database
        /// <summary>
        /// The table is created first so the INSERT has a target. GetConfigParameters then
        /// refreshes the fields from the native widget, so the saved row reflects the widget's
        /// current state rather than the last values pushed.
        /// </summary>
        public override void SaveToDataBase(Code.Sqlite.DigSqlite msqlite)
        {
            CreateDBTable();
            GetConfigParameters();

            Code.Sqlite.GSQLiteCommand cmd = new Code.Sqlite.GSQLiteCommand();

            // The column list and the VALUES placeholders are in the same order; 30 columns each
            // match one ParametersAddWithValue call below.
            cmd.GCommandText = cmd.GCommandText = @"INSERT INTO TB_UNIT_TRACKING_HOSTS(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,TRACKHOSTIP,TRACKHOSTPORTCONTROL,TRACKHOSTPORTFILE,AUTOCONNECT,NAMESHOWSTATUS,NAMEFONTNAME,NAMEFONTSIZE,NAMEHORIZONTALPOSITION,NAMEVERTICALPOSITION,NAMERGBCOLOR_R,NAMERGBCOLOR_G,NAMERGBCOLOR_B,NAMEBOLD,NAMETILT,NAMEUNDERLINE,NAMESIGNALINPUTPORT,TIMINGSHOWSTATUS,TIMINGFONTSIZE,TIMINGHORIZONTALPOSITION,TIMINGVERTICALPOSITION,TIMINGRGBCOLOR_R,TIMINGRGBCOLOR_G,TIMINGRGBCOLOR_B,PAGEID_2) VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex,@trackhostip,@trackhostportcontrol,@trackhostportfile,@autoconnect,@nameshowstatus,@namefontname,@namefontsize,@namehorizontalposition,@nameverticalposition,@namergbcolor_r,@namergbcolor_g,@namergbcolor_b,@namebold,@nametilt,@nameunderline,@namesignalinputport,@timingshowstatus,@timingfontsize,@timinghorizontalposition,@timingverticalposition,@timingrgbcolor_r,@timingrgbcolor_g,@timingrgbcolor_b,@pageid_2);";

            cmd.ParametersAddWithValue("@PAGE_ID", pageid);
            // The float rectangle is truncated to whole pixels, so an X of 12.7 is stored as 12.
            cmd.ParametersAddWithValue("@x", (int)Rectangle.X);
            cmd.ParametersAddWithValue("@y", (int)Rectangle.Y);
            cmd.ParametersAddWithValue("@width", (int)Rectangle.Width);
            cmd.ParametersAddWithValue("@height", (int)Rectangle.Height);
            cmd.ParametersAddWithValue("@tabindex", TabIndex);
            cmd.ParametersAddWithValue("@trackhostip", mTrackHostIP);
            cmd.ParametersAddWithValue("@trackhostportcontrol", mTrackHostPortControl);
            cmd.ParametersAddWithValue("@trackhostportfile", mTrackHostPortFile);
            cmd.ParametersAddWithValue("@autoconnect", mAutoConnect);
            cmd.ParametersAddWithValue("@nameshowstatus", mNameShowStatus);
            cmd.ParametersAddWithValue("@namefontname", mNameFontName);
            cmd.ParametersAddWithValue("@namefontsize", mNameFontSize);
            cmd.ParametersAddWithValue("@namehorizontalposition", mNameHorizontalPosition);
            cmd.ParametersAddWithValue("@nameverticalposition", mNameVerticalPosition);
            cmd.ParametersAddWithValue("@namergbcolor_r", mNameRGBColor_R);
            cmd.ParametersAddWithValue("@namergbcolor_g", mNameRGBColor_G);
            cmd.ParametersAddWithValue("@namergbcolor_b", mNameRGBColor_B);
            cmd.ParametersAddWithValue("@namebold", mNameBold);
            cmd.ParametersAddWithValue("@nametilt", mNameTilt);
            cmd.ParametersAddWithValue("@nameunderline", mNameUnderline);
            cmd.ParametersAddWithValue("@namesignalinputport", mNameSignalInputPort);
            cmd.ParametersAddWithValue("@timingshowstatus", mTimingShowStatus);
            cmd.ParametersAddWithValue("@timingfontsize", mTimingFontSize);
            cmd.ParametersAddWithValue("@timinghorizontalposition", mTimingHorizontalPosition);
            cmd.ParametersAddWithValue("@timingverticalposition", mTimingVerticalPosition);
            cmd.ParametersAddWithValue("@timingrgbcolor_r", mTimingRGBColor_R);
            cmd.ParametersAddWithValue("@timingrgbcolor_g", mTimingRGBColor_G);
            cmd.ParametersAddWithValue("@timingrgbcolor_b", mTimingRGBColor_B);
            cmd.ParametersAddWithValue("@pageid_2", pageid_2);

            // The command is handed to msqlite's command list instead of being run here.
            msqlite.InsertIntoSQLiteCmdList(cmd);
        }
        public void CreateDBTable()
        {
            // If the root instance, the current meeting or its Sqlite is null, the chain yields
            // null, and null == false is false, so no table is created. Only an existing
            // connection that reports the schema missing reaches the CREATE.
            RootNodeSingle rt = RootNodeSingle.GetInstance();
            if (rt?.CurMeet?.Sqlite?.SchemaExist("TB_UNIT_TRACKING_HOSTS") == false)
            {
                string strCmd = @"CREATE TABLE TB_UNIT_TRACKING_HOSTS ( PAGE_ID INT NOT NULL,X INT NOT NULL,Y INT NOT NULL,WIDTH INT NOT NULL,HEIGHT INT NOT NULL,TAB_INDEX INT,TRACKHOSTIP nvarchar2,TRACKHOSTPORTCONTROL nvarchar2,TRACKHOSTPORTFILE nvarchar2,AUTOCONNECT INT,NAMESHOWSTATUS INT,NAMEFONTNAME nvarchar2,NAMEFONTSIZE INT,NAMEHORIZONTALPOSITION INT,NAMEVERTICALPOSITION INT,NAMERGBCOLOR_R INT,NAMERGBCOLOR_G INT,NAMERGBCOLOR_B INT,NAMEBOLD INT,NAMETILT INT,NAMEUNDERLINE INT,NAMESIGNALINPUTPORT INT,TIMINGSHOWSTATUS INT,TIMINGFONTSIZE INT,TIMINGHORIZONTALPOSITION INT,TIMINGVERTICALPOSITION INT,TIMINGRGBCOLOR_R INT,TIMINGRGBCOLOR_G INT,TIMINGRGBCOLOR_B INT,PAGEID_2 INT);";

                // Reaching this line means the null-conditional chain above was fully non-null, so
                // the plain dereference reaches the same Sqlite object.
                Code.RootNodeSingle.GetInstance().CurMeet.Sqlite.CreateSchema(strCmd);
            }
        }
        #endregion
    }
    #endregion
}
