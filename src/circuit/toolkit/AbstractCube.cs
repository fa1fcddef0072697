/*
 * Base for cubes that buffer named inputs until a fixed count has arrived. It then runs Process
 * while HasMore holds, sends each non-null result through Aggregate to every output link, and
 * clears the buffer for the next round. Subclasses decide how inputs are stored, how many make a
 * round, what Process returns and whether it repeats.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;

    public abstract class AbstractCube : DefaultCube
	{
		private System.Collections.Hashtable Data = new System.Collections.Hashtable();
		private int InputCount = 0;

		protected abstract void StoreData(Circuitable Circ);
		protected abstract int GetDataCount();
		protected abstract Circuitable Process();

		protected abstract bool HasMore();
		
		protected void PreProcess()
		{
		}

		protected virtual void PostProcess(Circuitable Result)
		{
		}

		private void Rearm()
		{
			InputCount = 0;
			Data.Clear();
		}

		protected void Overflow(Circuitable Circ)
		{
			throw new System.ArgumentException("Too many circuitables! rearm() not called?");
		}

		protected void PutData(System.String Name, System.Object Obj)
		{
			Data.Add(Name, Obj);
		}

		protected System.Object GetData(System.String Name)
		{
			return Data[Name];
		}

		protected bool HasData(System.String Name)
		{
			// A key stored with a null value counts as absent.
			return (GetData(Name) != null);
		}

		public override void Process(Circuitable Circ)
		{
			Circuitable result = null;
			StoreData(Circ);
			InputCount++;

			// The test is exact equality: with a count of 2 the first call only stores and the
			// second call processes, and a count of 0 never triggers.
			if (InputCount == GetDataCount())
			{
				do 
				{
					PreProcess();
					result = Process();
					PostProcess(result);

					// Null results are dropped, which is how ConditionVerifier blocks branches
					// that do not match.
					if (result != null)
						Aggregate(result);
				}
				while (HasMore());
				
				Rearm();
			}
		}
		
		public override System.Collections.ICollection GetProcessedData()
		{
			// Returns a live view of the buffer, so after Rearm it is empty; listeners must read
			// it during PostProcess.
			return Data.Values;
		}
	}
}
