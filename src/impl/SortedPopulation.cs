namespace gaf.genCore.impl
{
    /// <summary>
    /// Population that keeps its genotypes best first, so rank 0 is the best.
    /// </summary>
    public class SortedPopulation : Population, gaf.genCore.circuit.Circuitable
    {
        private bool HigherBetter;
        private System.Collections.ArrayList Genotypes = new System.Collections.ArrayList();

        public SortedPopulation(bool argHigherBetter)
        {
            HigherBetter = argHigherBetter;
        }

        public void AddGenotype(Genotype G)
        {
            // A genotype of equal fitness goes after those already there.
            int i = 0;
            while (i < Genotypes.Count && !IsBetter(G, (Genotype)Genotypes[i]))
                i++;
            Genotypes.Insert(i, G);
        }

        private bool IsBetter(Genotype a, Genotype b)
        {
            return HigherBetter ? a.GetFitness() > b.GetFitness() : a.GetFitness() < b.GetFitness();
        }

        public Genotype GetGenotype(int Rank)
        {
            return (Genotype)Genotypes[Rank];
        }

        public void Armageddon()
        {
            throw new System.NotSupportedException("SortedPopulation cannot create new genotypes!");
        }

        public int GetCount()
        {
            return Genotypes.Count;
        }

        /// <returns> the share, 0 to 1, of genotypes whose fitness equals the best one's </returns>
        public double GetConvergenceRate()
        {
            double best = GetGenotype(0).GetFitness();
            int same = 0;
            foreach (Genotype g in Genotypes)
                if (g.GetFitness() == best)
                    same++;
            return (double)same / Genotypes.Count;
        }

        public bool IsConverged()
        {
            return GetConvergenceRate() >= 0.5;
        }
    }
}
