/*
 * Entry point and listener for the 32-point route example. It fills a seeded random distance table
 * for every pair of points and prints it. It then wraps one built circuit in a CircuitFacade with
 * lower fitness better, runs it, and prints the best route with its fitness and the elapsed time.
 * It also supplies leg lengths to the evaluator and prints the best route of each generation when
 * a pool reports.
 */
namespace gaf.genCore.examples
{
    using Cube = gaf.genCore.circuit.Cube;
    using xml = gaf.genCore.circuit.xml;
    public class TSPSolution : gaf.genCore.circuit.CircuitListener
    {
        private System.Collections.Hashtable driveLengths = new System.Collections.Hashtable();

        public int GetLength(int[] v, int last, int cur)
        {
            // The two indices are ordered so the lookup key has the smaller one first, matching
            // how the table was filled: v[last]=7 and v[cur]=3 look up the pair 3 to 7.
            int lesser = v[last];
            int larger = v[cur];

            if (lesser > larger)
            {
                int tmp = larger;
                larger = lesser;
                lesser = tmp;
            }

            if (lesser == larger)
                return 0;

            return (int)driveLengths[new Drive(GetTravellerPoints(), lesser, larger)];
        }

        private void PrintRoute(int[] v)
        {
            int sum = 0;
            for (int i = 0; i < v.Length; i++)
            {
                // Points print as letters starting at A, and the sum covers the same consecutive
                // legs the evaluator adds up.
                char cur = (char)(v[i] + (int)'A');
                System.Console.Out.Write(cur + "->");
                if (i > 0)
                    sum += GetLength(v, (i - 1), i);
            }
            System.Console.Out.WriteLine(sum);
        }

        private gaf.genCore.circuit.Circuit CreateCubeFromFile()
        {
            string filename = "";
            gaf.genCore.circuit.xml.XMLCircuit parser = new gaf.genCore.circuit.xml.XMLCircuit();
            return parser.GetCircuit(this, filename);
        }

        private void GenerateDistanceMatrix()
        {
            // The fixed seed 100 produces the same distance table on every run.
            System.Random r = new System.Random(100);
            for (int xyz = 0; xyz < GetTravellerPoints(); xyz++)
            {
                // Only pairs whose first index is smaller are filled, which is why GetLength sorts
                // its indices.
                for (int i = xyz + 1; i < GetTravellerPoints(); i++)
                {
                    int length = r.Next(300);
                    Drive d = new Drive(GetTravellerPoints(), xyz, i);
                    driveLengths[d] = length;
                }
            }
        }

        private void PrintDistanceMatrix()
        {
            // print title line
            System.Console.Out.Write("\t");
            for (int xyz = 0; xyz < GetTravellerPoints(); xyz++)
            {
                char cur = (char)(xyz + (int)'A');
                System.Console.Out.Write(cur + "\t");
            }
            System.Console.Out.WriteLine();

            // print each line title + 2 entry cols
            for (int i = 0; i < GetTravellerPoints(); i++)
            {
                char cur = (char)(i + (int)'A');
                System.Console.Out.Write(cur + "\t");
                // Pads past the diagonal so that each row prints only its upper-triangle entries.
                for (int j = 0; j < (i + 1); j++)
                    System.Console.Out.Write("\t");

                // print rest of cols
                for (int x = (i + 1); x < GetTravellerPoints(); x++)
                {
                    Drive d = new Drive(GetTravellerPoints(), i, x);
                    System.Console.Out.Write(driveLengths[d] + "\t");
                }

                System.Console.Out.WriteLine();
            }
        }

        private void GenerateMatrixAndSolve()
        {
            GenerateDistanceMatrix();
            PrintDistanceMatrix();


            // create an aggregate beast
            gaf.genCore.circuit.toolkit.CircuitFacade facade = new gaf.genCore.circuit.toolkit.CircuitFacade(false);

            // create more than one circuit
            for (int i = 0; i < 1; i++)
            {
                // Each pass builds an independent circuit, and the facade keeps the best result
                // across them.
                gaf.genCore.circuit.Circuit circuit = CreateCubeFromFile();

                facade.AddCircuit(circuit);
            }

            long startTime = System.DateTime.Now.Ticks;
            gaf.genCore.Genotype result = DoSolve(facade);
            // DateTime ticks are 100 nanoseconds, so dividing by 10000 gives milliseconds.
            startTime = (System.DateTime.Now.Ticks - startTime) / (long)10000;

            System.Console.Out.WriteLine("fitness = " + result.GetFitness());
            System.Console.Out.WriteLine("ticks(msec) : " + startTime);

            int[] g = (int[])result.ToStructure();
            PrintRoute(g);
        }

        private gaf.genCore.Genotype DoSolve(gaf.genCore.circuit.Circuit c)
        {
            gaf.genCore.circuit.CircuitRunner runner = new gaf.genCore.circuit.CircuitRunner(c);
            runner.startProcess();

            gaf.genCore.Genotype result = runner.GetResult();
            return result;
        }

        [System.STAThreadAttribute()]
        public static void Main(string[] args)
        {
            new TSPSolution().GenerateMatrixAndSolve();
        }

        public int GetTravellerPoints()
        {
            // Fixed at 32; the distance table, the evaluator and the maturity repair all depend on
            // this count.
            return 32;
        }

        public void HandleCircuitEvent(gaf.genCore.circuit.CircuitEvent Event)
        {
            if (Event.GetSender() is gaf.genCore.circuit.toolkit.AbstractPool)
            {
                // The pool's buffer holds only the population key, so the first value is the
                // population itself.
                System.Collections.IEnumerator itor = ((System.Collections.IEnumerable)Event.GetSender().GetProcessedData()).GetEnumerator();
                itor.Reset();
                itor.MoveNext();
                gaf.genCore.impl.SortedPopulation pop = (gaf.genCore.impl.SortedPopulation)itor.Current;


                int[] v = (int[])pop.GetGenotype(0).ToStructure();
                PrintRoute(v);

                // Index 499 is the last of the 500 genotypes that TSPPool collects.
                System.Console.Out.WriteLine(" | Size " + pop.GetCount() + " | BestFitness " + pop.GetGenotype(0).GetFitness() + " | WorstFitness " + pop.GetGenotype(499).GetFitness() + " | Convergence " + pop.GetConvergenceRate().ToString("0.00"));
            }
        }
    }
}
