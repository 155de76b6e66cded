/*
 * Pins the behaviour of the static ConvertClass helpers and their string and byte-array extensions
 * with exact input and output pairs. The facts cover hex and BCD packing, byte-order conversion of
 * integers, fixed-width protocol field formatting, digit-class checks and array comparison. Each
 * Fact groups related calls, so the first failing assertion in a group hides the ones after it.
 */
using System;
using Common.Methods;
using Xunit;

public class ConvertClassTests
{
    [Fact]
    public void ConvertsBetweenHexBcdBytesAndText()
    {
        // Spaces inside the hex text are skipped. An odd last digit stands alone as its own byte,
        // so "ABC" gives 0xAB then 0x0C.
        Assert.Equal(new byte[] { 0x2D, 0x7E, 0x90, 0x80 }, ConvertClass.HexToByte("2D7E90 80"));
        Assert.Equal(new byte[] { 0xAB, 0x0C }, ConvertClass.HexToByte("ABC"));
        Assert.Equal(new byte[] { 0x12, 0x34 }, "1234".AscToBcd());
        // Odd-length text can't be packed two digits per byte, so it throws. Assert.Throws matches
        // only the exact type Exception, not a subclass.
        Assert.Throws<Exception>(() => "123".AscToBcd());
        Assert.Equal("12AB", ConvertClass.BcdToAsc(new byte[] { 0x12, 0xAB }));
        // Integers go out least significant byte first: 0x01020304 becomes 4,3,2,1, and 0x0203
        // round-trips through 3,2.
        Assert.Equal(new byte[] { 4, 3, 2, 1 }, ConvertClass.intToByte(0x01020304));
        Assert.Equal(new byte[] { 3, 2 }, ConvertClass.UInt16ToBytes(0x0203));
        Assert.Equal(0x0203, ConvertClass.BytesToUInt16(new byte[] { 3, 2 }));
        // A buffer shorter than two bytes reads as 0 instead of throwing.
        Assert.Equal(0, ConvertClass.BytesToUInt16(new byte[] { 3 }));
        Assert.Equal(0x0201, ConvertClass.bytesToInt(new byte[] { 1, 2 }));
        // With four bytes given, the result holds only the first three: 1,2,3,4 gives 0x030201.
        Assert.Equal(0x030201, ConvertClass.bytesToInt(new byte[] { 1, 2, 3, 4 }));
        // Unlike bytesToInt, the first byte is high here: 1,2 gives 0x0102, which is 258.
        Assert.Equal(258, new byte[] { 1, 2 }.bytesToStrToInt());
        Assert.Equal("0AFF", ConvertClass.bytesToHexStr(new byte[] { 0x0A, 0xFF }));
        Assert.Equal(new byte[] { 65, 66 }, ConvertClass.StrToByte("AB"));
        Assert.Equal("AB", ConvertClass.ByteToStr(new byte[] { 65, 66 }));
        Assert.Equal("", ConvertClass.ByteToStr(null));
        Assert.Equal("AB", ConvertClass.HexToStr("4142"));
        Assert.Equal("4142", ConvertClass.StrToHex("AB"));
        Assert.Equal(new byte[] { 1, 0 }, ConvertClass.PadRightNull(new byte[] { 1 }));
        Assert.Equal(new byte[] { 1 }, ConvertClass.DelRightNull(new byte[] { 1, 0 }));
        Assert.Equal(new byte[] { 1, 2 }, ConvertClass.DelRightNull(new byte[] { 1, 2 }));
        Assert.Equal("BC", ConvertClass.subByte(1, 2, new byte[] { 65, 66, 67 }));
        // A length past the end pads with NUL characters: three characters from index 2 of "ABC"
        // give C and two zeros.
        Assert.Equal("C\0\0", ConvertClass.subByte(2, 3, new byte[] { 65, 66, 67 }));
    }

    [Fact]
    public void FormatsProtocolFields()
    {
        // Each field type pads differently to the width: an pads spaces on the right, cn pads F on
        // the right, and bcn pads zeros on the left. b writes the decimal value as lowercase hex,
        // so 255 becomes 00ff. d drops the dashes of a date and gives all F when the text is not a
        // date, while y puts the dashes back. An unknown type gives null, and text longer than the
        // width throws with the value in the message.
        Assert.Equal("ab  ", "ab".ToMyString("an", 4));
        Assert.Equal("12FF", "12".ToMyString("cn", 4));
        Assert.Equal("0012", "12".ToMyString("bcn", 4));
        Assert.Equal("0000", "".ToMyString("b", 4));
        Assert.Equal("00ff", "255".ToMyString("b", 4));
        Assert.Equal("20240105", "2024-01-05".ToMyString("d", 8));
        Assert.Equal("FFFFFFFF", "no date".ToMyString("d", 8));
        Assert.Equal("2024-01-05", "20240105".ToMyString("y", 8));
        Assert.Null("1".ToMyString("zz", 4));
        var ex = Assert.Throws<Exception>(() => "12345".ToMyString("an", 4));
        Assert.Contains("12345", ex.Message);

        Assert.Equal("008F", ConvertClass.ChargeTag("8X"));
        // The number is padded with leading zeros to the width but never cut: 123 at width 2 stays
        // 123.
        Assert.Equal("05", ConvertClass.RowLen(5, 2));
        Assert.Equal("123", ConvertClass.RowLen(123, 2));
        // The start position counts from 1: three characters from position 2 of ABCDE give BCD.
        Assert.Equal("BCD", ConvertClass.Copy("ABCDE", 2, 3));
        Assert.Equal("'a'", ConvertClass.Quoted("a"));
        Assert.Equal("C:\\a\\", ConvertClass.PadLastSlash("C:\\a"));
        Assert.Equal("C:\\a\\", ConvertClass.PadLastSlash("C:\\a\\"));
        // The tag name matches without regard to case, and the values of all matching nodes are
        // joined: x and y give xy.
        Assert.Equal("xy", ConvertClass.GetNodeValue("<r><infos>x</infos><INFOS>y</INFOS></r>", "infos"));
    }

    [Fact]
    public void ChecksDigitClasses()
    {
        Assert.True(ConvertClass.IsHexadecimal("0aF9"));
        Assert.False(ConvertClass.IsHexadecimal("0g"));
        // An empty string counts as not hexadecimal.
        Assert.False(ConvertClass.IsHexadecimal(""));
        Assert.True(ConvertClass.IsOctal("017"));
        Assert.False(ConvertClass.IsOctal("8"));
        Assert.True(ConvertClass.IsBinary("0101"));
        Assert.False(ConvertClass.IsBinary("012"));
        Assert.True(ConvertClass.IsDecimal("0129"));
        Assert.False(ConvertClass.IsDecimal("1a"));
    }

    [Fact]
    public void ComparesArrays()
    {
        // Order doesn't matter, but the lengths must agree.
        Assert.True(ConvertClass.compareArr(new[] { "a", "b" }, new[] { "b", "a" }));
        Assert.False(ConvertClass.compareArr(new[] { "a", "b" }, new[] { "a", "c" }));
        Assert.False(ConvertClass.compareArr(new[] { "a" }, new[] { "a", "b" }));

        Assert.True(ConvertClass.ByteBuffEquals(new byte[] { 1, 2 }, new byte[] { 1, 2 }));
        Assert.False(ConvertClass.ByteBuffEquals(new byte[] { 1, 2 }, new byte[] { 1, 3 }));
        Assert.False(ConvertClass.ByteBuffEquals(new byte[] { 1 }, new byte[] { 1, 2 }));
        // Null never equals anything, even an empty buffer.
        Assert.False(ConvertClass.ByteBuffEquals(null, new byte[0]));

        // With a count, only the first n bytes are compared: frames that differ at index 3 match
        // with a count of 3. A buffer shorter than the count does not match.
        Assert.True(ConvertClass.ByteBuffEquals(new byte[] { 0x55, 0x01, 0x05, 9 }, new byte[] { 0x55, 0x01, 0x05, 1 }, 3));
        Assert.False(ConvertClass.ByteBuffEquals(new byte[] { 0x55, 0x03, 0x05 }, new byte[] { 0x55, 0x01, 0x05 }, 3));
        Assert.False(ConvertClass.ByteBuffEquals(new byte[] { 0x55 }, new byte[] { 0x55, 0x01 }, 2));
        Assert.False(ConvertClass.ByteBuffEquals(new byte[] { 1 }, null, 1));

        Assert.True(ConvertClass.CharBuffEquals(new[] { 'a', 'b' }, new[] { 'a', 'b' }));
        Assert.False(ConvertClass.CharBuffEquals(new[] { 'a', 'b' }, new[] { 'a', 'c' }));
        Assert.False(ConvertClass.CharBuffEquals(new[] { 'a' }, new[] { 'a', 'b' }));
        Assert.False(ConvertClass.CharBuffEquals(null, new[] { 'a' }));
    }
}
