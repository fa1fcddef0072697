/*
 * Joins several circuits under one shared start and one shared finish. The InitializerFacade, when
 * triggered, queues a null trigger for the initializer of every added circuit. Each circuit's
 * finish feeds the common BestFinishItem, which keeps the best genotype across all of them. Both
 * ends start with the facade's own queued aggregator, and AddCircuit passes it into each added
 * circuit through AddOutputLink.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuit = gaf.genCore.circuit.Circuit;
    using Circuitable = gaf.genCore.circuit.Circuitable;
    public class CircuitFacade : Circuit
    {
        private Initializer _init;
        private FinishItem _finish;
        private gaf.genCore.circuit.CircuitAggregator _aggregator = new gaf.genCore.circuit.CircuitAggregatorQueued();

        public CircuitFacade(bool higherBetter)
        {
            _init = new InitializerFacade();
            _finish = new BestFinishItem(higherBetter);

            _init.SetAggregator(_aggregator);
            _finish.SetAggregator(_aggregator);
        }

        public void AddCircuit(Circuit circuit)
        {
            _init.AddOutputLink(circuit.GetInitializer());
            // Every item the sub-circuit's finish forwards is judged again by the shared finish.
            circuit.GetFinish().AddOutputLink(_finish);
        }

        public Initializer GetInitializer()
        {
            return _init;
        }

        public FinishItem GetFinish()
        {
            return _finish;
        }
    }

    public class InitializerFacade : DefaultCube, Initializer
    {
        override public void Process(Circuitable circ)
        {
            // Queues null because each linked initializer accepts only a null trigger.
            Aggregate(null);
        }

        public Genotype GenerateGenotype()
        {
            throw new System.NotSupportedException("Only the process() method can be called in the InitializerFacade class!");
        }

        public override System.Collections.ICollection GetProcessedData()
        {
            throw new System.NotSupportedException("Only the process() method can be called in the InitializerFacade class!");
        }
    }
}
