/*
 * Source cube that, on a single null trigger, calls GenerateGenotype again and again and forwards
 * each result until the requested number has been produced.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    using Initializer = gaf.genCore.circuit.Initializer;
    public abstract class AbstractInitializer : AbstractCube, Initializer
	{
		/// <summary> The desired number of circuitables to generate
		/// </summary>
		private int _size;
		
		public abstract Genotype GenerateGenotype();
		
		private int _counter = 0;

		public AbstractInitializer(int argSize)
		{
			_size = argSize;
		}

        protected override void StoreData(Circuitable Circ)
        {
            // Only a null trigger is allowed; any real circuitable is rejected through Overflow.
            if (Circ != null) Overflow(Circ);
        }
		
		protected override int GetDataCount()
		{
			return 1;
		}
		
		protected override Circuitable Process()
		{
			_counter++;
			return GenerateGenotype();
		}
		
		protected override bool HasMore()
		{
			// The loop stops only when the counter equals the size exactly, so a size of 3 gives
			// three calls; Rearm does not reset the counter.
			return (_size != _counter);
		}
	}
}
