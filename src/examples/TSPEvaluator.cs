/*
 * Scores a route genotype. If every point appears, the fitness is the summed length of consecutive
 * legs; otherwise it is 500000 divided by the number of distinct points, which grows as fewer
 * points are covered.
 */
namespace gaf.genCore.examples
{
    public class TSPEvaluator : gaf.genCore.circuit.toolkit.AbstractEvaluator
    {
        private TSPSolution solution;

        public TSPEvaluator(TSPSolution argSolution)
        {
            solution = argSolution;
        }

        private int GetCount(int[] v)
        {
            gaf.genCore.util.SizedBitset bs = new gaf.genCore.util.SizedBitset(solution.GetTravellerPoints());

            for (int i = 0; i < v.Length; i++)
                bs.Set(v[i], true);

            // Counts distinct points by setting one bit per visited index, so [0,2,2] gives 2.
            return bs.Cardinality();
        }

        private int GetSum(int[] v)
        {
            int last = 0;
            int sum = 0;

            // Each position is paired with the one before it, starting at index 1; the route is
            // not closed back to the first point.
            for (int i = 1; i < v.Length; i++)
            {
                sum += solution.GetLength(v, last, i);
                last = i;
            }

            return sum;
        }

        protected override double Evaluate(Genotype genotype)
        {
            int[] structure = (int[])genotype.ToStructure();

            int cardinality = GetCount(structure);

            if (cardinality == solution.GetTravellerPoints())
            {
                return GetSum(structure);
            }
            else
            {
                // Integer division: with 31 distinct points this gives 16129, more than the
                // largest possible full route of 31 legs of at most 299 each, 9269, so with lower
                // fitness better an incomplete route always ranks worse.
                return 500000 / cardinality;
            }
        }
    }
}
