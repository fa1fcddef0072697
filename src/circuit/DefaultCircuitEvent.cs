/*
 * Immutable event value that carries the cube that raised it and an arbitrary data object;
 * AbstractPool raises one with null data after it emits each population.
 */
namespace gaf.genCore.circuit
{
    public class DefaultCircuitEvent : CircuitEvent
    {
        private Cube Sender;
        private System.Object objData;

        public DefaultCircuitEvent(Cube argSender, System.Object argData)
        {
            Sender = argSender;
            objData = argData;
        }

        public Cube GetSender()
        {
            return Sender;
        }

        public System.Object GetData()
        {
            return objData;
        }
    }
}
