/*
 * Reads the Difficult_Difficult table through LocalModelManager and checks its rows and the row
 * PlayDataModule picks for a score. It then checks LocalBean's byte reader on hand-built rows. row
 * writes big-endian 16-bit values in this order: a row length, then each string as a length that
 * counts its own two bytes followed by its UTF-8 bytes, then a flag. Row.readImpl reads them back
 * in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LocalModels;
using LocalModels.Bean;
using Xunit;

public class DifficultyTableTests
{
    [Fact]
    public void TableListsItsRowsFindsByIdAndPicksTheRowForAScore()
    {
        // The runner's folder holds Resources/datas/Difficult_Difficult.bytes as a plain file, which
        // ResourcesExt would first try to open as a downloaded bundle.
        string noBundles = Directory.CreateTempSubdirectory().FullName + "/";
        ResourcesExt.setAssetBundleResourcesPath(noBundles);
        try
        {
            var model = Singleton<LocalModelManager>.getSingleton().GetDifficult_DifficultModelInstance();
            List<Difficult_Difficult> all = model.GetAllElements();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, all.ConvertAll(d => d.Id));
            Assert.Equal(new[] { 0, 100, 300, 600, 1000 }, all.ConvertAll(d => d.Score));
            Assert.Equal(new[] { 6f, 7f, 8f, 9f, 10f }, all.ConvertAll(d => d.Speed));
            Difficult_Difficult three = model.GetElementById(3);
            Assert.Equal((300, 8f, 35), (three.Score, three.Speed, three.DirChangeRate));
            Assert.Null(model.GetElementById(99));

            PlayDataModule play = new PlayDataModule();
            // The picked row has the highest score threshold not above the score. -1 is below the
            // first threshold of 0, so no row. 150 lies between 100 and 300, giving row 2. 300
            // matches row 3 exactly, and 5000 is past 1000, giving row 5.
            int?[] picked = Array.ConvertAll(new[] { -1, 150, 300, 5000 }, score =>
            {
                play.Score = score;
                return play.CurrentDifficult?.Id;
            });
            Assert.Equal(new int?[] { null, 2, 3, 5 }, picked);
        }
        finally
        {
            // Restores the default path and removes the folder even if an assertion fails. The
            // folder is still empty, so a plain Delete succeeds.
            ResourcesExt.setAssetBundleResourcesPath("Resources/");
            Directory.Delete(noBundles);
        }
    }

    /// <summary>
    /// Test bean reading a string, an int array and a bool in that order. Valid sets what readImpl
    /// returns, to reach the failure path.
    /// </summary>
    class Row : LocalBean
    {
        public string Name;
        public int[] Values;
        public bool Flag;
        public bool Valid = true;

        protected override bool readImpl()
        {
            Name = readLocalString();
            Values = readIntArray();
            Flag = readBool();
            return Valid;
        }

        public override LocalBean createBean() { return new Row(); }

        public override string GetFilename() { return "Row"; }
    }

    /// <summary>
    /// High byte first; the byte cast keeps only the low 8 bits of each shift.
    /// </summary>
    static void putShort(List<byte> bytes, int value)
    {
        bytes.Add((byte)(value >> 8));
        bytes.Add((byte)value);
    }

    static byte[] row(short length, string name, string values, short flag)
    {
        List<byte> bytes = new List<byte>();
        putShort(bytes, length);
        foreach (string text in new[] { name, values })
        {
            byte[] utf8 = Encoding.UTF8.GetBytes(text);
            // The length counts the payload plus 2. "Zoë" is 4 UTF-8 bytes, so its field holds 6.
            putShort(bytes, utf8.Length + 2);
            bytes.AddRange(utf8);
        }
        putShort(bytes, flag);
        return bytes.ToArray();
    }

    [Fact]
    public void BeanReaderStepsByWhatItReadsAndFailsOnAShortBuffer()
    {
        // Values are written as text split by semicolons, and the empty entry in 7;;-3 is skipped,
        // giving 7 and -3. A flag of 1 reads as true and 2 as false.
        byte[] first = row(0, "Zoë", "7;;-3", 1);
        byte[] both = new byte[first.Length * 2];
        first.CopyTo(both, 0);
        row(0, "", "", 2).CopyTo(both, first.Length);

        // The row length field is kept, not used: the next row starts where reading stopped.
        Row a = new Row();
        // readFromBytes returns the offset just past the row, which is where the next row is read
        // from.
        Assert.Equal(first.Length, a.readFromBytes(both, 0));
        Assert.Equal(("Zoë", true), (a.Name, a.Flag));
        Assert.Equal(new[] { 7, -3 }, a.Values);

        Row b = new Row();
        int end = b.readFromBytes(both, first.Length);
        Assert.Equal(first.Length + row(0, "", "", 2).Length, end);
        Assert.Equal(("", false), (b.Name, b.Flag));
        Assert.Empty(b.Values);

        // readImpl returning false makes readFromBytes return -1. A buffer one byte short throws
        // IndexOutOfRangeException instead.
        Assert.Equal(-1, new Row { Valid = false }.readFromBytes(first, 0));
        Assert.Throws<IndexOutOfRangeException>(() => new Row().readFromBytes(first[..^1], 0));
    }
}
