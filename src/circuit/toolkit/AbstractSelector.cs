/*
 * Takes one population and asks the subclass to build a selection pool from it. It then calls
 * Select repeatedly and forwards each chosen genotype until the pool is empty. The loop ends only
 * if Select shrinks the pool, because HasMore checks nothing but the pool's count.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    public abstract class AbstractSelector : AbstractCube
    {
        private const string strSource = "source";
        /// <summary>
        /// Protected so that subclasses can read the pool back through GetData.
        /// </summary>
        protected const string strSelectionPool = "selectionPool";

        protected abstract Genotype Select();

        protected abstract System.Collections.ICollection CreateSelectionPool(Population argPopulation);

        protected override void StoreData(Circuitable Circ)
        {
            if (!(Circ is Population)) throw new System.ArgumentException("Selector can only handle Population typed sources!");

            if (!HasData(strSource))
            {
                PutData(strSource, Circ);
                PutData(strSelectionPool, CreateSelectionPool((Population)Circ));
            }
            else
                Overflow(Circ);
        }

        protected override int GetDataCount()
        {
            return 1;
        }

        protected override Circuitable Process()
        {
            return Select();
        }

        protected override bool HasMore()
        {
            System.Collections.ICollection selPool = (System.Collections.ICollection)GetData(strSelectionPool);
            // The check runs after each Select, so the do-while loop calls Select once even if
            // CreateSelectionPool returned an empty pool.
            return selPool.Count != 0;
        }
    }
}
