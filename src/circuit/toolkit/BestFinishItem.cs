/*
 * Finish cube that keeps an incoming genotype only when its fitness beats the best so far; the
 * constructor flag decides whether higher or lower is better. The first genotype that passes the
 * base check is always kept, because the best starts as NaN.
 */
namespace gaf.genCore.circuit.toolkit
{
    using Circuitable = gaf.genCore.circuit.Circuitable;
    public class BestFinishItem : FinishItem
    {
        public BestFinishItem(bool higherBetter)
        {
            _higherBetter = higherBetter;
        }

        override
        protected bool Accept(Circuitable Item)
        {

            if (!base.Accept(Item))
                return false;

            if (double.IsNaN(_bestFitness))
            {
                _bestFitness = ((Genotype)Item).GetFitness();
                return true;
            }

            double curFitness = ((Genotype)Item).GetFitness();

            // Ties are rejected, so the earliest of equal fitnesses stays: with lower better, 120
            // replaces 130, but a later 120 does not replace it.
            if (_higherBetter)
            {
                if (curFitness > _bestFitness)
                {
                    _bestFitness = curFitness;
                    return true;
                }
            }
            else
            {
                if (curFitness < _bestFitness)
                {
                    _bestFitness = curFitness;
                    return true;
                }
            }

            return false;
        }

        private bool _higherBetter;
        private double _bestFitness = double.NaN;
    }
}
