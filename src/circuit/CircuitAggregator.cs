namespace gaf.genCore.circuit
{
	/// <summary>
	/// <p>This interface should be implemented by any class of final user which wants to design
	/// a circuit operation aggregator. An operation aggregator is an operation manager that stores
	/// informations about a former operation's execution to better interpret the result of the
	/// sequence of all operations and adapt the list of their execution to get better performance.</p>
	/// </summary>
	public interface CircuitAggregator
	{
		/// <summary>
		/// Stores an operation with its parameters for a later PerformOperation.
		/// </summary>
		void PushOperation(Cube operation, Circuitable parameters);

		void PerformOperation();

		/// <summary>
		/// Reports whether any pushed operations are still waiting.
		/// </summary>
		bool IsEmpty();
	}
}
