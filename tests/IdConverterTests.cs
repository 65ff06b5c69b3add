/*
 * Checks the conversions between the two numeric id forms and the (lib, entry) pair on a single
 * example: lib 1, entry 2000345, big id 12000345 and ulong id 20003450001. String and ulong
 * arguments are mixed across the calls, and text that is not a number must raise FormatException.
 */
using System;
using EvviVel.Assistance;
using Xunit;

namespace EvviVel.Tests
{
    public class IdConverterTests
    {
        [Fact]
        public void ConvertsBigIdToUlongId()
        {
            Assert.Equal(20003450001UL, IdConverter.ConvertBigIdToUlongId("12000345"));
            Assert.Equal(20003450001UL, IdConverter.ConvertBigIdToUlongId(12000345UL));
        }

        [Fact]
        public void ConvertsUlongIdToBigId()
        {
            Assert.Equal(12000345UL, IdConverter.ConvertUlongIdToBigId(20003450001UL));
            Assert.Equal(12000345UL, IdConverter.ConvertUlongIdToBigId("20003450001"));
        }

        [Fact]
        public void SplitsBigId()
        {
            // In the big id the leading digit 1 is the lib and the remaining seven digits are the
            // entry.
            Assert.Equal(((ushort)1, 2000345u), IdConverter.ParseBigId("12000345"));
            Assert.Equal(1, IdConverter.ExtractLibFromBigId(12000345UL));
            Assert.Equal(2000345u, IdConverter.ExtractIdFromBigId("12000345"));
        }

        [Fact]
        public void SplitsUlongId()
        {
            // The ulong id holds the same pair with the entry first and the lib last, written as
            // 0001.
            Assert.Equal(((ushort)1, 2000345u), IdConverter.ParseUlongId(20003450001UL));
            Assert.Equal(1, IdConverter.ExtractLibFromUlongId("20003450001"));
            Assert.Equal(2000345u, IdConverter.ExtractIdFromUlongId(20003450001UL));
        }

        [Fact]
        public void PacksLibAndEntry()
        {
            Assert.Equal(12000345UL, IdConverter.GetBigId(1, 2000345));
            Assert.Equal(20003450001UL, IdConverter.GetUlongId(1, 2000345));
        }

        [Fact]
        public void TextThatIsNotANumberThrows()
        {
            Assert.Throws<FormatException>(() => IdConverter.ParseBigId("abc"));
            Assert.Throws<FormatException>(() => IdConverter.ParseUlongId("abc"));
        }
    }
}
