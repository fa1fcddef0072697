/*
 * Routes each incoming circuitable to one of several branches by an integer outcome. The
 * constructor creates a ConditionVerifier for each allowed outcome, registers it as an ordinary
 * output link and stores it by outcome, so callers can attach further cubes to one branch.
 * Processing wraps the input and its computed outcome in ConditionData and broadcasts that to all
 * verifiers, and only a verifier whose trigger matches passes the original input on.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    using Cube = gaf.genCore.circuit.Cube;
    public abstract class AbstractCondition : AbstractCube
    {
        private static System.String strInput = "input";

        private System.Collections.Hashtable ConditionVerifiers = new System.Collections.Hashtable();

        public AbstractCondition(int[] AvailableConditions)
        {
            for (int i = 0; i < AvailableConditions.Length; i++)
            {
                System.Int32 cond = AvailableConditions[i];
                ConditionVerifier verifier = new ConditionVerifier(cond);

                // Hashtable.Add rejects a repeated key, so a duplicate value in
                // AvailableConditions throws here.
                ConditionVerifiers.Add(cond, verifier);

                base.AddOutputLink(verifier);
            }
        }

        protected abstract int Condition(Circuitable circ);

        protected override void StoreData(Circuitable Circ)
        {
            if (!HasData(strInput))
                PutData(strInput, Circ);
            else
                Overflow(Circ);
        }

        protected override int GetDataCount()
        {
            return 1;
        }

        protected override Circuitable Process()
        {
            Circuitable circ = (Circuitable)GetData(strInput);
            int condRes = Condition(circ);

            return new ConditionData(condRes, circ);
        }

        protected override bool HasMore()
        {
            return false;
        }

        public void AddConditionalOutputLink(int ConditionIndex, Cube Link)
        {
            // An outcome that was not given to the constructor returns null from the table, and
            // the next line then throws a NullReferenceException.
            Cube cond = (Cube)ConditionVerifiers[ConditionIndex];
            cond.AddOutputLink(Link);
        }
    }
}
