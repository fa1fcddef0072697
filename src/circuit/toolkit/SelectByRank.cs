/*
 * Selector that picks exactly one genotype per population, the one at the configured rank. It
 * builds a one-element pool and removes that element on the single Select call.
 */
namespace gaf.genCore.circuit.toolkit
{
    public class SelectByRank : AbstractSelector
    {
        private int Rank;

        public SelectByRank(int argRank)
        {
            Rank = argRank;
        }

        protected override Genotype Select()
        {
            System.Collections.ArrayList selPool = (System.Collections.ArrayList)GetData(strSelectionPool);

            object G = selPool[0];
            selPool.RemoveAt(0);

            return (Genotype)G;
        }

        protected override System.Collections.ICollection CreateSelectionPool(Population argPopulation)
        {
            System.Collections.ArrayList AL = new System.Collections.ArrayList();
            // A rank of 0 takes index 0 of the population.
            AL.Insert(0, argPopulation.GetGenotype(Rank));
            return AL;
        }
    }
}
