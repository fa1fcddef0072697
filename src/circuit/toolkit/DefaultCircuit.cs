/*
 * Plain holder for a circuit's two ends: the initializer that starts it and the finish cube whose
 * item is read as the result. The cubes in between are reached only through their links.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuit = gaf.genCore.circuit.Circuit;
    public class DefaultCircuit : Circuit
	{
		private Initializer initializer;
		private FinishItem Finish;

		public DefaultCircuit(Initializer argInitializer, FinishItem argFinish){
			initializer = argInitializer;
			Finish = argFinish;
		}

		public Initializer GetInitializer(){
			return initializer;
		}

		public FinishItem GetFinish()
		{
			return Finish;
		}
	}
}
