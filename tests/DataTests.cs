/*
 * Checks Server.Data both ways: parsing a packet of 4-byte command, 4-byte length and ASCII text,
 * and the ToByte output built from the nested lists in BB.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using Server;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Length is given apart from the text so tests can make it disagree with the text.
    /// </summary>
    private static byte[] Packet(Command command, int length, string text) =>
        BitConverter.GetBytes((int)command).Concat(BitConverter.GetBytes(length)).Concat(Encoding.ASCII.GetBytes(text)).ToArray();

    [Fact]
    public void ReadsCommandAndText()
    {
        var data = new Data(Packet(Command.Message, 5, "hello"));

        Assert.Equal(Command.Message, data.cmdCommand);
        Assert.Equal("hello", data.strMessage);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(6)]
    public void ZeroOrOverlongLengthGivesNoText(int length)
    {
        Assert.Null(new Data(Packet(Command.Message, length, "hello")).strMessage);
    }

    [Fact]
    public void WritesCommandLengthCountsAndValues()
    {
        var rows = new ArrayList
        {
            new ArrayList { new ArrayList { true, (byte)7 }, new ArrayList { false } },
            new ArrayList { new ArrayList { (byte)200 }, new ArrayList { true } }
        };
        var data = new Data { cmdCommand = Command.Login, BB = new ArrayList { rows } };

        // Header: Login as 0, then length 8; then counts 1, 2, 2 and the five values flattened in
        // order, booleans as 1 and 0.
        Assert.Equal(new byte[] { 0, 0, 0, 0, 8, 0, 0, 0, 1, 2, 2, 1, 7, 0, 200, 1 }, data.ToByte());
    }

    [Fact]
    public void WritesZeroLengthWithoutTable()
    {
        var data = new Data { cmdCommand = Command.Logout, BB = null };

        Assert.Equal(new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 }, data.ToByte());
    }
}
