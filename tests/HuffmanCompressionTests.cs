/*
 * Round-trips byte arrays through Huffman compression and back. The inputs are empty, one byte,
 * one repeated symbol, repetitive text and seeded random data. A further test checks that one
 * coder object handles two inputs in a row.
 */
using System.Collections.Generic;
using gaf.genCore.util.compression;
using Xunit;

namespace gaf.genCore.tests
{
    public class HuffmanCompressionTests
    {
        /// <summary>
        /// Five distinct letters plus a space, repeated, give a skewed frequency table.
        /// </summary>
        private static readonly byte[] Text = System.Text.Encoding.ASCII.GetBytes("abracadabra abracadabra abracadabra");

        private static byte[] RoundTrip(HuffmanCompression coder, byte[] data)
        {
            System.IO.MemoryStream compressed = new System.IO.MemoryStream();
            coder.Compress(new System.IO.MemoryStream(data), compressed);
            System.IO.MemoryStream decompressed = new System.IO.MemoryStream();
            // Decompression reads from a new stream over the finished compressed bytes, so it
            // starts at position zero.
            coder.Decompress(new System.IO.MemoryStream(compressed.ToArray()), decompressed);
            return decompressed.ToArray();
        }

        private static byte[] Random(int length, int alphabet, int seed)
        {
            System.Random random = new System.Random(seed);
            byte[] data = new byte[length];
            for (int i = 0; i < length; i++)
                data[i] = (byte)random.Next(alphabet);
            return data;
        }

        public static IEnumerable<object[]> Inputs()
        {
            yield return new object[] { new byte[0] };
            // Empty input and a single byte cover the cases with at most one distinct symbol.
            yield return new object[] { new byte[] { 200 } };
            // A short run of one byte: the last code byte holds the codes of several symbols.
            yield return new object[] { new byte[] { 65, 65, 65, 65 } };
            yield return new object[] { Text };
            int seed = 0;
            // This adds twelve random inputs. Alphabet 2 gives few symbols and 256 lets any byte
            // value appear. Each input gets its own seed, so every run repeats exactly.
            foreach (int length in new[] { 3, 17, 250, 1000 })
                foreach (int alphabet in new[] { 2, 16, 256 })
                    yield return new object[] { Random(length, alphabet, seed++) };
        }

        [Theory]
        [MemberData(nameof(Inputs))]
        public void DecompressGivesBackEveryByteThatCompressTook(byte[] data)
        {
            Assert.Equal(data, RoundTrip(new HuffmanCompression(), data));
        }

        [Fact]
        public void OneInstanceCodesTwoInputsInTurn()
        {
            // The same instance is reused, so state left over from the first input must not
            // disturb the second.
            HuffmanCompression coder = new HuffmanCompression();
            byte[] other = Random(500, 256, 99);

            Assert.Equal(Text, RoundTrip(coder, Text));
            Assert.Equal(other, RoundTrip(coder, other));
        }
    }
}
