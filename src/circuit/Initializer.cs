namespace gaf.genCore.circuit
{
    using Genotype = gaf.genCore.Genotype;

	/// <summary>
	/// The software which has to be created to run GAF has to be an extension of Initializer
	/// </summary>
	public interface Initializer : Cube
    {
		/// <returns> 
		/// a random initialized <CODE>Genotype</CODE> </returns>
		Genotype GenerateGenotype();
	}
}
