/*
 * Runs the travelling salesman example end to end and checks its captured console output. It then
 * checks the maturity cube, which repairs routes with repeated points. Last it checks the
 * evaluator, which sums the leg lengths along an open route.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using gaf.genCore.examples;
using gaf.genCore.impl.bitset;
using Xunit;

namespace gaf.genCore.tests
{
    public class TSPSolutionTests
    {
        [Fact]
        public void MainPrintsARouteThroughAllPointsWhoseLengthIsTheFitness()
        {
            // Console output is redirected and always restored, even if Main throws.
            System.IO.TextWriter console = System.Console.Out;
            System.IO.StringWriter output = new System.IO.StringWriter();
            System.Console.SetOut(output);
            try
            {
                TSPSolution.Main(new string[0]);
            }
            finally
            {
                System.Console.SetOut(console);
            }

            // Splitting on '\n' and trimming '\r' handles both line endings, and blank lines are
            // dropped.
            string[] lines = output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToArray();
            Assert.Contains(" | Size 500 |", lines[lines.Length - 4]);
            string fitness = lines[lines.Length - 3];
            Assert.StartsWith("fitness = ", fitness);

            string[] route = lines[lines.Length - 1].Split("->");
            // The last line lists 32 points and then the fitness, all joined by "->".
            Assert.Equal(33, route.Length);
            // Range('A', 32) covers the 32 characters from 'A' upward, compared in ordinal order,
            // so each point name must appear exactly once.
            Assert.Equal(Enumerable.Range('A', 32).Select(c => ((char)c).ToString()), route.Take(32).OrderBy(s => s, System.StringComparer.Ordinal));
            Assert.Equal(fitness.Substring("fitness = ".Length), route[32]);
        }

        private static BitsetArrayGenotype Route(params int[] points)
        {
            BitsetArrayGenotype genotype = new BitsetArrayGenotype(points.Length, 5);
            genotype.FromStructure(points);
            return genotype;
        }

        [Fact]
        public void MaturityReplacesRepeatedPointsWithTheNextUnusedOne()
        {
            TSPMaturity maturity = new TSPMaturity(new TSPSolution());
            int[] repeated = Enumerable.Repeat(31, 32).ToArray();

            Genotype repaired = (Genotype)CubeRunner.Run(maturity, Route(repeated)).Single();

            // The first 31 is kept, and the 31 repeats become 0 to 30 in order.
            int[] expected = new[] { 31 }.Concat(Enumerable.Range(0, 31)).ToArray();
            Assert.Equal(expected, (int[])repaired.ToStructure());

            BitsetArrayGenotype complete = Route(expected);
            // A route with no repeats comes back as the same instance.
            Assert.Same(complete, CubeRunner.Run(new TSPMaturity(new TSPSolution()), complete).Single());
        }

        [Fact]
        public void EvaluatorSumsTheOpenRouteOrPenalisesMissingPoints()
        {
            TSPSolution solution = new TSPSolution();
            // GetLength needs the distance matrix, and GenerateDistanceMatrix is not public, so it
            // is built through reflection.
            typeof(TSPSolution).GetMethod("GenerateDistanceMatrix", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(solution, null);
            int[] points = Enumerable.Range(0, 32).Reverse().ToArray();
            int sum = 0;
            // Sums the 31 legs between neighbours, with no leg back to the start.
            for (int i = 1; i < points.Length; i++)
                sum += solution.GetLength(points, i - 1, i);

            List<circuit.Circuitable> results = CubeRunner.Run(new TSPEvaluator(solution), Route(points), Route(new[] { 0, 0 }.Concat(Enumerable.Range(1, 30)).ToArray()), Route(new int[32]));

            // 500000 / 31 is integer division, giving 16129. That value is expected for the route
            // missing one point, and 500000 for the all-zero route.
            Assert.Equal(new double[] { sum, 500000 / 31, 500000 }, results.Select(g => ((Genotype)g).GetFitness()));
        }
    }
}
