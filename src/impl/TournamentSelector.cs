namespace gaf.genCore.impl
{
    /// <summary>
    /// Draws two genotypes of the pool, drops the worse and emits the better, until the pool is empty.
    /// </summary>
    public class TournamentSelector : gaf.genCore.circuit.toolkit.AbstractSelector
    {
        private bool HigherBetter;
        private static System.Random _rand = new System.Random();

        public TournamentSelector(bool argHigherBetter)
        {
            HigherBetter = argHigherBetter;
        }

        protected override Genotype Select()
        {
            System.Collections.ArrayList selPool = (System.Collections.ArrayList)GetData(strSelectionPool);

            // The last one left is removed and emitted, which ends the selector loop.
            if (selPool.Count == 1)
            {
                Genotype last = (Genotype)selPool[0];
                selPool.RemoveAt(0);
                return last;
            }

            int i = _rand.Next(selPool.Count);
            int j = _rand.Next(selPool.Count - 1);
            if (j >= i)
                j++;

            Genotype a = (Genotype)selPool[i];
            Genotype b = (Genotype)selPool[j];
            bool bBetter = HigherBetter ? b.GetFitness() > a.GetFitness() : b.GetFitness() < a.GetFitness();

            selPool.RemoveAt(bBetter ? i : j);
            return bBetter ? b : a;
        }

        protected override System.Collections.ICollection CreateSelectionPool(Population argPopulation)
        {
            System.Collections.ArrayList AL = new System.Collections.ArrayList();
            for (int i = 0; i < argPopulation.GetCount(); i++)
                AL.Add(argPopulation.GetGenotype(i));
            return AL;
        }
    }
}
