namespace gaf.genCore.circuit
{
    /// <summary>
    /// Circuit listeners implementing this interface will be handled about an event
    /// involving a cube of the circuit and given as a circuite event
    /// </summary>
    public interface CircuitListener
    {
        /// <summary>
        /// Called by a cube for each event it reports to this listener.
        /// </summary>
        void HandleCircuitEvent(CircuitEvent Event);
    }
}
