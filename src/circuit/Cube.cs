namespace gaf.genCore.circuit
{
    using System.Collections;

    /// <summary>
    /// The very basic element of the circuit is the cube.
    /// This interface has to be implemented by the 
    /// <CODE>Cube</CODE> lies anywhere on the circuit
    /// (working on data then returning it to the aggregator).
    /// </summary>
    public interface Cube
	{
		/// <summary>
		/// The method used when calling or returning a <CODE>Cube</CODE>.
		/// </summary>
		/// <param name="Circ"> the parameters to give to the <CODE>Cube</CODE>'s processing method </param>
		void Process(Circuitable Circ);

        /// <summary>
        /// The outputlink pointing to the next item
        /// (used when calling a cube).
        /// </summary>
        /// <param name="Item"> is the next item in the circuit </param>
        void AddOutputLink(Cube Item);

		/// <returns> 
		/// the data this <CODE>Cube</CODE> produces.
		/// </returns>
		ICollection GetProcessedData();

		/// <summary>
		/// adds as circuitListener to this cube
		/// </summary>
		/// <seealso cref= circuitListener </seealso>
		void AddCircuitListener(CircuitListener Listener);

		/// <summary>
		/// retrieves the actual aggregator taken into account by this Cube
		/// </summary>
		/// <returns> 
		/// a <CODE>CircuitAggregator</CODE> </returns>
		CircuitAggregator GetAggregator();

        /// <summary>
        /// Modifies the <CODE>CircuitAggregator</CODE> this <CODE>Cube</CODE> is using
        ///  <P> <B> WARNING:</B> this method does <I>not</I> empty the old aggregator. This means
        ///  that you might lose data if the aggregator still have data in it that you will
        ///  not be able to monitor anymore.
        ///  </P> 
        ///  <P> <B> ALSO WARNING:</B> this method <I>always</I> set the Aggregator that is given as
        ///  a parameter - <I> even if it is null</I></P>
        /// </summary>
        /// <param name="Aggregator"/> the <CODE>CircuitAggregator</CODE> to use (which can be
        ///  null)
        void SetAggregator(CircuitAggregator Aggregator);
    }
}
