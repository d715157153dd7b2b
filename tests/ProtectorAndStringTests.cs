/*
 * Checks the asset key function and the script string helpers. They cover letter rotation,
 * comparisons with and without case, replacing, truncating, replacing one character and lenient
 * number parsing.
 */
using System;
using Mivivex.XAGE.Protector;
using Xunit;

namespace Tests
{
    public class ProtectorTests
    {
        [Fact]
        public void AssetKeyRotatesLettersWithinTheirCaseAndLeavesTheRest()
        {
            // a maps to n and z to m in both cases, a shift of 13 that wraps within the alphabet;
            // the hyphen, digits and space pass through. Thirteen is half of 26, so applying the
            // key twice gives back the input.
            Assert.Equal("nmNM-09 ", ProtectorClass.GetAssetKey("azAZ-09 "));
            Assert.Equal("Long Key 42", ProtectorClass.GetAssetKey(ProtectorClass.GetAssetKey("Long Key 42")));
            Assert.Equal("", ProtectorClass.GetAssetKey(""));
            // A null input throws, unlike empty, which gives empty.
            Assert.Throws<NullReferenceException>(() => ProtectorClass.GetAssetKey(null));
        }
    }

    public class ScriptStringHelperTests
    {
        [Fact]
        public void ComparisonsIgnoreCaseUnlessAsked()
        {
            Assert.Equal(0, ExtensionMethods.CompareTo("abc", "ABC"));
            // With true the comparison keeps case, and "abc" is expected to sort after "ABC".
            Assert.True(ExtensionMethods.CompareTo("abc", "ABC", true) > 0);
            Assert.True(ExtensionMethods.EndsWith("Castle.ZIP", ".zip"));
            // String has no two-argument EndsWith that takes a bool, so this binds to the
            // extension, where true means case counts.
            Assert.False("Castle.ZIP".EndsWith(".zip", true));
            Assert.True(ExtensionMethods.StartsWith("Castle", "cas"));
            Assert.False("Castle".StartsWith("cas", true));
        }

        [Fact]
        public void ReplaceFollowsTheCaseSetting()
        {
            // The flag is the same case switch: false lets "b" match "B", and true does not.
            Assert.Equal("AxC", "ABC".Replace("b", "x", false));
            Assert.Equal("ABC", "ABC".Replace("b", "x", true));
        }

        [Fact]
        public void TruncateAndReplaceCharAtKeepShortOrOutOfRangeInput()
        {
            Assert.Equal("Hel", "Hello".Truncate(3));
            Assert.Equal("Hi", "Hi".Truncate(5));
            Assert.Equal("Hallo", "Hello".ReplaceCharAt(1, 'a'));
            // 5 is one past the last index of "Hello", so the string comes back unchanged.
            Assert.Equal("Hello", "Hello".ReplaceCharAt(5, 'a'));
        }

        [Fact]
        public void NumbersThatDoNotParseGiveZero()
        {
            Assert.Equal(42, "42".AsInt());
            // A string that is only partly a number gives 0 rather than 4, as do null and the
            // empty string.
            Assert.Equal(0, "4x2".AsInt());
            Assert.Equal(0, ((string)null).AsInt());
            Assert.Equal(0f, "".AsFloat());
        }
    }
}
