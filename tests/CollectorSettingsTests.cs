/*
 * Checks CollectorSettings through its public calls: how CheckPath resolves a path against ticked
 * and unticked entries, how AddInformation merges repeated paths, what CleanUp drops, what
 * GetHighestContaining returns, and that Save and Read round-trip a selection.
 */
using System.IO;
using Xunit;

namespace FileCollector.Tests
{
    public class CollectorSettingsTests
    {
        [Fact]
        public void TheNearestRuleDecidesAndAnExactEntryWins()
        {
            CollectorSettings CS = new CollectorSettings();
            // With no entries nothing counts as ticked.
            Assert.False(CS.CheckPath("/w/Data"));
            CS.AddInformation("/w/Data/", true);
            CS.AddInformation("/w/Data/skip", false);
            CS.AddInformation("/w/Data/skip/keep", true);
            Assert.True(CS.CheckPath("/w/Data/Sub/a.txt"));
            // Matching ignores case, and the trailing separator on the Data entry makes no
            // difference.
            Assert.True(CS.CheckPath("/W/DATA/a.txt"));
            Assert.False(CS.CheckPath("/w/Data/skip"));
            Assert.False(CS.CheckPath("/w/Data/skip/s.txt"));
            Assert.True(CS.CheckPath("/w/Data/skip/keep/k.txt"));
            // Database shares the text prefix of Data but not a whole path part, so it stays
            // unticked.
            Assert.False(CS.CheckPath("/w/Database"));
            CS.AddInformation("/", true);
            Assert.True(CS.CheckPath("/etc/x"));
        }

        [Fact]
        public void UntickingAPositiveEntryRemovesItAndANegativeOneStays()
        {
            CollectorSettings CS = new CollectorSettings();
            CS.AddInformation("/w/Data", true);
            CS.AddInformation("/w/Data/Sub", true);
            CS.AddInformation("/w/data/sub", false);
            // The second positive Sub adds nothing, and the negative one, matched ignoring case,
            // removes Sub, leaving only Data; Sub is still ticked through Data.
            Assert.Single(CS.Entries);
            Assert.True(CS.CheckPath("/w/Data/Sub"));
            CS.AddInformation("/w/Data/Sub", false);
            CS.AddInformation("/w/Data/Sub", true);
            Assert.Equal(2, CS.Entries.Count);
            Assert.Equal("/w/Data/Sub", ((CollectorSettings.CEntry)CS.Entries[1]).Path);
        }

        [Fact]
        public void CleanUpDropsEntriesThatRepeatTheirAncestor()
        {
            CollectorSettings CS = new CollectorSettings();
            CS.AddInformation("/w/Data", true);
            CS.AddInformation("/w/Data/Sub", false);
            CS.AddInformation("/w/Data/Sub/Deep", false);
            CS.AddInformation("/w/Data/a.txt", true);
            CS.AddInformation("/w/Other", false);
            CS.CleanUp();
            // Deep repeats Sub's untick and a.txt repeats Data's tick, so both go; Other is
            // unticked with no ticked ancestor, which is already the default, so it goes too.
            Assert.Equal(new[]{"/w/Data", "/w/Data/Sub"}, new[]{((CollectorSettings.CEntry)CS.Entries[0]).Path, ((CollectorSettings.CEntry)CS.Entries[1]).Path});
            Assert.Equal(2, CS.Entries.Count);
        }

        [Fact]
        public void GetHighestContainingGivesTheParentOfTheOutermostTickedAncestor()
        {
            CollectorSettings CS = new CollectorSettings();
            CS.AddInformation("/w/x/Data/Sub", true);
            Assert.Equal("/w/x/Data", CS.GetHighestContaining("/w/x/Data/Sub"));
            CS.AddInformation("/w/x", true);
            CS.AddInformation("/w/x/Data", false);
            // The outermost ticked ancestor is now /w/x, even though Data between them is
            // unticked, so its parent /w is returned; a path with no ticked ancestor gives the
            // root.
            Assert.Equal("/w", CS.GetHighestContaining("/w/x/Data/Sub"));
            Assert.Equal("/", CS.GetHighestContaining("/srv"));
            CS.AddInformation("/", true);
            Assert.Equal("/", CS.GetHighestContaining("/w/x"));
            // Once the root itself is ticked there is nothing above it, so the root comes back,
            // even for an empty path.
            Assert.Equal("/", CS.GetHighestContaining(""));
        }

        [Fact]
        public void ReadGivesBackWhatSaveWrote()
        {
            CollectorSettings CS = new CollectorSettings();
            CS.TargetPath = "/w/out";
            CS.AddInformation("/w/Data", true);
            CS.AddInformation("/w/Data/skip", false);
            string File1 = Path.GetTempFileName();
            CS.Save(File1);
            CollectorSettings Read = new CollectorSettings();
            Read.AddInformation("/old", true);
            // Read replaces the /old entry rather than adding to it, as the count of two shows.
            Read.Read(File1);
            File.Delete(File1);
            Assert.Equal("/w/out", Read.TargetPath);
            Assert.Equal(2, Read.Entries.Count);
            Assert.Equal("/w/Data/skip", ((CollectorSettings.CEntry)Read.Entries[1]).Path);
            Assert.False(((CollectorSettings.CEntry)Read.Entries[1]).Positive);
            Assert.True(Read.CheckPath("/w/Data/a.txt"));
        }
    }
}
