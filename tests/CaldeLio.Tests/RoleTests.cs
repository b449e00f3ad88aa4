/*
 * HasRole is checked against the slash-separated role string of the SelfRole singleton, including
 * empty and non-numeric entries and an empty string, and the string is restored afterward.
 */
using Role;
using Xunit;

namespace CaldeLio.Tests
{
    public class RoleTests
    {
        [Fact]
        public void HasRole_MatchesWholeNumbersOfTheLicenceRoleList()
        {
            string saved = SelfRole.getInstance().RoleString;
            try
            {
                // The string holds two numbers, an empty entry and a non-number; SETUP matches
                // none of them.
                SelfRole.getInstance().RoleString = "3/12//x/";
                Assert.True(SelfRole.HasRole(MenuRole.MIC));
                Assert.True(SelfRole.HasRole(MenuRole.Meeting_Manage_Current));
                Assert.False(SelfRole.HasRole(MenuRole.SETUP));
                SelfRole.getInstance().RoleString = string.Empty;
                Assert.False(SelfRole.HasRole(MenuRole.MIC));
            }
            finally
            {
                SelfRole.getInstance().RoleString = saved;
            }
        }
    }
}
