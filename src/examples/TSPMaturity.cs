/*
 * Repairs a route so that no point repeats. Scanning left to right, each value already used is
 * advanced cyclically to the next unused point. A new genotype of the same shape is built only
 * when something changed; otherwise the original object is returned.
 */
namespace gaf.genCore.examples
{
    /// <summary> Tries to get the array from one genotype to be more mature.
    /// </summary>
    public class TSPMaturity : gaf.genCore.impl.bitset.circuits.AbstractBitsetModifier
    {
        public TSPMaturity(TSPSolution argSolution)
        {
            solution = argSolution;
        }

        protected override gaf.genCore.impl.bitset.BitsetArrayGenotype Modify(gaf.genCore.impl.bitset.BitsetArrayGenotype origin)
        {
            int[] v = (int[])origin.ToStructure();

            bool changed = false;
            System.Collections.Hashtable cities = new System.Collections.Hashtable();

            for (int i = 0; i < v.Length; i++)
            {
                int cur = v[i];

                // With 4 points, [1,1,3,1] becomes [1,2,3,0]: the second 1 moves to 2, and the
                // last 1 steps through 2 and 3 and wraps to 0.
                while (cities.Contains(cur))
                {
                    cur = (cur + 1) % solution.GetTravellerPoints();
                }
                if (v[i] != cur)
                {
                    v[i] = cur;
                    changed = true;
                }
                cities.Add(cur, null);
            }

            if (changed)
            {
                gaf.genCore.impl.bitset.BitsetArrayGenotype retVal = new gaf.genCore.impl.bitset.BitsetArrayGenotype(origin.GetCellCount(), origin.GetBitsPerCell());
                retVal.FromStructure(v);
                return retVal;
            }
            else
            {
                return origin;
            }
        }

        private TSPSolution solution;
    }
}
