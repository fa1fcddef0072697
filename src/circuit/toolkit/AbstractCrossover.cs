/*
 * Collects two genotype inputs, the first stored as father and the second as mother. Once both are
 * present it hands them to the subclass's Crossover and sends the child to the linked cubes. A
 * third input before the cube rearms is rejected through Overflow.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    public abstract class AbstractCrossover : AbstractCube
    {
        private const string strFather = "father";
        private const string strMother = "mother";

        protected abstract Genotype Crossover(Genotype argFather, Genotype argMother);

        protected override void StoreData(Circuitable Circ)
        {
            // The type check throws before anything is stored or counted, so a wrong input leaves
            // both slots and the input count untouched.
            if (!(Circ is Genotype)) throw new System.ArgumentException("Crossover can only handle Genotype typed parents!");

            if (!HasData(strFather))
                PutData(strFather, Circ);
            else if (!HasData(strMother))
                PutData(strMother, Circ);
            else
                Overflow(Circ);
        }

        protected override int GetDataCount()
        {
            return 2;
        }

        protected override Circuitable Process()
        {
            return Crossover((Genotype)GetData(strFather), (Genotype)GetData(strMother));
        }

        protected override bool HasMore()
        {
            return false;
        }
    }
}
