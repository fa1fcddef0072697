/*
 * Holds pending cube calls in first-in, first-out order. PushOperation records a cube together
 * with the circuitable it should receive, and PerformOperation takes the oldest pair and calls
 * that cube's Process with it. A driver loop calls PerformOperation until IsEmpty is true, so
 * cubes hand results on through this queue instead of calling each other directly.
 */
namespace gaf.genCore.circuit
{
    public class CircuitAggregatorQueued : CircuitAggregator
    {
        private class AggregateOperation
        {
            private Cube _operation;
            private Circuitable _parameter;

            public Cube GetOperation()
            {
                return _operation;
            }

            public Circuitable GetParameter()
            {
                return _parameter;
            }

            public AggregateOperation(Cube operation, Circuitable parameter)
            {
                _operation = operation;
                _parameter = parameter;
            }
        }

        private System.Collections.ArrayList alQueue = new System.Collections.ArrayList();

        public void PushOperation(Cube operation, Circuitable parameters)
        {
            alQueue.Add(new AggregateOperation(operation, parameters));
        }

        public void PerformOperation()
        {
            // On an empty queue the ArrayList indexer throws, so callers must check IsEmpty first.
            // The entry is removed before Process runs, so that cube can push new operations onto
            // the tail.
            AggregateOperation opParam = (AggregateOperation)alQueue[0];
            alQueue.RemoveAt(0);
            opParam.GetOperation().Process(opParam.GetParameter());
        }

        public bool IsEmpty()
        {
            return (alQueue.Count == 0);
        }
    }
}
