using System.Drawing;
using System.Linq;
using DrawTools;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// The page's object list and its layout operations (align, spacing, arc, same size, smart copy).
    /// </summary>
    public class LayoutTests
    {
        /// <summary>A list of selected 40x40 boxes; the first one given ends up last (Add puts new ones on top).</summary>
        static GraphicsList Boxes(params float[] xy)
        {
            var list = new GraphicsList();
            for (int i = 0; i < xy.Length; i += 2)
                list.Add(new DrawRectangleBase((int)xy[i], (int)xy[i + 1], 40, 40, null, null) { Selected = true });
            return list;
        }

        static float[] Xs(GraphicsList l) => l.Selection.OrderBy(o => o.X).Select(o => o.X).ToArray();
        static float[] Ys(GraphicsList l) => l.Selection.OrderBy(o => o.X).Select(o => o.Y).ToArray();

        [Fact]
        public void AlignThenEqualSpacing_PutsARowOnTheLeftmostObjectAndEvensTheGaps()
        {
            var list = Boxes(70, 30, 0, 10, 200, 0);
            Assert.True(list.AlignSelection());
            Assert.Equal(new float[] { 10, 10, 10 }, Ys(list));
            Assert.False(list.AlignSelection());
            Assert.True(list.EqualHSpaceSelection(true, true));
            Assert.Equal(new float[] { 0, 100, 200 }, Xs(list));
            Assert.True(list.AddHSpaceSelection());
            Assert.Equal(new float[] { 0, 105, 210 }, Xs(list));
        }

        [Fact]
        public void ReduceSpacing_StopsWhenObjectsTouch()
        {
            var list = Boxes(0, 0, 43, 0, 100, 0);
            Assert.True(list.ReduceHSpaceSelection());
            Assert.Equal(new float[] { 0, 40, 92 }, Xs(list));
            list.ReduceHSpaceSelection();
            Assert.Equal(new float[] { 0, 40, 87 }, Xs(list));
        }

        [Fact]
        public void Arc_BendsTheRowBetweenItsEnds_AndAStepReplacesTheBendInsteadOfAddingToIt()
        {
            var list = Boxes(0, 100, 100, 100, 200, 100, 300, 100, 400, 100);
            Assert.True(list.Arc(1, 1f));
            Assert.Equal(new float[] { 100, 25, 0, 25, 100 }, Ys(list));
            Assert.True(list.Arc(1, 0.5f));
            Assert.Equal(new float[] { 100, 62.5f, 50, 62.5f, 100 }, Ys(list));
            Assert.True(list.Arc(2, -1f));
            Assert.Equal(200, Ys(list)[2]);
            Assert.False(list.Arc(0, 1f));
        }

        [Fact]
        public void ReSize_GivesTheSelectionTheSizeOfTheFirstSelected()
        {
            var list = Boxes(0, 0, 100, 0);
            list.Add(new DrawRectangleBase(200, 0, 60, 30, null, null) { Selected = true });
            list[1].Selected = false;
            Assert.True(list.ReSize());
            Assert.Equal(new SizeF(60, 30), list[2].GetSize);
            Assert.Equal(new SizeF(40, 40), list[1].GetSize);
        }

        [Fact]
        public void SmartCopy_AddsOneCopyBesideTheSelectedObjectAndSelectsOnlyIt()
        {
            var list = Boxes(10, 20);
            Assert.True(list.SmartCopySelection(null));
            Assert.Equal(2, list.Count);
            Assert.Equal(new RectangleF(60, 20, 40, 40), list[0].Rectangle);
            Assert.True(list[0].Selected);
            Assert.False(list[1].Selected);
            list.UnselectAll();
            Assert.False(list.SmartCopySelection(null));
        }
    }
}
