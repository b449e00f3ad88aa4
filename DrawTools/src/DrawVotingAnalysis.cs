/*
 * Draws a vote-analysis panel on a DrawArea canvas. On each Draw call it groups the entries of
 * TouchScreenManagementData by one attribute chosen by mAnalysis_Mode and adds their weighted
 * votes into three parallel lists, one per vote code. It then paints a title bar and two or three
 * columns of "name : count" rows, depending on Common.CurrentMode. No tally is kept between
 * paints. The analysis mode and two font sizes are edited through a context-menu dialog in PROJECT
 * mode, copied by Clone, and saved with position and size to TB_UNIT_VOTING_ANALYSIS, whose table
 * is created on first save.
 */
using Code;
using Code.Sqlite;
using NetCommunicate;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static Code.Common;
using Role;
using Microsoft.Win32;

namespace DrawTools
{
    /// <summary>
    /// Resizable rectangle element that rebuilds its whole display from shared vote data at paint
    /// time. The settings it adds to the base are the analysis mode and two font sizes, which Clone
    /// copies and SaveToDataBase writes out.
    /// </summary>
    internal class DrawVotingAnalysis : DrawRectangleBase
    {
        /// <summary>
        /// Stores any value without a range check. In Draw, 0 shows only the title, and 1 to 11
        /// each pick one member attribute to group by. Any other value matches no case, so the
        /// title gets no suffix and the columns are drawn with headers but no rows.
        /// </summary>
        public int gs_Analysis_Mode
        {
            get { return mAnalysis_Mode; }
            set { mAnalysis_Mode = value; }
        }

        /// <summary>
        /// Non-positive input falls back to the default instead of being rejected. For example,
        /// setting 0 or -5 stores 16, while setting 20 stores 20. Draw multiplies the stored value
        /// by ScaleVal to get the bold title font size.
        /// </summary>
        public int gs_Title_Fontsize
        {
            get { return Title_Fontsize; }
            set { if (value > 0) { Title_Fontsize = value; } else { Title_Fontsize = 16; } }
        }

        /// <summary>
        /// Row and column-label font size, with the same fallback rule: 0 or less stores 12. Draw
        /// scales the stored value by ScaleVal for every label and row text.
        /// </summary>
        public int gs_mDrawAutoFontsize
        {
            get { return mDrawAutoFontsize; }
            set { if (value > 0) { mDrawAutoFontsize = value; } else { mDrawAutoFontsize = 12; } }
        }

        /// <summary>
        /// Grouping selector read by Draw's switch. 0, the default, means no attribute is assigned
        /// and Draw stops after the title bar.
        /// </summary>
        private int mAnalysis_Mode = 0;
        /// <summary>
        /// Unscaled title font size; the gs_Title_Fontsize setter keeps it positive, but Clone and
        /// the settings dialog assign it directly.
        /// </summary>
        private int Title_Fontsize = 16;
        /// <summary>
        /// Unscaled font size for column labels and rows; like Title_Fontsize, it is written
        /// directly by Clone and the settings dialog.
        /// </summary>
        private int mDrawAutoFontsize = 12;

        /// <summary>
        /// 缺省构造函数
        /// </summary>
        public DrawVotingAnalysis() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrawVotingAnalysis(int x, int y, DrawArea drawArea, int t_width, int t_height, int SqlPageid2 = 0)
        {
            // The canvas that hosts this element is recorded before any other setup.
            ParentControl = drawArea;
            // applyListWid is set here only while it is still 0. Once a value exists, later
            // constructions leave it unchanged.
            if (applyListWid.Equals(0))
            {
                // ScaleVal is cast to int before multiplying, so the fraction is dropped. With
                // ScaleVal 1.5 and t_width 300 the result is 300 × 1 = 300, not 450.
                applyListWid = t_width * (int)ScaleVal; //申请器尺寸调整
            }

            // Position and size are taken unscaled. Only the minimum sizes in MoveHandleTo are
            // multiplied by ScaleVal.
            Rectangle = new RectangleF(x, y, t_width, t_height);
            // A SqlPageid2 of 0, the default argument, means the secondary page ID is taken from
            // the current page. Any non-zero argument is stored as given.
            if (SqlPageid2 == 0)
            {
                //获取当前的二级页面ID
                pageid_2 = Code.Common.GetCuurrentSecondaryLevelID();
            }
            else
            {
                // A non-zero caller value wins over the current secondary level ID.
                pageid_2 = SqlPageid2;
            }
        }

        /// <summary>
        /// Resizes by dragging one of eight handles. Each handle moves certain edges of a copy, and
        /// every axis is checked on its own against a minimum size. A drag that would shrink one
        /// axis too far leaves that axis alone while the other axis still follows the point.
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            // Minimum sizes scale with the display. With ScaleVal 1.5, the panel cannot be dragged
            // below 300 wide or 150 high.
            double min_w = 200F * ScaleVal;    // 控件的最小宽度
            double min_h = 100F * ScaleVal;    // 控件的最小高度

            // Edits go to a copy so every test in a case reads the original Rectangle. Reading
            // half-updated values would skew the second check.
            RectangleF newRect = Rectangle;

            switch (handleNumber)
            {
                // Handle 1 moves the left and top edges while the right and bottom stay fixed. For
                // example, with X=100, Width=300 and min_w 200, dragging to X=150 gives width 250
                // at X=150. Dragging to X=250 would leave width 150, so X and Width are kept.
                case 1:
                    if (Rectangle.Width - (point.X - Rectangle.X) >= min_w)
                    {
                        newRect.Width = Rectangle.Width - (point.X - Rectangle.X);
                        newRect.X = point.X;
                    }
                    // Vertical part of handle 1, checked independently of the horizontal part. A
                    // too-small height leaves Y and Height unchanged even if the width changed.
                    if (Rectangle.Height - (point.Y - Rectangle.Y) >= min_h)
                    {
                        newRect.Height = Rectangle.Height - (point.Y - Rectangle.Y);
                        newRect.Y = point.Y;
                    }


                    break;
                // Handle 2 moves only the top edge. For example, with Y=50, Height=200 and min_h
                // 100, dragging to Y=120 gives height 130 at Y=120, which is accepted.
                case 2:
                    if (Rectangle.Height - (point.Y - Rectangle.Y) >= min_h)
                    {
                        newRect.Height = Rectangle.Height - (point.Y - Rectangle.Y);
                        newRect.Y = point.Y;
                    }
                    break;
                case 3:
                    // The expression reduces to point.X - Rectangle.X, so handle 3 moves the right
                    // edge (X stays put) together with the top edge.
                    if (Rectangle.Width + (point.X - Rectangle.X - Rectangle.Width) >= min_w)
                    {
                        newRect.Width = Rectangle.Width + (point.X - Rectangle.X - Rectangle.Width);
                    }
                    if (Rectangle.Height - (point.Y - Rectangle.Y) >= min_h)
                    {
                        newRect.Height = Rectangle.Height - (point.Y - Rectangle.Y);
                        newRect.Y = point.Y;
                    }
                    break;
                // Handle 4 moves only the right edge; the point's Y is ignored. For example, with
                // X=100 and min_w 200, a drag to X=250 gives width 150, which is refused.
                case 4:
                    if (point.X - Rectangle.X >= min_w)
                    {
                        newRect.Width = point.X - Rectangle.X;
                    }
                    break;
                // Handle 5 moves the right and bottom edges, both measured from the unchanged
                // top-left corner. For example, with X=100, Y=50, min 200×100, a drag to (350,
                // 200) gives 250×150.
                case 5:
                    if (point.X - Rectangle.X >= min_w)
                    {
                        newRect.Width = point.X - Rectangle.X;
                    }
                    if (point.Y - Rectangle.Y >= min_h)
                    {
                        newRect.Height = point.Y - Rectangle.Y;
                    }
                    break;
                // Handle 6 moves only the bottom edge. The new height is the point's distance from
                // the top.
                case 6:
                    if (point.Y - Rectangle.Y >= min_h)
                    {
                        newRect.Height = point.Y - Rectangle.Y;
                    }
                    break;
                // Handle 7 moves the left edge, as handle 1 does, and the bottom edge, as handle 6
                // does.
                case 7:
                    if (Rectangle.Width - (point.X - Rectangle.X) >= min_w)
                    {
                        newRect.Width = Rectangle.Width - (point.X - Rectangle.X);
                        newRect.X = point.X;
                    }
                    if (point.Y - Rectangle.Y >= min_h)
                    {
                        newRect.Height = point.Y - Rectangle.Y;
                    }
                    break;
                // Handle 8 moves only the left edge, keeping the right edge fixed by shrinking or
                // growing Width by the same amount X moves.
                case 8:
                    if (Rectangle.Width - (point.X - Rectangle.X) >= min_w)
                    {
                        newRect.Width = Rectangle.Width - (point.X - Rectangle.X);
                        newRect.X = point.X;
                    }

                    break;
            }
            // Written back once. A handle number outside 1 to 8 matches no case, so the rectangle
            // is reassigned unchanged.
            Rectangle = newRect;

        }

        /// <summary>
        /// Left empty, so a double-click on this element takes no action of its own.
        /// </summary>
        public override void OnDoubleClick()
        {
        }

        /// <summary>
        /// The copy starts from the default constructor, so only the rectangle, the analysis mode,
        /// the font sizes and what FillDrawObjectFields copies carry over.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawVotingAnalysis newRect = new DrawVotingAnalysis();
            newRect.Rectangle = Rectangle;
            newRect.mAnalysis_Mode = mAnalysis_Mode;
            newRect.Title_Fontsize = Title_Fontsize;
            newRect.mDrawAutoFontsize = mDrawAutoFontsize;
            FillDrawObjectFields(newRect);
            return newRect;
        }

        /// <summary>
        /// Returns the text before the first colon, so a translated label that ends in a colon can
        /// be used as a title suffix. A full-width colon is searched first and the ASCII colon only
        /// if none exists. A string with no colon is returned whole.
        /// </summary>
        private string SplictAnalysis(string data)
        {
            // Because the full-width form is tried first, "a:b：c" yields "a:b" even though an
            // ASCII colon comes earlier. "Type：" yields "Type".
            int index = data.IndexOf("：");
            if (index != -1) { 
                return data.Substring(0, index);
            }
            else
            {
                // The ASCII colon is looked for only when no full-width colon exists. For example,
                // "Type:" yields "Type".
                index = data.IndexOf(":");
                if (index != -1)
                {
                    return data.Substring(0, index);
                }
            }

            // With no colon of either kind, the input is returned unchanged, and an empty string
            // stays empty.
            return data;
        }
        /// <summary>
        /// 画图
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
          
           
            // The width factor is fixed at 1, so every multiplication by scalew below leaves
            // widths unchanged.
            float scalew = 1;
            Rectangle rect0 = new Rectangle((int)Rectangle.X, (int)Rectangle.Y,
                (int)(Rectangle.Width * scalew), (int)(Rectangle.Height));
            // Paints the whole panel background first, so the title band and columns drawn later
            // sit on top of it.
            g.FillRectangle(new SolidBrush(Color.FromArgb(244, 244, 244)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect0)));

            // The title starts as the translated base text. Each non-zero mode appends " - " and
            // the name of its grouping attribute.
            string draw_tips = LanguageSwitching.ObtainTranslation("表决分析");
            // Title-band color as ARGB strings, parsed further down; the order matches
            // Color.FromArgb(alpha, red, green, blue).
            string[] strd = new string[4] { "80", "66", "66", "66" };

            // Vote code 1 is added into coName1, code 3 into coName2 and code 2 into coName3.
            // Every new name is appended to all three lists at once, so index y refers to the same
            // name in each list.
            List<AnalysisListStruct> coName1 = new List<AnalysisListStruct>();
            List<AnalysisListStruct> coName2 = new List<AnalysisListStruct>();
            List<AnalysisListStruct> coName3 = new List<AnalysisListStruct>();

            // Tallies are rebuilt from scratch on every paint. Each case differs only in which
            // member field supplies the group name and in the title suffix.
            switch (mAnalysis_Mode)
            {
                // No attribute is assigned. The lists stay empty, and the check after the title
                // returns before any column is drawn.
                case 0:
                    draw_tips = draw_tips + " - " + LanguageSwitching.ObtainTranslation("未分配");
                    break;
                case 1:
                    draw_tips = draw_tips + " - " + LanguageSwitching.ObtainTranslation("性别");
                    // Walks every entry once. For each entry, it finds or creates that name's row
                    // in all three lists, then adds the entry's weight to the row matching its
                    // vote code.
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍

                        // Reset for each entry, so a null after the search means this name has not
                        // yet been seen.
                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;



                        // Only the empty string is replaced by the translated unknown label. A
                        // null value stays null; null names still match each other in the search
                        // and print as an empty name.
                        string Type = TouchScreenManagementData[i].Gender;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }
                        // Linear search with no early exit. Indexing coName2 and coName3 by y is
                        // valid because the three lists always have the same length and order.
                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName== Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        // First sighting of a name: a zero row is appended to each list. For
                        // example, entries A, B, A create rows A and B in every list, in that
                        // order.
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        // A weight of 0 counts as 1, and any other weight, negative ones included,
                        // is added as is. For example, two entries of name A voting code 1 with
                        // weights 0 and 3 give coName1 A = 1 + 3 = 4.
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        // Vote codes other than 1, 2 and 3 add nothing. They still create zero
                        // rows for their name in all three lists.
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }

                    }
                    break;
                case 2:
                    // Groups by mType. The translated label is cut at its colon by SplictAnalysis
                    // so the title has no trailing colon.
                    draw_tips = draw_tips + " - " + SplictAnalysis(LanguageSwitching.ObtainTranslation("类型："));
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍
                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;


                        // mType supplies the group name; an empty value becomes the translated
                        // unknown label.
                        string Type = TouchScreenManagementData[i].mType;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }

                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName == Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }

                    }
                    break;
                case 3:
                    // Groups by mLanguage; the title suffix is again cut before its colon.
                    draw_tips = draw_tips + " - " + SplictAnalysis(LanguageSwitching.ObtainTranslation("语言："));
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍
                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;

                        // mLanguage supplies the group name, with the same empty-to-unknown rule.
                        string Type = TouchScreenManagementData[i].mLanguage;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }

                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName == Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }

                    }
                    break;
                case 4:
                    // Groups by mNation, again trimming the translated label at its colon.
                    draw_tips = draw_tips + " - " + SplictAnalysis(LanguageSwitching.ObtainTranslation("民族："));
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍

                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;
                        // mNation supplies the group name, with the same empty-to-unknown rule.
                        string Type = TouchScreenManagementData[i].mNation;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }

                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName == Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }

                    }
                    break;
                case 5:
                    // Groups by mUnits. This label is used without SplictAnalysis.
                    draw_tips = draw_tips + " - " + LanguageSwitching.ObtainTranslation("单位");
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍
                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;

                        // mUnits supplies the group name, with the same empty-to-unknown rule.
                        string Type = TouchScreenManagementData[i].mUnits;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }
                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName == Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }
                    }
                    break;
                case 6:
                    // Groups by mSector. Its label is appended as translated, without trimming.
                    draw_tips = draw_tips + " - " + LanguageSwitching.ObtainTranslation("部门");
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍
                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;

                        // mSector supplies the group name, with the same empty-to-unknown rule.
                        string Type = TouchScreenManagementData[i].mSector;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }
                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName == Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }
                    }
                    break;
                case 7:
                    // Groups by mPosition, with an untrimmed label.
                    draw_tips = draw_tips + " - " + LanguageSwitching.ObtainTranslation("职务");
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍
                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;
                        // mPosition supplies the group name, with the same empty-to-unknown rule.
                        string Type = TouchScreenManagementData[i].mPosition;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }
                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName == Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }

                    }
                    break;
                case 8:
                    // Groups by mParty; the label is trimmed at its colon.
                    draw_tips = draw_tips + " - " + SplictAnalysis(LanguageSwitching.ObtainTranslation("党派："));
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍
                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;
                        // mParty supplies the group name, with the same empty-to-unknown rule.
                        string Type = TouchScreenManagementData[i].mParty;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }
                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName == Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }
                    }
                    break;
                case 9:
                    // Groups by Area, with an untrimmed label.
                    draw_tips = draw_tips + " - " + LanguageSwitching.ObtainTranslation("区域");
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍
                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;
                        // Area supplies the group name, with the same empty-to-unknown rule.
                        string Type = TouchScreenManagementData[i].Area;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }
                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName == Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }
                    }
                    break;
                case 10:
                    // Groups by mReligion; the label is trimmed at its colon.
                    draw_tips = draw_tips + " - " + SplictAnalysis(LanguageSwitching.ObtainTranslation("宗教："));
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍
                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;
                        // mReligion supplies the group name, with the same empty-to-unknown rule.
                        string Type = TouchScreenManagementData[i].mReligion;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }
                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName == Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }
                    }
                    break;
                case 11:
                    // Groups by mGroup, the last mode handled. The label is trimmed at its colon.
                    draw_tips = draw_tips + " - " + SplictAnalysis(LanguageSwitching.ObtainTranslation("组别："));
                    for (int i = 0; i < TouchScreenManagementData.Count; i++)
                    {           // 每一个消息都要检查一遍
                        AnalysisListStruct TypeOne = null;
                        AnalysisListStruct TypeTwo = null;
                        AnalysisListStruct TypeThree = null;
                        // mGroup supplies the group name, with the same empty-to-unknown rule.
                        string Type = TouchScreenManagementData[i].mGroup;
                        if (Type == "")
                        {
                            Type = LanguageSwitching.ObtainTranslation("未知");
                        }
                        for (int y = 0; y < coName1.Count; y++)
                        {
                            if (coName1[y].TypeName == Type)
                            {
                                TypeOne = coName1[y];
                            }
                            if (coName2[y].TypeName == Type)
                            {
                                TypeTwo = coName2[y];
                            }
                            if (coName3[y].TypeName == Type)
                            {
                                TypeThree = coName3[y];
                            }
                        }
                        if (TypeOne == null)
                        {
                            TypeOne = new AnalysisListStruct();
                            TypeOne.TypeName = Type;
                            TypeOne.VoteNumber = 0;
                            coName1.Add(TypeOne);
                        }
                        if (TypeTwo == null)
                        {
                            TypeTwo = new AnalysisListStruct();
                            TypeTwo.TypeName = Type;
                            TypeTwo.VoteNumber = 0;
                            coName2.Add(TypeTwo);
                        }
                        if (TypeThree == null)
                        {
                            TypeThree = new AnalysisListStruct();
                            TypeThree.TypeName = Type;
                            TypeThree.VoteNumber = 0;
                            coName3.Add(TypeThree);
                        }
                        int vote_weight1 = TouchScreenManagementData[i].mVote_weight;
                        if (vote_weight1 == 0) vote_weight1 = 1;
                        if (TouchScreenManagementData[i].UserVoteData == 1)     // 1 => 赞成
                        {
                            TypeOne.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 3)    // 3 => 反对
                        {
                            TypeTwo.VoteNumber += vote_weight1;
                        }
                        else if (TouchScreenManagementData[i].UserVoteData == 2)    // 2 => 弃权
                        {
                            TypeThree.VoteNumber += vote_weight1;
                        }
                    }
                    break;
            }





            // Bold title font at the stored size times ScaleVal. For example, size 16 at ScaleVal
            // 1.5 draws at 24.
            Font fTitle_font = new Font("Microsoft Yahei,Arial", Title_Fontsize * ScaleVal, FontStyle.Bold);

            // The measured title size sets the title band height and the horizontal centering of
            // the title text.
            SizeF size_1 = g.MeasureString(draw_tips, fTitle_font);

            // The title band spans the full panel width, and its height is the measured text
            // height plus 2.
            Rectangle rect1 = new Rectangle((int)Rectangle.X, (int)Rectangle.Y,
                (int)(Rectangle.Width * scalew), (int)size_1.Height + 2);

         
          


            // Fallback color values, overwritten below whenever strd has exactly four entries.
            int alpha = 80;
            int red = 66;
            int green = 66;
            int blue = 66;
            if (strd.Length == 4)
            {
                // Parsed from strd in ARGB order. int.Parse throws FormatException on any
                // non-numeric entry.
                alpha = int.Parse(strd[0]);
                red = int.Parse(strd[1]);
                green = int.Parse(strd[2]);
                blue = int.Parse(strd[3]);
            }




            // Translucent band behind the title, painted over the background fill.
            g.FillRectangle(new SolidBrush(Color.FromArgb(alpha, red, green, blue)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect1)));
            // Centers the title horizontally and offsets it 2 down. For example, a panel 300 wide
            // with text 120 wide starts the text 90 right of X.
            g.DrawString(draw_tips, fTitle_font, Brushes.Black, ((int)Rectangle.X + ((Rectangle.Width * scalew) - size_1.Width) / 2), Rectangle.Y + 2);

            // The title is drawn in every case. Column drawing stops here when isExitedOrNot is
            // set or no attribute is assigned.
            if (isExitedOrNot || mAnalysis_Mode == 0) { return; }
            // Top of the column area: just below the title band, whose height is the text height
            // plus 2.
            int start_Height = ((int)Rectangle.Y + (int)size_1.Height + 2);

            // Regular-weight font for column labels and rows, sized mDrawAutoFontsize times
            // ScaleVal.
            Font fTitle_font2 = new Font("Microsoft Yahei,Arial", mDrawAutoFontsize * ScaleVal);
            // A non-empty label from Common replaces the translated default for vote code 1.
            string draw_oneTips = Common.OneSignIndicates;
            if (draw_oneTips == "")
            {
                draw_oneTips = LanguageSwitching.ObtainTranslation("赞成");
            }
            SizeF size_one = g.MeasureString(draw_oneTips, fTitle_font2);
            // Two pixels of padding are added to each measured label height; the result sets the
            // height of the colored header band.
            size_one.Height = size_one.Height + 2;


            // Label for the coName2 column, taken from Common.ThreeSignIndicates unless it is
            // empty.
            string draw_threeTips = Common.ThreeSignIndicates;
            if (draw_threeTips == "")
            {
                draw_threeTips = LanguageSwitching.ObtainTranslation("反对");
            }
            SizeF size_three = g.MeasureString(draw_threeTips,fTitle_font2);
            size_three.Height = size_three.Height + 2;

            // Label for the coName3 column, taken from Common.TwoSignIndicates unless it is empty.
            string draw_twoTips = Common.TwoSignIndicates;
            if (draw_twoTips == "")
            {
                draw_twoTips = LanguageSwitching.ObtainTranslation("弃权");
            }
            SizeF size_two = g.MeasureString(draw_twoTips, fTitle_font2);
            size_two.Height = size_two.Height + 2;


            // Translucent backdrop color shared by every column.
            int columnAlpha = 50;
            int columnRed = 66;
            int columnGreen = 66;
            int columnBlue = 66;

            // Exact string comparison. A CurrentMode other than these two mode strings draws no
            // columns, leaving only the title.
            if (Common.CurrentMode == "投票")
            {
                // Three columns with 2-pixel margins and gaps, using 8 pixels in total. For
                // example, width 300 gives (300 - 8) / 3 = 97, so columns start at X+2, X+101 and
                // X+200.
                int draw_Width = (rect1.Width - 8) / 3;
                // 绘制左边框
                Rectangle rect2 = new Rectangle((int)Rectangle.X + 2, start_Height + 2,
                    (int)(draw_Width * scalew), (int)Rectangle.Height - (int)size_1.Height - 6);
                // Column backdrop height is the panel height minus the title text height minus 6.
                // For example, 200 - 24 - 6 gives 170.
                g.FillRectangle(new SolidBrush(Color.FromArgb(columnAlpha, columnRed, columnGreen, columnBlue)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect2)));               

                // Header band at the top of the column, as tall as the measured label plus 2.
                Rectangle rect3 = new Rectangle((int)Rectangle.X + 2, start_Height + 2,
                    (int)(draw_Width * scalew), (int)size_one.Height);
                // The header is filled with the same RGB color as the rows printed under it.
                g.FillRectangle(new SolidBrush(Color.FromArgb(0, 155, 77)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect3)));
                SizeF size_1_1 = g.MeasureString(draw_oneTips, fTitle_font2);
                // The label is centered in the header band using the width re-measured here.
                g.DrawString(draw_oneTips, fTitle_font2, Brushes.Black,(rect3.X + ((rect3.Width * scalew) - size_1_1.Width) / 2), rect3.Y + 2);
                // Rows begin 2 pixels below the header band.
                int start_Height2 = (rect3.Y + (int)size_one.Height + 2);

                // One row per name in coName1, each drawn 4 pixels in from the column edge. The
                // row step is the label height plus 2. Rows keep going down for every name,
                // whatever the column height.
                foreach(AnalysisListStruct logData in coName1)
                {
                    // For example, name A with weighted count 4 prints as "A : 4".
                    string drawTips3 = logData.TypeName + " : " + logData.VoteNumber;
                    g.DrawString(drawTips3, fTitle_font2, new SolidBrush(Color.FromArgb(0, 155, 77)), (rect3.X + 4), start_Height2);
                    start_Height2 += ((int)size_1_1.Height + 2);
                }

                // 绘制中间框
                Rectangle rect4 = new Rectangle((int)Rectangle.X + draw_Width + 4, start_Height + 2,
                    (int)(draw_Width * scalew), (int)Rectangle.Height - (int)size_1.Height - 6);                
                // The middle column starts after the left column and a 2-pixel gap: X + draw_Width
                // + 4.
                g.FillRectangle(new SolidBrush(Color.FromArgb(columnAlpha, columnRed, columnGreen, columnBlue)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect4)));

                Rectangle rect5 = new Rectangle((int)Rectangle.X + draw_Width + 4, start_Height + 2,
                    (int)(draw_Width * scalew), (int)size_three.Height);               

                // The middle header and its rows share one RGB color, different from the left
                // column.
                g.FillRectangle(new SolidBrush(Color.FromArgb(230, 33, 42)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect5)));

                SizeF size_2_1 = g.MeasureString(draw_threeTips, fTitle_font2);
                g.DrawString(draw_threeTips, fTitle_font2, Brushes.Black, rect5.X + ((rect5.Width * scalew) - size_2_1.Width) / 2, rect5.Y + 2);
                // Rows begin below the band using size_one's height, as in the left column, not
                // size_three's.
                int start_Height3 = rect5.Y + (int)size_one.Height + 2;
                // Lists the coName2 tallies, using the re-measured label height as the row step.
                foreach (AnalysisListStruct logData in coName2)
                {
                    string drawTips3 = logData.TypeName + " : " + logData.VoteNumber;
                    g.DrawString(drawTips3, fTitle_font2, new SolidBrush(Color.FromArgb(230, 33, 42)), (rect5.X + 4), start_Height3);
                    start_Height3 += ((int)size_2_1.Height + 2);
                }

                // 绘制右边框
                Rectangle rect6 = new Rectangle((int)Rectangle.X + draw_Width * 2 + 6, start_Height + 2,
                    (int)(draw_Width * scalew), (int)Rectangle.Height - (int)size_1.Height - 6);                
                // The right column starts at X + 2×draw_Width + 6; with width 300 and draw_Width
                // 97 that is X+200, ending at X+297.
                g.FillRectangle(new SolidBrush(Color.FromArgb(columnAlpha, columnRed, columnGreen, columnBlue)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect6)));

                Rectangle rect7 = new Rectangle((int)Rectangle.X + draw_Width * 2 + 6, start_Height + 2,
                    (int)(draw_Width * scalew), (int)size_two.Height);                              
                // Header color for the coName3 column, also used for its row text.
                g.FillRectangle(new SolidBrush(Color.FromArgb(255, 240, 0)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect7)));

                SizeF size_2_2 = g.MeasureString(draw_twoTips,  fTitle_font2);
                g.DrawString(draw_twoTips, fTitle_font2, Brushes.Black, rect7.X + ((rect7.Width * scalew) - size_2_2.Width) / 2, rect7.Y + 2);
                // Rows begin below the band, offset by size_one's height as in the other columns.
                int start_Height4 =rect7.Y + (int)size_one.Height + 2;
                // Lists the coName3 tallies in order of first appearance.
                foreach (AnalysisListStruct logData in coName3)
                {
                    string drawTips3 = logData.TypeName + " : " + logData.VoteNumber;
                    g.DrawString(drawTips3, fTitle_font2, new SolidBrush(Color.FromArgb(255, 240, 0)), (rect7.X + 4), start_Height4);
                    start_Height4 += ((int)size_2_2.Height + 2);
                }
            }
            else if(Common.CurrentMode == "2键投票")
            {
                // Two columns with margins and a gap, using 6 pixels in total. For example, width
                // 300 gives (300 - 6) / 2 = 147, so columns start at X+2 and X+151.
                int draw_Width = (rect1.Width - 6) / 2;
                // 绘制左边框
                Rectangle rect2 = new Rectangle((int)Rectangle.X + 2, start_Height + 2,
                    (int)(draw_Width * scalew), (int)Rectangle.Height - (int)size_1.Height - 6);
                // The left column uses the same geometry as the three-column layout, only
                // narrower.
                g.FillRectangle(new SolidBrush(Color.FromArgb(columnAlpha, columnRed, columnGreen, columnBlue)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect2)));                

                Rectangle rect3 = new Rectangle((int)Rectangle.X + 2, start_Height + 2,
                    (int)(draw_Width * scalew), (int)size_one.Height);
                // The left header is colored and labelled for coName1, as in the three-column
                // layout.
                g.FillRectangle(new SolidBrush(Color.FromArgb(0, 155, 77)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect3)));
                SizeF size_1_1 = g.MeasureString(draw_oneTips, fTitle_font2);
                g.DrawString(draw_oneTips, fTitle_font2, Brushes.Black, rect3.X + ((rect3.Width * scalew) - size_1_1.Width) / 2, rect3.Y + 2);
                // First row position is 2 pixels below the header band.
                int start_Height2 = (rect3.Y + (int)size_one.Height + 2);

                // Lists coName1, with rows spaced by the label height plus 2.
                foreach (AnalysisListStruct logData in coName1)
                {
                    string drawTips3 = logData.TypeName + " : " + logData.VoteNumber;
                    g.DrawString(drawTips3, fTitle_font2, new SolidBrush(Color.FromArgb(0, 155, 77)), (rect3.X + 4), start_Height2);
                    start_Height2 += ((int)size_1_1.Height + 2);
                }

                // 绘制中间框
                Rectangle rect4 = new Rectangle((int)Rectangle.X + draw_Width + 4, start_Height + 2,
                    (int)(draw_Width * scalew), (int)Rectangle.Height - (int)size_1.Height - 6);               
                // The second column sits at X + draw_Width + 4, like the middle column of the
                // three-column layout.
                g.FillRectangle(new SolidBrush(Color.FromArgb(columnAlpha, columnRed, columnGreen, columnBlue)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect4)));

                Rectangle rect5 = new Rectangle((int)Rectangle.X + draw_Width + 4, start_Height + 2,
                    (int)(draw_Width * scalew), (int)size_three.Height);              
                // The second header matches the color used for coName2 rows.
                g.FillRectangle(new SolidBrush(Color.FromArgb(230, 33, 42)), System.Drawing.Rectangle.Round(GetNormalizedRectangle(rect5)));

                SizeF size_2_1 = g.MeasureString(draw_threeTips, fTitle_font2);
                g.DrawString(draw_threeTips, fTitle_font2, Brushes.Black, rect5.X + ((rect5.Width * scalew) - size_2_1.Width) / 2, rect5.Y + 2);
                // Row start is offset by size_one's height, as in the other layout.
                int start_Height3 = rect5.Y + (int)size_one.Height + 2;


                // Only coName1 and coName2 are shown in this layout. coName3 is still tallied
                // above but not drawn.
                foreach (AnalysisListStruct logData in coName2)
                {
                    string drawTips3 = logData.TypeName + " : " + logData.VoteNumber;
                    g.DrawString(drawTips3, fTitle_font2, new SolidBrush(Color.FromArgb(230, 33, 42)), (rect5.X + 4), start_Height3);
                    start_Height3 += ((int)size_2_1.Height + 2);
                }               
            }


            
        }

        /// <summary>
        /// Rebuilds the menu on each call. Outside PROJECT operation mode the menu ends up empty.
        /// </summary>
        public override void InitContextMenu()
        {
            // Clearing first keeps repeated calls from stacking duplicate entries.
            contextMenu.Items.Clear();
            // Exact string comparison; only this mode gets the settings entry.
            if (Common.CurrentOperationMode == "PROJECT")
            {
                ToolStripItem showSet = new ToolStripMenuItem(LanguageSwitching.ObtainTranslation("显示设置"));
                contextMenu.Items.Add(showSet);
                // Removing the handler before adding it guarantees at most one subscription. On
                // the newly created item the removal has nothing to remove.
                showSet.Click -= new EventHandler(itemShowSet_Click);
                showSet.Click += new EventHandler(itemShowSet_Click);
            }
        }

        /// <summary>
        /// Opens the settings dialog preloaded with the current values. Results are copied back
        /// only when it closes with OK; the next paint uses them.
        /// </summary>
        private void itemShowSet_Click(object sender, EventArgs e)
        {
            VotingAnalysisSetting showset = new VotingAnalysisSetting();
            // The dialog starts from the current mode and both unscaled font sizes.
            showset.InitFromData(mAnalysis_Mode, Title_Fontsize, mDrawAutoFontsize);

            // On any result other than OK, the settings stay as they were.
            if (showset.ShowDialog() == DialogResult.OK)
            {
                mAnalysis_Mode = showset.Analysis_Mode;
                Title_Fontsize = showset.Title_Fontsize;
                mDrawAutoFontsize = showset.DrawAutoFontsize;
            }
        }

        /// <summary>
        /// Saves one row for this element. The table is ensured first, then a parameterized insert
        /// is handed to msqlite's command list.
        /// </summary>
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            // Must run before the insert is queued so the target table exists. The existence check
            // goes through RootNodeSingle's current meeting database rather than msqlite.
            CreateDBTable();

            GSQLiteCommand InsertCmd = new GSQLiteCommand();
            // Columns and placeholders are listed in the same order. Each call adds a new row;
            // nothing here checks for an existing row for this element.
            InsertCmd.GCommandText = "INSERT INTO TB_UNIT_VOTING_ANALYSIS(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,ANALYSIS_MODE,TITLE_FONTSIZE,AUTO_FONTSIZE,PAGEID_2) " +
                                                    "VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex,@analysis_mode,@title_fontsize,@auto_fontsize,@pageid_2);";

            InsertCmd.ParametersAddWithValue("@PAGE_ID", pageid);
            // Float coordinates are truncated to int. For example, X 120.9 is stored as 120.
            InsertCmd.ParametersAddWithValue("@x", (int)Rectangle.X);
            InsertCmd.ParametersAddWithValue("@y", (int)Rectangle.Y);
            InsertCmd.ParametersAddWithValue("@width", (int)(Rectangle.Width));
            InsertCmd.ParametersAddWithValue("@height", (int)Rectangle.Height);
            InsertCmd.ParametersAddWithValue("@tabindex", TabIndex);
            // Stores the three settings from their fields, unscaled.
            InsertCmd.ParametersAddWithValue("@analysis_mode",mAnalysis_Mode);
            InsertCmd.ParametersAddWithValue("@title_fontsize", Title_Fontsize);
            InsertCmd.ParametersAddWithValue("@auto_fontsize", mDrawAutoFontsize);
            // Saved so the element can be tied back to its secondary page.
            InsertCmd.ParametersAddWithValue("@pageid_2", pageid_2);
            // Queued on msqlite's command list rather than run inline here.
            msqlite.InsertIntoSQLiteCmdList(InsertCmd);

        }

        /// <summary>
        /// 建表
        /// </summary>
        public void CreateDBTable()
        {
            // If the instance, CurMeet or Sqlite is null, the null-conditional chain yields null.
            // null == false is false, so no table is created. Creation happens only when
            // SchemaExist returns false.
            if (RootNodeSingle.GetInstance()?.CurMeet?.Sqlite?.SchemaExist("TB_UNIT_VOTING_ANALYSIS") == false)
            {
                // Position, size and tab index are NOT NULL. The three settings columns and
                // PAGEID_2 accept nulls.
                string strSchema = "CREATE TABLE TB_UNIT_VOTING_ANALYSIS ( " +
                                        "PAGE_ID INT NOT NULL," +
                                        "X INT NOT NULL," +
                                        "Y INT NOT NULL," +
                                        "WIDTH INT NOT NULL," +
                                        "HEIGHT INT NOT NULL," +
                                        "TAB_INDEX CHAR(1) NOT NULL," +
                                        "ANALYSIS_MODE INT," +
                                        "TITLE_FONTSIZE INT," +
                                        "AUTO_FONTSIZE INT," +
                                        "PAGEID_2 INT);";
                // Dereferences the chain without null checks; this is safe only because the
                // condition above already proved every link non-null.
                RootNodeSingle.GetInstance().CurMeet.Sqlite.CreateSchema(strSchema);
            }
        }



        /// <summary>
        /// A class, not a struct. Draw holds references to list items, so adding to VoteNumber
        /// through TypeOne, TypeTwo or TypeThree updates the entry stored in the list.
        /// </summary>
        public class AnalysisListStruct
        {
            /// <summary>
            /// Group name shown before " : ". It starts empty and is set from the member's
            /// attribute or the unknown label.
            /// </summary>
            public string TypeName = "";
            /// <summary>
            /// Weighted vote total for this name and vote code, starting at 0.
            /// </summary>
            public int VoteNumber = 0;
        }
    }



}
