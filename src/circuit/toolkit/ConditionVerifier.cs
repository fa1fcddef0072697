/*
 * One branch of a condition cube. It accepts only ConditionData, and when the carried outcome
 * equals its trigger it forwards the wrapped circuitable; otherwise it returns null, so nothing is
 * forwarded. Every branch receives every ConditionData, and at most one branch passes an input on,
 * because the triggers are distinct keys in the condition's table.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;

    class ConditionVerifier : AbstractCube
	{
		static private System.String strCondData = "condData";
		
		private int ConditionTrigger;

		public ConditionVerifier(int argConditionTrigger)
		{
			ConditionTrigger = argConditionTrigger;
		}

		protected override void StoreData(Circuitable Circ)
		{
			if (!(Circ is ConditionData)) throw new System.ArgumentException("ConditionVerifier can only deal with ConditionData! Circuitable passed was " + Circ.GetType().FullName);

			if (!HasData(strCondData))
				PutData(strCondData, Circ);
			else
				Overflow(Circ);
		}

		protected override int GetDataCount()
		{
			return 1;
		}

		protected override Circuitable Process()
		{
			ConditionData Data = (ConditionData) GetData(strCondData);
			if (Data.GetCondition() == ConditionTrigger) return Data.GetData();
			else return null;
		}

		protected override bool HasMore()
		{
			return false;
		}
	}
}
