/*
 * Pool that collects 500 genotypes into a SortedPopulation, whose constructor is called with the
 * single argument false.
 */
namespace gaf.genCore.examples
{
    public class TSPPool : gaf.genCore.circuit.toolkit.AbstractPool
    {
        private static int popSize = 500;
        private static System.Object[] obj = new System.Object[] { false };

        public TSPPool()
            : base(popSize, typeof(gaf.genCore.impl.SortedPopulation), obj)
        {
        }
    }
}
