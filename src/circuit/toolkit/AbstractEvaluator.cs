/*
 * Scores a genotype with the subclass's Evaluate, writes that score into the genotype's fitness
 * and forwards the same object.
 */
namespace gaf.genCore.circuit.toolkit
{
    public abstract class AbstractEvaluator : AbstractModifier
    {
        protected abstract double Evaluate(Genotype genotype);

        protected override Genotype Modify(Genotype Origin)
        {
            double fitness = Evaluate(Origin);
            Origin.SetFitness(fitness);
            return Origin;
        }
    }
}
