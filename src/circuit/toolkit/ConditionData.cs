/*
 * Pairs a circuitable with the integer outcome a condition cube computed for it, so that the
 * verifier branches can compare the outcome and pass the original data on.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    class ConditionData : Circuitable
    {
        private Circuitable Data;
        private int Cond;

        public int GetCondition()
        {
            return Cond;
        }

        public Circuitable GetData()
        {
            return Data;
        }

        public ConditionData(int argCond, Circuitable argData)
        {
            Cond = argCond;
            Data = argData;
        }
    }
}
