/*
 * Narrows the multi-way condition cube to two outcomes: subclasses answer a yes/no question, and
 * the answer maps to outcome 1 for true and 0 for false, each outcome with its own verifier
 * branch.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    public abstract class AbstractBooleanCondition : AbstractCondition
    {
        public static System.Int32 True = 1;
        public static System.Int32 False = 0;

        /// <summary>
        /// The base constructor registers one verifier per entry, in this order.
        /// </summary>
        private static int[] _booleanConditions = {True, False};

        protected AbstractBooleanCondition()
            : base(_booleanConditions)
        {
        }

        protected abstract bool BooleanCondition(Circuitable Circ);

        protected override int Condition(Circuitable Circ)
        {
            return (BooleanCondition(Circ) ? True : False);
        }
    }
}
