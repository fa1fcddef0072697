namespace gaf.genCore
{
	/// <summary>
	/// This interface represents the genotype.
	/// </summary>
	public interface Genotype : gaf.genCore.circuit.Circuitable
	{
		/// <returns> the fitness of this genotype </returns>
		double GetFitness();
		/// <summary>
		/// Sets the fitness. If the NewFitness parameter is -1 (or less in general), then
		/// the fitness is considered unreliable/unknown.
		/// </summary>
		void SetFitness(double NewFitness);
		/// <summary>
		/// Leaves the data members of this genotype to match the data in the structure.
		/// </summary>
		void FromStructure(object Struct);
		/// <summary>
		/// Returns a structure that represents this genotype (e.g. in order to save
		/// to clone it or save it as an XML file).
		/// </summary>
		object ToStructure();
	}
}
