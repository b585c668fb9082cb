/*
 * Checks that a text file written by AppFileOperations.CreateTextFile reads back through
 * AppStringOperations.ReadPropertiesFromFileInHashTable as expected: keys match the AppLocalDefs
 * names, lines without a separator are skipped, keys and values are trimmed and only the first
 * separator splits. Each test gets a fresh folder under the temp path from the constructor, and
 * Dispose deletes it with everything written in it. The last two tests cover the failures: a
 * missing file reads as null and a write into a missing folder returns false.
 */
using System;
using System.Collections;
using System.IO;
using AppObjectsAndFunctions;
using KenBurnsEffect;
using Xunit;

namespace AppObjectsAndFunctions.Tests
{
    // The settings file: written on closing as KEY=value lines, read back on start
    public class SettingsFileTests : IDisposable
    {
        private readonly string folder;

        public SettingsFileTests()
        {
            // The N format gives 32 hex digits without hyphens; a new Guid keeps each test's files
            // apart from every other test's.
            folder = Path.Combine(Path.GetTempPath(), "kbe-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The true argument deletes recursively, so files the test wrote go too.
            Directory.Delete(folder, true);
        }

        private Hashtable WriteAndRead(string text)
        {
            string path = Path.Combine(folder, AppDefs.FILES_APPLICATION_SETTINGS_FILE);
            // Asserting the write here makes a failed write show up as such and not as a wrong
            // read.
            Assert.True(new AppFileOperations().CreateTextFile(path, text));
            return new AppStringOperations().ReadPropertiesFromFileInHashTable(path, AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR);
        }

        [Fact]
        public void SavedSettingsAreReadBackUnderTheirAppLocalDefsNames()
        {
            // The same literal keys and layout as AppSettingsOperations.SaveApplicationSettings
            string text = "SHOW_TEXTS_AT_THE_TOP=False" + AppDefs.NEWLINE
                + "SHOW_IMAGES_AT_THE_TOP=True" + AppDefs.NEWLINE
                + "IMAGE_WARPER_MODE=0" + AppDefs.NEWLINE
                + "VIGNETTE_SHAPE=3" + AppDefs.NEWLINE
                + "ROTATION_DEGREES=90" + AppDefs.NEWLINE
                + "VIGNETTE_COVERAGE=80" + AppDefs.NEWLINE
                + "BLEND_ZONE_WIDTH=35" + AppDefs.NEWLINE
                + "BLEND_SMOOTHNESS=25" + AppDefs.NEWLINE
                + "VIGNETTE_COLOR_R=20" + AppDefs.NEWLINE
                + "VIGNETTE_COLOR_G=30" + AppDefs.NEWLINE
                + "VIGNETTE_COLOR_B=240" + AppDefs.NEWLINE;

            Hashtable ht = WriteAndRead(text);

            Assert.Equal("False", ht[AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP]);
            Assert.Equal("True", ht[AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP]);
            Assert.Equal("3", ht[AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_SHAPE]);
            Assert.Equal("90", ht[AppLocalDefs.APPLICATION_SETTINGS_ROTATION_DEGREES]);
            Assert.Equal("80", ht[AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COVERAGE]);
            Assert.Equal("35", ht[AppLocalDefs.APPLICATION_SETTINGS_BLEND_ZONE_WIDTH]);
            Assert.Equal("25", ht[AppLocalDefs.APPLICATION_SETTINGS_BLEND_SMOOTHNESS]);
            Assert.Equal("20", ht[AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COLOR_R]);
            Assert.Equal("30", ht[AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COLOR_G]);
            Assert.Equal("240", ht[AppLocalDefs.APPLICATION_SETTINGS_VIGNETTE_COLOR_B]);
            // Eleven lines give eleven entries; IMAGE_WARPER_MODE is checked only through this
            // count, which also shows that no line was dropped or merged.
            Assert.Equal(11, ht.Count);
        }

        [Fact]
        public void ReaderSkipsLinesWithoutSeparatorAndKeepsLaterSeparatorsInTheValue()
        {
            // The leading empty line and the line without a separator give no entries, which
            // leaves two.
            string text = AppDefs.NEWLINE
                + "no separator here" + AppDefs.NEWLINE
                + "  VIGNETTE_SHAPE  =  2  " + AppDefs.NEWLINE
                + "FORMULA=a=b" + AppDefs.NEWLINE;

            Hashtable ht = WriteAndRead(text);

            Assert.Equal(2, ht.Count);
            // Spaces around key and value are trimmed: "  VIGNETTE_SHAPE  =  2  " gives key
            // VIGNETTE_SHAPE and value 2.
            Assert.Equal("2", ht["VIGNETTE_SHAPE"]);
            // Only the first separator splits the line, so "a=b" stays whole as the value; the
            // text assumes the separator is "=".
            Assert.Equal("a=b", ht["FORMULA"]);
        }

        [Fact]
        public void ReadingAMissingFileGivesNull()
        {
            Hashtable ht = new AppStringOperations().ReadPropertiesFromFileInHashTable(
                Path.Combine(folder, "missing.txt"), AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR);

            // Null, not an empty table, so callers must check for null before reading keys.
            Assert.Null(ht);
        }

        [Fact]
        public void WritingIntoAMissingFolderReturnsFalse()
        {
            string path = Path.Combine(folder, "no-such-folder", AppDefs.FILES_APPLICATION_SETTINGS_FILE);

            Assert.False(new AppFileOperations().CreateTextFile(path, "VIGNETTE_SHAPE=1"));
            // A failed write leaves no file behind.
            Assert.False(File.Exists(path));
        }
    }
}
