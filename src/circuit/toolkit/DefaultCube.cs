/*
 * Base for every cube here. It keeps output links and listeners, and it sends results onward by
 * pushing one operation per link onto its aggregator rather than calling the linked cubes.
 * SetAggregator spreads a new aggregator through the whole linked graph and stops at cubes that
 * already hold it, which also ends the recursion on cycles such as mutation back to maturity.
 * AddOutputLink gives the new link this cube's current aggregator, so cubes linked later still
 * join the shared queue.
 */
namespace gaf.genCore.circuit.toolkit
{
    using CircuitAggregator = gaf.genCore.circuit.CircuitAggregator;
    using CircuitAggregatorQueued = gaf.genCore.circuit.CircuitAggregatorQueued;
    using Circuitable = gaf.genCore.circuit.Circuitable;
    using Cube = gaf.genCore.circuit.Cube;
    public abstract class DefaultCube : Cube
    {
        public abstract void Process(Circuitable circ);
        public abstract System.Collections.ICollection GetProcessedData();
        public CircuitAggregator GetAggregator()
        {
            return _aggregator;
        }
        public void SetAggregator(CircuitAggregator newAggregator)
        {
            // This early return when nothing changes is what keeps propagation finite around
            // cycles in the link graph.
            if (GetAggregator() == newAggregator)
            {
                return;
            }
            _aggregator = newAggregator;
            {
                System.Collections.IEnumerator tempIt = _links.GetEnumerator();
                Cube link;
                while (tempIt.MoveNext())
                {
                    link = (Cube)tempIt.Current;
                    link.SetAggregator(newAggregator);
                }
            }
        }
        protected void Aggregate(Circuitable circParameter)
        {
            System.Collections.IEnumerator tempIt = _links.GetEnumerator();
            Cube operation;
            while (tempIt.MoveNext())
            {
                operation = (Cube)tempIt.Current;
                // Each link gets its own queue entry, and every entry holds the same circuitable
                // reference.
                GetAggregator().PushOperation(operation, circParameter);
            }
        }
        public void AddOutputLink(Cube Item)
        {
            _links.Add(Item);
            Item.SetAggregator(GetAggregator());
        }
        public void AddCircuitListener(CircuitListener Listener)
        {
            _listeners.Add(Listener);
        }
        protected void FireEvent(CircuitEvent Event)
        {
            System.Collections.IEnumerator tempIt = _listeners.GetEnumerator();
            CircuitListener listener;
            while (tempIt.MoveNext())
            {
                listener = (CircuitListener)tempIt.Current;
                listener.HandleCircuitEvent(Event);
            }
        }
        private System.Collections.ArrayList _listeners = new System.Collections.ArrayList();
        private System.Collections.ArrayList _links = new System.Collections.ArrayList();
        /// <summary>
        /// Each cube starts with a queue of its own until linking or SetAggregator replaces it.
        /// </summary>
        private CircuitAggregator _aggregator = new CircuitAggregatorQueued();
    }
}
