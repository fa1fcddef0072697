namespace gaf.genCore.impl.bitset.circuits
{
    /// <summary>
    /// Flips one random bit in a copy of one genotype in ten; the others pass unchanged.
    /// </summary>
    public class BitsetMutator : AbstractBitsetModifier
    {
        private static System.Random _rand = new System.Random();

        protected override BitsetArrayGenotype Modify(BitsetArrayGenotype origin)
        {
            if (_rand.Next(10) != 0)
                return origin;

            gaf.genCore.util.SizedBitset bits = (gaf.genCore.util.SizedBitset)origin.GetBitset().Clone();
            int bit = _rand.Next(bits.Length());
            bits.Set(bit, !bits.Get(bit));
            return new BitsetArrayGenotype(origin.GetCellCount(), origin.GetBitsPerCell(), bits);
        }
    }
}
