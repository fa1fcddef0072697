/*
 * Lets a test drive one cube without a circuit. It links itself as the cube's output, feeds in the
 * inputs, performs aggregator operations until none remain and returns what arrived, in arrival
 * order.
 */
using System.Collections.Generic;
using gaf.genCore.circuit;
using gaf.genCore.circuit.toolkit;

namespace gaf.genCore.tests
{
    /// <summary>
    /// Feeds inputs to one cube, runs its aggregator dry and returns what the cube passed on.
    /// </summary>
    public class CubeRunner : DefaultCube
    {
        private List<Circuitable> Items = new List<Circuitable>();

        public override void Process(Circuitable circ)
        {
            Items.Add(circ);
        }

        public override System.Collections.ICollection GetProcessedData()
        {
            return Items;
        }

        public static List<Circuitable> Run(Cube cube, params Circuitable[] inputs)
        {
            CubeRunner runner = new CubeRunner();
            // Whatever the cube emits lands in Items through Process.
            cube.AddOutputLink(runner);
            foreach (Circuitable input in inputs)
                cube.Process(input);
            while (!cube.GetAggregator().IsEmpty())
                cube.GetAggregator().PerformOperation();
            return runner.Items;
        }
    }
}
