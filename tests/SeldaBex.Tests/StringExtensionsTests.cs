/*
 * Checks how the two string extensions turn each run of non-alphanumeric characters into an
 * underscore, and how they treat null.
 */
using SeldaBex.Extensions;
using Xunit;

namespace SeldaBex.Tests
{
    public class StringExtensionsTests
    {
        [Fact]
        public void RemoveSpecialCharactersReplacesEachRunWithOneUnderscore()
        {
            Assert.Equal("Red_Blue", "Red / Blue".RemoveSpecialCharacters());
            Assert.Equal("_XL_2_", " XL-2 ".RemoveSpecialCharacters());
            Assert.Null(((string)null).RemoveSpecialCharacters());
        }

        [Fact]
        public void CleanInputTrimsUnderscoresAndGivesEmptyForNull()
        {
            // CleanInput makes the same underscores and then trims them from both ends.
            Assert.Equal("XL_2", " XL-2 ".CleanInput());
            Assert.Equal("", ((string)null).CleanInput());
        }
    }
}
