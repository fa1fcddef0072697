namespace gaf.genCore.util.compression
{
	using Genotype = gaf.genCore.Genotype;

	/// <summary>
	/// <p>This interface should be implemented by any implementation of
	/// a compression mechanism. It has to be absolutely lossless.</p>
	/// 
	/// <p>Genotype uncompression is handled by the genotype itself.
	/// A compression command need to  be regiter first by calling
	/// <code>CompressionMachine.Instance.RegisterCommand</code></p>
	/// </summary>
	public interface DecompressCommand
	{

		/// <returns>
		///  A decompressed version of the given genotype </returns>
		Genotype Decompress(Genotype g);

		/// <returns> The genotype classes this compression command
		///	 can be applied on. </returns>
		System.Type[] GetSupportedClasses();
	}

}
