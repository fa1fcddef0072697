/*
 * Adapts the generic two-parent crossover to bitset genotypes. It checks that both parents are
 * BitsetArrayGenotype with the same cell count and bits per cell. It then hands their bitsets and
 * that shape to the subclass's CrossoverBitsets and wraps the returned bitset in a new genotype of
 * the same shape.
 */
namespace gaf.genCore.impl.bitset.circuits
{
    public abstract class AbstractBitsetCrossover : gaf.genCore.circuit.toolkit.AbstractCrossover
    {
        protected override Genotype Crossover(Genotype genotypeFather, Genotype genotypeMother)
        {
            if (!(genotypeFather is BitsetArrayGenotype) || !(genotypeMother is BitsetArrayGenotype)) throw new System.ArgumentException("BitsetCrossver can only handle BitsetArrayGenotype genotype structures!");

            BitsetArrayGenotype father = (BitsetArrayGenotype)genotypeFather;
            BitsetArrayGenotype mother = (BitsetArrayGenotype)genotypeMother;

            // Both shape values must agree, so a child built with the father's shape also fits the
            // mother's bits.
            if (father.GetBitsPerCell() != mother.GetBitsPerCell() || father.GetCellCount() != mother.GetCellCount()) throw new System.ArgumentException("BitsetCrossover can only handle genotypes which describe the same array size!");

            gaf.genCore.util.SizedBitset fatherBitset = father.GetBitset();
            gaf.genCore.util.SizedBitset motherBitset = mother.GetBitset();

            int valueCount = father.GetCellCount();
            int bitsPerCell = father.GetBitsPerCell();

            gaf.genCore.util.SizedBitset crossBitsetRes = CrossoverBitsets(valueCount, bitsPerCell, fatherBitset, motherBitset);
            // The child takes the father's shape, which equals the mother's after the check above.
            return (new BitsetArrayGenotype(valueCount, bitsPerCell, crossBitsetRes));
        }

        protected abstract gaf.genCore.util.SizedBitset CrossoverBitsets(int valueCount, int bitsPerCell, gaf.genCore.util.SizedBitset fatherBitset, gaf.genCore.util.SizedBitset motherBitset);

    }
}
