/*
 * User control that forwards mouse, keyboard, paint, resize and scroll events to a lazily created
 * tool object and to a DrawAreaDoc, and owns the undo history for that document. Initialize must
 * be called once the control has a size. Until then drawAreaDoc and undoManager are null, the
 * input and paint handlers return early, and undo or redo calls fail. Tools are created on first
 * use and cached in an array indexed by DrawToolType, so a tool keeps its state when the user
 * switches away and back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Code;

namespace DrawTools
{
    /// <summary>
    /// 画布控件：场景页面上的绘图区。图形、缩放、滚动和粘贴等逻辑在 drawAreaDoc 中，
    /// 这里只把鼠标、键盘、绘制和滚动条事件交给当前工具和 drawAreaDoc，并保存撤销历史。
    /// </summary>
    public class DrawArea : UserControl
    {
        /// <summary>
        /// 工具编号；一次性工具用完后回到 Pointer。
        /// </summary>
        public enum DrawToolType
        {
            Pointer,
            Rectangle,
            Ellipse,
            Line,
            Text,
            TextDynamic,
            Title,
            BeepBtn,
            Volume,
            ZoomRect,
            Template,
            /// <summary>
            /// Used only as the array length; the members above must stay numbered 0 to 10 in this
            /// order because toolIds and the tools array are indexed by them.
            /// </summary>
            NumberOfDrawTools
        }

        /// <summary>
        /// 工具栏的工具名（DrawTool.NewTool 的参数），与 DrawToolType 对应；Pointer 和 Template 不经工厂创建。
        /// </summary>
        private static readonly string[] toolIds =
        {
            null, "penRectangle", "penCircle", "penLine", "penText", "penTextDynamic",
            "penTitle", "penBeepBtn", "penVolume", "penZoomRect", null
        };

        /// <summary>
        /// Indexed by (int)DrawToolType, like toolIds, which must list names in enum order with
        /// null for the tools built here directly.
        /// </summary>
        private ToolObject[] tools = new ToolObject[(int)DrawToolType.NumberOfDrawTools];
        private DrawToolType activeTool = DrawToolType.Pointer;
        private UndoManager undoManager;
        /// <summary>
        /// Client position of the last right-click, so the menu's paste puts objects where the menu
        /// opened rather than where the mouse is later.
        /// </summary>
        private Point menuPoint;

        public DrawAreaDoc drawAreaDoc;
        public Color backGroudColor = Color.White;
        public bool isLoadBackgroudImage;
        public ContextMenuStrip contextMenu;
        public HScrollBar sbHoriz;
        public VScrollBar sbVert;
        public Panel sbPanel;

        public DrawArea()
        {
            // Opaque together with AllPaintingInWmPaint stops background erasing, which is why
            // OnPaint always either renders the buffer or clears the whole area itself.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque |
                     ControlStyles.Selectable, true);
            CurVoteMode = "会议";

            sbHoriz = new HScrollBar();
            sbVert = new VScrollBar();
            sbPanel = new Panel();
            sbHoriz.Visible = sbVert.Visible = sbPanel.Visible = false;
            Controls.Add(sbHoriz);
            Controls.Add(sbVert);
            Controls.Add(sbPanel);

            contextMenu = new ContextMenuStrip();
            // The handlers read drawAreaDoc when clicked, not when added, so they only work after
            // Initialize.
            AddMenuItem("draw_area_menu_select_all", (s, e) => drawAreaDoc.OnSelectAllObject());
            AddMenuItem("draw_area_menu_copy", (s, e) => drawAreaDoc.OnCopyObject());
            AddMenuItem("draw_area_menu_paste", (s, e) => drawAreaDoc.OnPasteObject(menuPoint));
            AddMenuItem("draw_area_menu_delete", (s, e) => drawAreaDoc.OnDeleteObject());
            AddMenuItem("draw_area_menu_unit_eclipse", (s, e) => drawAreaDoc.CreateUnitEclipse());
            AddMenuItem("draw_area_menu_unit_matrix", (s, e) => drawAreaDoc.CreateUnitMatrix());
        }

        /// <summary>
        /// 所属的场景页面。
        /// </summary>
        public PageDrawFrom Owner { get; set; }

        /// <summary>
        /// 当前会议状态（会议、签到、投票、选举、评级……），决定座位显示的图片。
        /// </summary>
        public string CurVoteMode { get; set; }

        /// <summary>
        /// 在控件有了大小之后调用：创建 drawAreaDoc 并接上滚动条。
        /// </summary>
        public void Initialize(PageDrawFrom owner)
        {
            Owner = owner;
            // The document is created first because UndoManager and both scroll handlers need it;
            // InitControl runs only after the scroll bars are wired.
            drawAreaDoc = new DrawAreaDoc(this);
            undoManager = new UndoManager(drawAreaDoc);
            sbHoriz.Scroll += drawAreaDoc.OnHorizScroll;
            sbVert.Scroll += drawAreaDoc.OnVertScrool;
            drawAreaDoc.InitControl();
        }

        public DrawToolType ActiveTool
        {
            get { return activeTool; }
            set
            {
                activeTool = value;
                // Reading CurrentTool here creates the tool on first selection so its cursor can
                // be shown; a tool with no cursor falls back to the default one.
                ToolObject tool = CurrentTool;
                Cursor = tool == null || tool.Cursor == null ? Cursors.Default : tool.Cursor;
            }
        }

        /// <summary>
        /// 当前工具；第一次使用时创建。
        /// </summary>
        private ToolObject CurrentTool
        {
            get
            {
                int i = (int)activeTool;
                if (tools[i] == null)
                {
                    if (activeTool == DrawToolType.Pointer)
                        tools[i] = new ToolPointer();
                    else if (activeTool == DrawToolType.Template)
                        tools[i] = new ToolTemplate(CreateGraphics());
                    else
                        tools[i] = DrawTool.NewTool(toolIds[i]);
                }
                return tools[i];
            }
        }

        #region 撤销/重做
        public void AddCommandToHistory(Command command)
        {
            undoManager.AddCommandToHistory(command);
        }

        public bool CanUndo
        {
            // These two checks tolerate a missing undo manager; AddCommandToHistory, Undo and Redo
            // do not, and need Initialize first.
            get { return undoManager != null && undoManager.CanUndo; }
        }

        public bool CanRedo
        {
            get { return undoManager != null && undoManager.CanRedo; }
        }

        public void Undo()
        {
            undoManager.Undo();
            // Refresh repaints synchronously, so the restored state is on screen at once.
            Refresh();
        }

        public void Redo()
        {
            undoManager.Redo();
            Refresh();
        }
        #endregion

        /// <summary>
        /// 本页面上所有主机的地址。
        /// </summary>
        public List<string> GetHostList()
        {
            List<string> list = new List<string>();
            // Hosts are returned in list order, topmost first, and duplicates are kept.
            for (int i = 0; i < drawAreaDoc.GraphicsList.Count; i++)
            {
                DrawHost host = drawAreaDoc.GraphicsList[i] as DrawHost;
                if (host != null)
                    list.Add(host.ip);
            }
            return list;
        }

        #region 鼠标
        /// <summary>
        /// 左键交给当前工具，右键打开上下文菜单。
        /// </summary>
        public void DrawArea_MouseDown(object sender, MouseEventArgs e)
        {
            if (drawAreaDoc == null)
                return;
            if (e.Button == MouseButtons.Left)
            {
                CurrentTool.OnMouseDown(this, e);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Stored before the document opens the menu, so the Paste item can use it later.
                menuPoint = e.Location;
                drawAreaDoc.OnContextMenu(e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Taking focus on click lets arrow keys and shortcuts reach OnKeyDown afterwards.
            Focus();
            base.OnMouseDown(e);
            DrawArea_MouseDown(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (drawAreaDoc == null)
                return;
            // Recorded for any button, so the document always knows the pointer position.
            drawAreaDoc.curMousePos = e.Location;
            // The comparison is exact: a move with the right button or with two buttons held is
            // not passed to the tool, while a move with no button is.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.None)
                CurrentTool.OnMouseMove(this, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (drawAreaDoc != null && e.Button == MouseButtons.Left)
                CurrentTool.OnMouseUp(this, e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (drawAreaDoc != null && e.Button == MouseButtons.Left)
                drawAreaDoc.OnDoubleClick(this, e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (drawAreaDoc != null)
                drawAreaDoc.OnMouseWheel(this, e);
        }
        #endregion

        #region 键盘
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                // Without this, arrow keys would move focus to another control instead of raising
                // OnKeyDown.
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// 方向键微移，Delete 删除，Ctrl+A/C/V/Z/Y 全选、复制、粘贴（在鼠标处）、撤销、重做。
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (drawAreaDoc == null)
                return;
            // Marked handled up front and cleared only in the default case, so every listed key is
            // consumed.
            e.Handled = true;
            // KeyData includes modifiers, so Shift+Up or Ctrl+Shift+Z match no case and fall
            // through to the default.
            switch (e.KeyData)
            {
                case Keys.Up: drawAreaDoc.OnUpKeyDown(); break;
                case Keys.Down: drawAreaDoc.OnDownKeyDown(); break;
                case Keys.Left: drawAreaDoc.OnLeftKeyDown(); break;
                case Keys.Right: drawAreaDoc.OnRightKeyDown(); break;
                case Keys.Delete: drawAreaDoc.OnDeleteObject(); break;
                case Keys.Control | Keys.A: drawAreaDoc.OnSelectAllObject(); break;
                case Keys.Control | Keys.C: drawAreaDoc.OnCopyObject(); break;
                // Unlike the menu item, the shortcut pastes at the current mouse position,
                // converted to client coordinates.
                case Keys.Control | Keys.V: drawAreaDoc.OnPasteObject(PointToClient(MousePosition)); break;
                case Keys.Control | Keys.Z: Undo(); break;
                case Keys.Control | Keys.Y: Redo(); break;
                default: e.Handled = false; break;
            }
        }
        #endregion

        #region 绘制与大小
        protected override void OnPaint(PaintEventArgs e)
        {
            // The whole scene is redrawn into the buffer on every paint and then copied to the
            // screen in one step; before Initialize the area is filled with the workspace color.
            if (PaintBuffer())
                drawAreaDoc.drawEngine.Buffer.Render(e.Graphics);
            else
                e.Graphics.Clear(SystemColors.AppWorkspace);
        }

        /// <summary>
        /// 把画面画进缓冲（页面未显示时也画）。刚加载或新建的页面立即画一次，
        /// 图形的坐标就以当前背景图的位置为准。
        /// </summary>
        public bool PaintBuffer()
        {
            if (drawAreaDoc == null || drawAreaDoc.drawEngine.Buffer == null)
                return false;
            drawAreaDoc.OnPaint(drawAreaDoc.drawEngine.Buffer);
            return true;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (drawAreaDoc != null)
                drawAreaDoc.OnReSize(this, e);
        }
        #endregion

        private void AddMenuItem(string key, EventHandler onClick)
        {
            // Menu text comes from the language table by key; items are appended, so menu order
            // follows the call order in the constructor.
            ToolStripItem item = contextMenu.Items.Add(LanguageHelper.get(key));
            item.Click += onClick;
        }
    }
}
