/*
 * Checks the translation tables after setting the culture the way startup does: lookup by key,
 * translation of source text through LanguageSwitching, the return of an unknown key as itself,
 * the fallback for an unknown culture, and the replacement of a new form's control texts. The
 * constructor grants every menu role before any form is built.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Code;
using Code.DigFrm;
using DrawTools;
using Role;
using Xunit;

namespace CaldeLio.Tests
{
    public class LanguageTests
    {
        public LanguageTests()
        {
            // Behind the licence: the role list a valid licence gives.
            SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(MenuRole)).Cast<int>());
        }

        // What Program.Main does to set the language.
        private static void SetLanguage(string culture)
        {
            // LANG is set first, and the same value is then passed to SetLang with MainForm's
            // type.
            LanguageHelper.LANG = culture;
            LanguageHelper.SetLang(LanguageHelper.LANG, null, typeof(MainForm), true);
        }

        [Fact]
        public void Get_GivesTheTableText_AndAnUnknownKeyItself()
        {
            SetLanguage("en-US");
            Assert.Equal("OK", LanguageSwitching.ObtainTranslation("确定"));
            Assert.Equal("Gender：", LanguageSwitching.ObtainTranslation("性别："));
            // The table text keeps its {0} placeholder, so string.Format can insert the page name.
            Assert.Equal("Delete the page \"P1\"?", string.Format(LanguageHelper.get("b_dig_form_delete_page"), "P1"));
            // A key missing from the table is returned unchanged.
            Assert.Equal("no_such_key", LanguageHelper.get("no_such_key"));
        }

        [Fact]
        public void UnknownCulture_FallsBackToTheTable()
        {
            SetLanguage("xx-XX");
            // The unknown culture is kept as given, while the texts come out as the English ones
            // that the other tests check.
            Assert.Equal("xx-XX", LanguageHelper.LANG);
            Assert.Equal("New meeting", LanguageHelper.get("solution_explore_new_meeting"));
        }

        [Fact]
        public void SetLang_GivesAFormsControlsTheTableTexts()
        {
            SetLanguage("en-US");
            // Constructing the form is all that is needed: its texts are already translated when
            // the constructor returns.
            using (SolutionExplorer explorer = new SolutionExplorer())
            {
                Assert.Equal("Meeting manager", explorer.TabText);
                Assert.Equal("Meeting control", explorer.Controls.Find("groupBox1", true)[0].Text);
                ToolStrip bar = (ToolStrip)explorer.Controls.Find("toolStrip1", true)[0];
                Assert.Equal("New meeting", bar.Items["toolStripBtnAddMeetNode"].Text);
            }
            using (ExcelSetup frm = new ExcelSetup())
            {
                Assert.StartsWith("Enter the names", frm.Controls.Find("label2", true)[0].Text);
                // The translated label text keeps a blank line, so the line breaks in its table
                // entry are real newlines.
                Assert.Contains("\n\n", frm.Controls.Find("label2", true)[0].Text);
            }
        }
    }
}
