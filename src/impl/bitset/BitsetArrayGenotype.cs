/*
 * Packs a genotype's integer cells into one bitset and converts between that bitset and an int
 * array. Fitness is stored beside it as a plain value that is set from outside. Cell i owns bits
 * i*BitsPerCell up to (i+1)*BitsPerCell-1.
 */
namespace gaf.genCore.impl.bitset
{
    /// <summary>
    /// Genotype holding cellCount integers of bitsPerCell bits each in one bitset, lowest bit first.
    /// </summary>
    public class BitsetArrayGenotype : Genotype
    {
        private int CellCount;
        private int BitsPerCell;
        private gaf.genCore.util.SizedBitset Bitset;
        /// <summary>
        /// Stays -1 until something calls SetFitness, so a fresh genotype reports -1.
        /// </summary>
        private double Fitness = -1;

        public BitsetArrayGenotype(int argCellCount, int argBitsPerCell)
            : this(argCellCount, argBitsPerCell, new gaf.genCore.util.SizedBitset(argCellCount * argBitsPerCell))
        {
        }

        /// <summary>
        /// The given bitset is kept, not copied, so changes made through it or through GetBitset
        /// change this genotype.
        /// </summary>
        public BitsetArrayGenotype(int argCellCount, int argBitsPerCell, gaf.genCore.util.SizedBitset argBitset)
        {
            CellCount = argCellCount;
            BitsPerCell = argBitsPerCell;
            Bitset = argBitset;
        }

        public int GetCellCount()
        {
            return CellCount;
        }

        public int GetBitsPerCell()
        {
            return BitsPerCell;
        }

        public gaf.genCore.util.SizedBitset GetBitset()
        {
            return Bitset;
        }

        public double GetFitness()
        {
            return Fitness;
        }

        public void SetFitness(double NewFitness)
        {
            Fitness = NewFitness;
        }

        public void FromStructure(object Struct)
        {
            // v must hold at least CellCount values, or the indexing throws. Bits above
            // BitsPerCell in each value are dropped, so 33 stored with 5 bits reads back as 1.
            int[] v = (int[])Struct;
            // Cell i takes bits i*BitsPerCell to (i+1)*BitsPerCell-1, lowest bit first.
            for (int i = 0; i < CellCount; i++)
                for (int b = 0; b < BitsPerCell; b++)
                    Bitset.Set(i * BitsPerCell + b, ((v[i] >> b) & 1) == 1);
        }

        public object ToStructure()
        {
            // Each cell is rebuilt from its own bits, so with 5 bits per cell, bits 1, 2 and 4 of
            // a cell give 2+4+16 = 22.
            int[] v = new int[CellCount];
            for (int i = 0; i < CellCount; i++)
                for (int b = 0; b < BitsPerCell; b++)
                    if (Bitset.Get(i * BitsPerCell + b))
                        v[i] |= 1 << b;
            return v;
        }
    }
}
