namespace gaf.genCore.circuit
{
	/// <summary>
	/// This interface is a template for events happening inside circuit elements
	/// with notification to listeners
	/// </summary>
	public interface CircuitEvent
	{
		/// <summary>
		/// The cube the event comes from.
		/// </summary>
		Cube GetSender();
		object GetData();
	}

}
