namespace gaf.genCore
{
	/// <summary>
	/// This interface represents a population of genotypes.
	/// The user of GAF isn't supposed to directly implement this
	/// interface. This interface is implemented by <code>BasePopulation</code>, which
	/// itself is extended by more specific classes. These classes may be chosen, 
	/// or used to build new customized population objects.
	/// </summary>
	public interface Population
	{
		/// <summary>
		/// Adds the given genotype to the population. The population subscribes
		/// at the genotype for notification about the calculation of the fitness
		/// value.
		/// </summary>
		/// <param name="G"> the genotype to add to the population </param>
		void AddGenotype(Genotype G);

		/// <summary>
		/// returns the genotype at the specified rank.
		/// </summary>
		Genotype GetGenotype(int Rank);

		/// <summary>
		/// replaces the ineffective genotypes with new random ones.
		/// </summary>
		void Armageddon();

		/// <summary>
		/// returns the population size </summary>
		int GetCount();

		/// <returns> true once at least half of the genotypes share
		/// the best fitness </returns>
		bool IsConverged();
	}
}
