/*
 * Runs a circuit to completion. It wires its queued aggregator into the initializer, triggers the
 * initializer with a null input and drains the queue, then reads the finish cube's stored item as
 * the result genotype.
 */
namespace gaf.genCore.circuit
{
    /// <summary>
    /// The manager for the circuit.
    /// </summary>
    public class CircuitRunner
    {
        private Circuit _circuit;
        private CircuitAggregator Aggregator = new CircuitAggregatorQueued();

        public CircuitRunner(Circuit argCircuit)
        {
            _circuit = argCircuit;
        }

        public void startProcess()
        {
            // For DefaultCube-based cubes this spreads the aggregator through every linked cube,
            // so all their outputs land on the queue drained below.
            _circuit.GetInitializer().SetAggregator(Aggregator);
            _circuit.GetInitializer().Process(null);

            while (!Aggregator.IsEmpty())
                Aggregator.PerformOperation();
        }

        public Genotype GetResult()
        {
            // This yields null if the finish cube accepted nothing, and the cast throws if it kept
            // a Population.
            return (Genotype)_circuit.GetFinish().GetItem();
        }
    }
}
