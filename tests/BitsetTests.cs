/*
 * Checks the bitset genotype's cell layout, the one-point crossover and the one-in-ten mutator,
 * running each cube through CubeRunner.
 */
using System.Linq;
using gaf.genCore.impl.bitset;
using gaf.genCore.impl.bitset.circuits;
using Xunit;

namespace gaf.genCore.tests
{
    public class BitsetTests
    {
        [Fact]
        public void GenotypeStoresEachCellLowestBitFirstAndRoundTrips()
        {
            BitsetArrayGenotype genotype = new BitsetArrayGenotype(3, 5);
            Assert.Equal(-1, genotype.GetFitness());

            genotype.FromStructure(new[] { 1, 0, 22 });

            Assert.Equal(new[] { 1, 0, 22 }, (int[])genotype.ToStructure());
            // Cell 0 holds 1 in bit 0. Cell 2 holds 22 = 0b10110, so its bits 1, 2 and 4 inside
            // the range 10 to 14 give 11, 12 and 14.
            Assert.Equal(new[] { 0, 11, 12, 14 }, Enumerable.Range(0, 15).Where(genotype.GetBitset().Get));
        }

        [Fact]
        public void CrossoverTakesFatherCellsBeforeTheCutAndMotherCellsAfter()
        {
            int[] father = Enumerable.Range(0, 8).ToArray();
            // Father cells 0 to 7 all lie below 16 and mother cells 16 to 23 all lie at or above
            // it, so each child cell shows which parent it came from.
            int[] mother = Enumerable.Range(16, 8).ToArray();
            System.Collections.Generic.HashSet<int> cuts = new System.Collections.Generic.HashSet<int>();

            for (int run = 0; run < 200; run++)
            {
                BitsetArrayGenotype f = new BitsetArrayGenotype(8, 5), m = new BitsetArrayGenotype(8, 5);
                f.FromStructure(father);
                m.FromStructure(mother);

                BitsetArrayGenotype child = (BitsetArrayGenotype)CubeRunner.Run(new BitsetCrossover(), f, m).Single();

                int[] cells = (int[])child.ToStructure();
                // The number of leading father cells is the cut position, from 0 to 8.
                int cut = cells.TakeWhile(c => c < 16).Count();
                Assert.Equal(father.Take(cut).Concat(mother.Skip(cut)), cells);
                Assert.Equal(40, child.GetBitset().Length());
                cuts.Add(cut);
            }
            // 200 runs should reach more than five of the nine possible cuts.
            Assert.True(cuts.Count > 5);

            // Parents with different bits per cell are expected to be refused.
            Assert.Throws<System.ArgumentException>(() => CubeRunner.Run(new BitsetCrossover(), new BitsetArrayGenotype(8, 5), new BitsetArrayGenotype(8, 4)));
        }

        [Fact]
        public void MutatorFlipsOneBitOfACopyOrPassesTheGenotypeOn()
        {
            int mutated = 0;
            for (int run = 0; run < 300; run++)
            {
                BitsetArrayGenotype origin = new BitsetArrayGenotype(4, 5);

                BitsetArrayGenotype result = (BitsetArrayGenotype)CubeRunner.Run(new BitsetMutator(), origin).Single();

                // The mutator changes a clone, so the all-zero origin must stay untouched.
                Assert.Equal(0, origin.GetBitset().Cardinality());
                if (result != origin)
                {
                    mutated++;
                    Assert.Equal(1, result.GetBitset().Cardinality());
                    Assert.Equal(new[] { 4, 5 }, new[] { result.GetCellCount(), result.GetBitsPerCell() });
                }
            }
            // At one in ten, about 30 of 300 runs should mutate.
            Assert.InRange(mutated, 10, 60);
        }
    }
}
