/*
 * Builds bitset array genotypes of a fixed cell count and width, with every bit drawn as a coin
 * toss. How many it emits is passed on to the base initializer.
 */
namespace gaf.genCore.impl.bitset.circuits
{
    /// <summary>
    /// Emits its size of bitset array genotypes, every bit drawn at random.
    /// </summary>
    public class BitsetGenotypeInitializer : gaf.genCore.circuit.toolkit.AbstractInitializer
    {
        private int CellCount;
        private int BitsPerCell;
        private static System.Random _rand = new System.Random();

        public BitsetGenotypeInitializer(int argSize, int argCellCount, int argBitsPerCell)
            : base(argSize)
        {
            CellCount = argCellCount;
            BitsPerCell = argBitsPerCell;
        }

        public override Genotype GenerateGenotype()
        {
            BitsetArrayGenotype genotype = new BitsetArrayGenotype(CellCount, BitsPerCell);
            for (int i = 0; i < CellCount * BitsPerCell; i++)
                genotype.GetBitset().Set(i, _rand.Next(2) == 1);
            return genotype;
        }
    }
}
