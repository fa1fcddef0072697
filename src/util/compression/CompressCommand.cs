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
	public interface CompressCommand
	{

		/// <returns>
		///  A compressed version of the given genotype by using
		///	 a command's chosen compression scheme </returns>
		Genotype Compress(Genotype g);

		/// <returns> The genotype classes this compression command
		///	 can be applied on. </returns>
		System.Type[] GetSupportedClasses();
	}

}
