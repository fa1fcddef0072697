/*
 * Pins down SizedBitset's length growth, range ends, logic across different lengths and clone
 * behaviour. Set bits are read by index up to the set's length.
 */
using System.Linq;
using gaf.genCore.util;
using Xunit;

namespace gaf.genCore.tests
{
    public class SizedBitsetTests
    {
        private static SizedBitset Bits(int length, params int[] set)
        {
            SizedBitset bits = new SizedBitset(length);
            foreach (int i in set)
                bits.Set(i);
            return bits;
        }

        private static int[] SetBits(SizedBitset bits)
        {
            return Enumerable.Range(0, bits.Length()).Where(bits.Get).ToArray();
        }

        [Fact]
        public void SetGrowsPastTheEndButGetThereThrows()
        {
            SizedBitset bits = new SizedBitset();
            bits.Set(10);
            // Setting bit 10 of an empty set grows it to length 11.
            Assert.Equal(11, bits.Length());
            // The range end is exclusive, so 12, 13 and 14 are set. Get(15) then throws because it
            // lies past the length.
            bits.Set(12, 15, true);
            Assert.Equal(new[] { 10, 12, 13, 14 }, SetBits(bits));

            Assert.Throws<System.ArgumentOutOfRangeException>(() => bits.Get(15));
        }

        [Fact]
        public void ClearOfARangeLeavesItsEndSet()
        {
            SizedBitset bits = Bits(8, 0, 1, 2, 3, 4, 5, 6, 7);
            // Clears 2, 3 and 4; bit 5 stays set.
            bits.Clear(2, 5);
            Assert.Equal(new[] { 0, 1, 5, 6, 7 }, SetBits(bits));
            Assert.Equal(5, bits.Cardinality());
        }

        [Fact]
        public void LogicWithAShorterOrLongerSetTreatsTheMissingBitsAsFalse()
        {
            SizedBitset and = Bits(8, 0, 1, 2, 5, 6);
            // Bits 5 and 6 have no partner in the three-bit set, so they are cleared.
            and.And(Bits(3, 1, 2));
            Assert.Equal(new[] { 1, 2 }, SetBits(and));
            SizedBitset shortAnd = Bits(3, 1, 2);
            // The result takes the longer length, 8.
            shortAnd.And(Bits(8, 1, 6));
            Assert.Equal(8, shortAnd.Length());
            Assert.Equal(new[] { 1 }, SetBits(shortAnd));

            SizedBitset andNot = Bits(8, 0, 1, 5, 6);
            // Bit 1 is removed, while bits 5 and 6, past the shorter set's end, stay.
            andNot.AndNot(Bits(3, 1, 2));
            Assert.Equal(new[] { 0, 5, 6 }, SetBits(andNot));

            SizedBitset or = Bits(3, 0);
            // Or also grows the receiver to 8 so it can take bit 6.
            or.Or(Bits(8, 6));
            Assert.Equal(8, or.Length());
            Assert.Equal(new[] { 0, 6 }, SetBits(or));
        }

        [Fact]
        public void CloneSharesNoBits()
        {
            SizedBitset bits = Bits(4, 1);
            // A change to either side after cloning does not show in the other.
            SizedBitset clone = (SizedBitset)bits.Clone();
            clone.Set(2);
            bits.Clear(1);
            Assert.Equal(new[] { 1, 2 }, SetBits(clone));
            Assert.Empty(SetBits(bits));
        }
    }
}
