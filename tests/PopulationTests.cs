/*
 * Checks SortedPopulation's ordering, tie handling and convergence, and TournamentSelector's
 * output count and preference. The genotypes are one-bit ones that carry only a fitness.
 */
using System.Linq;
using gaf.genCore.impl;
using gaf.genCore.impl.bitset;
using Xunit;

namespace gaf.genCore.tests
{
    public class PopulationTests
    {
        private static Genotype WithFitness(double fitness)
        {
            Genotype genotype = new BitsetArrayGenotype(1, 1);
            genotype.SetFitness(fitness);
            return genotype;
        }

        private static SortedPopulation Of(bool higherBetter, params Genotype[] genotypes)
        {
            SortedPopulation population = new SortedPopulation(higherBetter);
            foreach (Genotype genotype in genotypes)
                population.AddGenotype(genotype);
            return population;
        }

        [Theory]
        [InlineData(false, new double[] { 1, 3, 5, 5 })]
        [InlineData(true, new double[] { 5, 5, 3, 1 })]
        public void SortedPopulationKeepsTheBestFirstAndEqualFitnessInArrivalOrder(bool higherBetter, double[] expected)
        {
            Genotype firstFive = WithFitness(5), secondFive = WithFitness(5);

            // With lower better, the 5 starts alone and the 3 goes before it. The second 5 beats
            // neither, so it goes last, and the 1 goes first, giving 1, 3, 5, 5.
            SortedPopulation population = Of(higherBetter, firstFive, WithFitness(3), secondFive, WithFitness(1));

            Assert.Equal(expected, Enumerable.Range(0, population.GetCount()).Select(i => population.GetGenotype(i).GetFitness()));
            int first = Enumerable.Range(0, 4).First(i => population.GetGenotype(i) == firstFive);
            // Equal fitness keeps arrival order, so the second 5 sits right after the first.
            Assert.Same(secondFive, population.GetGenotype(first + 1));
        }

        [Fact]
        public void SortedPopulationConvergesOnceHalfShareTheBestFitness()
        {
            SortedPopulation population = Of(false, WithFitness(2), WithFitness(7), WithFitness(9), WithFitness(2), WithFitness(8));
            // The best fitness is 2, held by two of five genotypes, which gives 0.4.
            Assert.Equal(0.4, population.GetConvergenceRate());
            Assert.False(population.IsConverged());

            population.AddGenotype(WithFitness(2));
            // A third 2 makes three of six, exactly the 0.5 threshold.
            Assert.Equal(0.5, population.GetConvergenceRate());
            Assert.True(population.IsConverged());

            Assert.Throws<System.NotSupportedException>(() => population.Armageddon());
        }

        [Fact]
        public void TournamentSelectorEmitsAsManyAsThePopulationHoldsAndPrefersTheBetter()
        {
            SortedPopulation population = Of(false, Enumerable.Range(0, 50).Select(i => WithFitness(i)).ToArray());
            // Each call emits one genotype and removes one from the pool, so 50 in gives 50 out.
            Assert.Equal(50, CubeRunner.Run(new TournamentSelector(false), population).Count);

            Genotype better = WithFitness(1), worse = WithFitness(2);
            // With two in the pool, the worse one is dropped and the better one emitted. The
            // better one is then emitted again as the last one left.
            Assert.Equal(new[] { better, better }, CubeRunner.Run(new TournamentSelector(false), Of(false, worse, better)));
            Assert.Equal(new[] { worse, worse }, CubeRunner.Run(new TournamentSelector(true), Of(true, worse, better)));
        }
    }
}
