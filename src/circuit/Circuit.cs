namespace gaf.genCore.circuit
{
	using FinishItem = gaf.genCore.circuit.toolkit.FinishItem;

	/// <summary>
	/// This interface is mandatory for the main class of a GAF project
	/// because the execution of the genetic behaviours need to be implemented
	/// using a circuit calculus model.
	/// The class which will implement that interface needs to return all the circuit
	/// cube used in its implementation in order to let the <CODE>Executioner</CODE> 
	/// start, perform and handle the recursive execution of the circuit.
	/// </summary>
	public interface Circuit
	{
		/// <returns> 
		/// the circuit cube used to call the recursion </returns>
		Initializer GetInitializer();
		
		/// <returns> 
		/// the circuit cube used to determine if the generations have to end </returns>
		FinishItem GetFinish();
	}
}
