/*
 * Converge test for the route circuit: it returns true, which routes to outcome 1, when the
 * incoming population reports that it has converged.
 */
namespace gaf.genCore.examples
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    public class TSPConvergeCondition : gaf.genCore.circuit.toolkit.AbstractBooleanCondition
    {
        protected override bool BooleanCondition(Circuitable circ)
        {
            Population p = (Population)circ;
            return p.IsConverged();
        }
    }
}
