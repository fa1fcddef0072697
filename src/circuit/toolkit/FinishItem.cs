/*
 * End cube of a circuit. It remembers the latest input that Accept approves, whether a genotype or
 * a population, and forwards the remembered item to its own links, which lets a sub-circuit's
 * finish feed a shared finish. GetItem reads the result after the run.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    public class FinishItem : AbstractCube
    {
        private Circuitable Item = null;

        protected override void StoreData(Circuitable Circ)
        {
            if (!(Circ is Genotype) && !(Circ is Population)) throw new System.ArgumentException("FinishItem can only handle Genotype typed objects! Object passed was " + Circ.GetType().FullName);

            // A rejected input leaves the earlier item in place, and the round still completes and
            // forwards that earlier item.
            if (Accept(Circ)) Item = Circ;
        }

        virtual protected bool Accept(Circuitable argItem)
        {
            return true;
        }

        protected override int GetDataCount()
        {
            return 1;
        }

        protected override Circuitable Process()
        {
            return (GetItem());
        }

        protected override bool HasMore()
        {
            return false;
        }

        public Circuitable GetItem()
        {
            return Item;
        }
    }
}
