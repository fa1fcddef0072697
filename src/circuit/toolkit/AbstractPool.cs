/*
 * Accumulates Size genotypes into a population object created on the first input, then emits the
 * whole population as one result and notifies listeners. The population type is given at
 * construction and built by reflection, using either a constructor that matches the runtime types
 * of the supplied arguments or the parameterless constructor. Rearm clears the buffer after each
 * emission, so the next input starts a new population.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    public abstract class AbstractPool : AbstractCube
    {
        private const string strPopulation = "population";

        private int Size;
        private System.Type PopulationClass;
        private System.Object[] PopulationInitializers;

        public AbstractPool(int argSize, System.Type argCls, System.Object[] argInitializers)
        {
            // Both interfaces are required because the population is stored as a Population and
            // emitted as a Circuitable.
            if (!typeof(Population).IsAssignableFrom(argCls) || !typeof(Circuitable).IsAssignableFrom(argCls)) throw new System.ArgumentException("Class must be implementing both Circuitable and Population interfaces!");

            Size = argSize;
            PopulationClass = argCls;
            PopulationInitializers = argInitializers;
        }

        private Population CreatePopulation()
        {
            try
            {
                if (PopulationInitializers != null)
                {
                    System.Type[] types = new System.Type[PopulationInitializers.Length];

                    // The constructor lookup uses the exact runtime types, so an argument of false
                    // looks for a constructor that takes a bool.
                    for (var i = 0; i < types.Length; ++i) types[i] = PopulationInitializers[i].GetType();

                    return (Population)PopulationClass.GetConstructor(types).Invoke(PopulationInitializers);
                }
                else
                {
                    return (Population)System.Activator.CreateInstance(PopulationClass);
                }
            }
            catch (System.Exception e)
            {
                System.Console.Error.Write(e);
                // Any failure to construct the population ends the process with exit code 1; the
                // return after it is never reached.
                System.Environment.Exit(1);
                return null;
            }
        }


        protected override void StoreData(Circuitable Circ)
        {
            Population curPop;

            if (!HasData(strPopulation))
            {
                curPop = CreatePopulation();
                PutData(strPopulation, curPop);
            }
            else
                curPop = (Population)GetData(strPopulation);

            // The population is created and stored before this check, so a rejected input still
            // leaves an empty population in the buffer.
            if (Circ is Genotype)
            {
                Genotype genotype = (Genotype)Circ;
                curPop.AddGenotype(genotype);
            }
            else
                throw new System.ArgumentException("AbstractPool can store only Genotype objects!");
        }

        protected override int GetDataCount()
        {
            return Size;
        }

        protected override Circuitable Process()
        {
            return ((Circuitable)GetData(strPopulation));
        }

        protected override bool HasMore()
        {
            return false;
        }

        protected override void PostProcess(Circuitable Result)
        {
            base.PostProcess(Result);
            // The event fires while the buffer still holds the population, so a listener can read
            // it through GetProcessedData before Rearm clears it.
            FireEvent(new DefaultCircuitEvent(this, null));
        }
    }
}
