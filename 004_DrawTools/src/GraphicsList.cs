using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Code;
using Code.DataInfo;
using Code.Sqlite;
using NetCommunicate;
using KaiwaProjects;

namespace DrawTools
{
    public class GraphicsList
    {
        public DrawObject this[int index] { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public int Count { get; set; }
        public int SelectionCount { get; set; }
        public IEnumerable<DrawObject> Selection { get; set; }
        public List<DrawObject> GetSelectedList() { throw new NotImplementedException(); }
        public void Add(DrawObject obj) { throw new NotImplementedException(); }
        public void RemoveAt(int index) { throw new NotImplementedException(); }
        public void UnselectAll() { throw new NotImplementedException(); }
        public void SelectAll() { throw new NotImplementedException(); }
        public bool DeleteSelection() { throw new NotImplementedException(); }
        public void DeleteLastAddedObject() { throw new NotImplementedException(); }
        public void Draw(Graphics g, GraphicsList list) { throw new NotImplementedException(); }
        public bool AddHSpaceSelection() { throw new NotImplementedException(); }
        public bool AddVSpaceSelection() { throw new NotImplementedException(); }
        public bool ReduceHSpaceSelection() { throw new NotImplementedException(); }
        public bool ReduceVSpaceSelection() { throw new NotImplementedException(); }
        public bool AlignSelection() { throw new NotImplementedException(); }
        public bool ValignSelection() { throw new NotImplementedException(); }
        public bool EqualHSpaceSelection(bool a, bool b) { throw new NotImplementedException(); }
        public bool EqualVSpaceSelection(bool a, bool b) { throw new NotImplementedException(); }
        public bool Arc(int flag, float a) { throw new NotImplementedException(); }
        public void CreateUinitEclipse(Point center, int r, int unitCount, DrawArea drawArea) { throw new NotImplementedException(); }
        public void CreateUnitMatrix(Point ptStart, int row, int column, int vSpace, int hSpace, DrawArea drawArea) { throw new NotImplementedException(); }
        public bool MoveSelectionToBack() { throw new NotImplementedException(); }
        public bool MoveSelectionToFront() { throw new NotImplementedException(); }
        public bool PasteSelection(Point ptPaste, List<DrawObject> cloneList, DrawArea drawArea, bool b = true) { throw new NotImplementedException(); }
        public bool ReSize() { throw new NotImplementedException(); }
        public void SaveAllToSqlite(DigSqlite msqlite) { throw new NotImplementedException(); }
        public bool SearchUnit(string word, int match, DrawAreaDoc doc) { throw new NotImplementedException(); }
        public void SetGraphics(DrawArea drawArea, string lstname) { throw new NotImplementedException(); }
        public bool SmartCopySelection(DrawArea drawArea) { throw new NotImplementedException(); }
        public void isOutSide(DrawObject item, DrawArea drawArea) { throw new NotImplementedException(); }
    }
}
