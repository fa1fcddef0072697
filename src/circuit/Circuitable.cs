namespace gaf.genCore.circuit
{
    /// <summary>
    /// Marker for everything that flows between cubes: genotypes, populations and condition data.
    /// </summary>
    public interface Circuitable
    {
    }
}
