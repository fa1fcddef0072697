/*
 * Takes one genotype per round, passes it to the subclass's Modify and forwards whatever genotype
 * comes back; inputs that are not genotypes are rejected.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    public abstract class AbstractModifier : AbstractCube
    {
        private const string strOrigin = "origin";

        protected abstract Genotype Modify(Genotype origin);

        protected override void StoreData(Circuitable Circ)
        {
            if (!(Circ is Genotype)) throw new System.ArgumentException("Modifier can only handle Genotype typed origins");

            // The data count is 1 and each round clears the buffer, so a second stored origin
            // arises only if an earlier round threw before Rearm.
            if (!HasData(strOrigin))
                PutData(strOrigin, Circ);
            else Overflow(Circ);
        }

        protected override int GetDataCount()
        {
            return 1;
        }

        protected override Circuitable Process()
        {
            return Modify((Genotype)GetData(strOrigin));
        }

        protected override bool HasMore()
        {
            return false;
        }
    }
}
