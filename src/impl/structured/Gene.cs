namespace gaf.genCore.impl.structured
{
	/// <summary>
	/// A gene has to implement this interface so structured individuals can use it
	/// without knowing anything about how it is implemented (it can be bitstrings,
	/// integers, real numbers, but also Turing machines...). Every gene is responsible
	/// of adapting the data to its own needs.
	/// 
	/// <p>A gene is a part of a genotype. The way the gene structure is representing
	/// the individual is unknown to the individual.
	/// </p>
	/// <p>A gene can have the following structure: let <b>i</b> be the position of the
	/// gene within the individual, it is represented as the <b>i</b>'s gene (like a term
	/// in a sequence).
	/// </p>
	/// <p>For example: x[i] is a vector that can represent an individual and x[i]
	/// a gene.
	/// </p>
	/// </summary>
	public interface Gene
	{
		/// <summary>
		/// "Randomizes" the gene. A gene must support randomization. The way it
		/// <i>randomizes</i> is up to the implementation. It works well with bitsets
		/// (XORs a bit sequence with values taken from a <code>Random</code>), numbers
		/// (gets new random numbers) or Turing machines (whatever that should mean).
		/// </summary>
		void Randomize();

		/// <summary>
		/// This method passes "structural data" to the gene and expects the gene
		/// to take directive of it. As with <code>Randomize()</code>, the implementation
		/// is free to handle this data as deemed fit.
		/// </summary>
		void Accept(object data);
	}
}
