/*
 * Narrows the generic modifier to bitset genotypes: input that is not a BitsetArrayGenotype is
 * rejected with its runtime type in the message, and the rest goes to the typed Modify overload
 * that subclasses implement.
 */
namespace gaf.genCore.impl.bitset.circuits
{
    public abstract class AbstractBitsetModifier : gaf.genCore.circuit.toolkit.AbstractModifier
    {
        protected override Genotype Modify(Genotype genotypeOrigin)
        {
            if (!(genotypeOrigin is BitsetArrayGenotype)) throw new System.ArgumentException("BitsetMutator can only handle BitsetArrayGenotype typed genotypes (Passed genotype was typed " + genotypeOrigin.GetType().FullName + ")!");

            BitsetArrayGenotype origin = (BitsetArrayGenotype)genotypeOrigin;
            // The static type of origin selects the abstract BitsetArrayGenotype overload rather
            // than this method, so there is no recursion.
            return Modify(origin);
        }

        protected abstract BitsetArrayGenotype Modify(BitsetArrayGenotype origin);
    }
}
