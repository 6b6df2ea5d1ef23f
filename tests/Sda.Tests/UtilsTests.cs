/*
 * Fixes the contract of Utils.CopyToCollection: items are appended in order after the existing
 * ones, and a null on either side is ignored.
 */
using System.Collections.ObjectModel;
using IXVEVO.Sda.Common;
using Xunit;

namespace Sda.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void CopyToCollectionAppendsAfterExistingItems()
        {
            var destination = new Collection<string> { "a" };
            Utils.CopyToCollection(destination, new[] { "b", "c" });
            Assert.Equal(new[] { "a", "b", "c" }, destination);
        }

        [Fact]
        public void CopyToCollectionWithNullDoesNothing()
        {
            var destination = new Collection<string> { "a" };
            Utils.CopyToCollection(destination, null);
            // A null destination must not throw either; the assertion below confirms the first
            // destination was left untouched.
            Utils.CopyToCollection(null, new[] { "b" });
            Assert.Equal(new[] { "a" }, destination);
        }
    }
}
