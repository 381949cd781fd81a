/*
 * Checks that EmoticonDB.Singleton.FindEmoticon gives a text's emoticon category only when the
 * whole text is one known emoticon.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.Database;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using Xunit;

namespace CCDash.Tests
{
    public class EmoticonDBTests
    {
        /// <summary>
        /// The last three cases expect Nothing: a lowercase d, a trailing space and empty text do
        /// not match.
        /// </summary>
        [Theory]
        [InlineData(":-)", EmoticonCategory.SmileyFace)]
        [InlineData("=(", EmoticonCategory.FrownyFace)]
        [InlineData(";)", EmoticonCategory.WinkyFace)]
        [InlineData(":-D", EmoticonCategory.LaughingFace)]
        [InlineData("=p", EmoticonCategory.TongueFace)]
        [InlineData(":o", EmoticonCategory.SurpisedFace)]
        [InlineData(":-@", EmoticonCategory.AngryFace)]
        [InlineData(":d", EmoticonCategory.Nothing)]
        [InlineData(":) ", EmoticonCategory.Nothing)]
        [InlineData("", EmoticonCategory.Nothing)]
        public void FindEmoticon_MatchesTheWholeTextExactly(string text, EmoticonCategory expected)
        {
            Assert.Equal(expected, EmoticonDB.Singleton.FindEmoticon(text));
        }
    }
}
