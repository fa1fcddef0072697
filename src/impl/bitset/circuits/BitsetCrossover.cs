namespace gaf.genCore.impl.bitset.circuits
{
    /// <summary>
    /// One-point crossover at a random cell boundary: the cells before it from the father, the rest from the mother.
    /// </summary>
    public class BitsetCrossover : AbstractBitsetCrossover
    {
        private static System.Random _rand = new System.Random();

        protected override gaf.genCore.util.SizedBitset CrossoverBitsets(int valueCount, int bitsPerCell, gaf.genCore.util.SizedBitset fatherBitset, gaf.genCore.util.SizedBitset motherBitset)
        {
            int cut = _rand.Next(valueCount + 1) * bitsPerCell;
            gaf.genCore.util.SizedBitset child = new gaf.genCore.util.SizedBitset(valueCount * bitsPerCell);
            for (int i = 0; i < valueCount * bitsPerCell; i++)
                child.Set(i, (i < cut ? fatherBitset : motherBitset).Get(i));
            return child;
        }
    }
}
