/*
 * Builds the fixed genetic-algorithm circuit for the route example. Each cube is stored in itemMap
 * under a numeric id, and the links are then made by looking those ids up. Genotypes flow from the
 * initializer through maturity and the evaluator into the pool, and each emitted population
 * reaches the converge condition. While the population has not converged, the false branch feeds
 * two tournament selectors into crossover and mutation and then back into maturity. Once it has
 * converged, the true branch takes the rank 0 genotype into the finish cube.
 */
namespace gaf.genCore.circuit.xml
{
    using AbstractBooleanCondition = gaf.genCore.circuit.toolkit.AbstractBooleanCondition;
    using AbstractCondition = gaf.genCore.circuit.toolkit.AbstractCondition;
    using BestFinishItem = gaf.genCore.circuit.toolkit.BestFinishItem;
    using DefaultCircuit = gaf.genCore.circuit.toolkit.DefaultCircuit;
    using FinishItem = gaf.genCore.circuit.toolkit.FinishItem;
    using SelectByRank = gaf.genCore.circuit.toolkit.SelectByRank;
    using Circuit = gaf.genCore.circuit.Circuit;
    using Cube = gaf.genCore.circuit.Cube;
    using Initializer = gaf.genCore.circuit.Initializer;
    using BitsetCrossover = gaf.genCore.impl.bitset.circuits.BitsetCrossover;
    using BitsetGenotypeInitializer = gaf.genCore.impl.bitset.circuits.BitsetGenotypeInitializer;
    using BitsetMutator = gaf.genCore.impl.bitset.circuits.BitsetMutator;
    using TSPConvergeCondition = gaf.genCore.examples.TSPConvergeCondition;
    using TSPEvaluator = gaf.genCore.examples.TSPEvaluator;
    using TSPMaturity = gaf.genCore.examples.TSPMaturity;
    using TSPPool = gaf.genCore.examples.TSPPool;
    using TSPSolution = gaf.genCore.examples.TSPSolution;
    using TournamentSelector = gaf.genCore.impl.TournamentSelector;
    public class XMLCircuit
    {
        System.Collections.Hashtable itemMap = new System.Collections.Hashtable();

        /// <summary>
        /// Stores the cube under its id, replacing any cube stored earlier under that id, and
        /// returns it unchanged so the caller can cast the result.
        /// </summary>
        Cube lumStubCreateCube(Cube newItem, int id)
        {
            itemMap[id] = newItem;

            return newItem;
        }

        /// <summary>
        /// Creates a genetic circuit from a given specification.
        /// </summary>
        /// <param name="thisObject">	A listener, that will get events from each pool</param>
        /// <param name="filename">		The location for the XML file describing the domain</param>
        public Circuit GetCircuit(CircuitListener thisObject, string filename)
        {
            // create initializer and finish

            // Create an initializer
            Cube init = new gaf.genCore.impl.bitset.circuits.BitsetGenotypeInitializer(500, 32, 5);
            // The cast requires this cube to implement Initializer, because the circuit's start
            // must accept the null trigger.
            Initializer init1 = (gaf.genCore.circuit.Initializer)lumStubCreateCube(init, 1);

            Cube finish = new gaf.genCore.circuit.toolkit.FinishItem();

            // A plain FinishItem keeps the last item it receives; the facade's BestFinishItem
            // later compares results across circuits.
            FinishItem finish2 = (gaf.genCore.circuit.toolkit.FinishItem)lumStubCreateCube(finish, 2);

            // Create a pool
            Cube pool = new gaf.genCore.examples.TSPPool();
            // Registering the caller as a listener is how each pool event reaches its
            // HandleCircuitEvent.
            pool.AddCircuitListener(thisObject);
            lumStubCreateCube(pool, 3);

            // Create a converge condition
            Cube convergeConditioncube = new gaf.genCore.examples.TSPConvergeCondition();
            lumStubCreateCube(convergeConditioncube, 4);

            // Create an Evaluator
            Cube evaluateNode = new gaf.genCore.examples.TSPEvaluator((gaf.genCore.examples.TSPSolution)thisObject);
            // Both the evaluator and maturity cast the listener to TSPSolution, so only that class
            // can be passed as thisObject.
            lumStubCreateCube(evaluateNode, 5);

            // Create an Selector
            Cube selector = new gaf.genCore.impl.TournamentSelector(false);
            lumStubCreateCube(selector, 6);

            // Create an Selector
            Cube selector2 = new gaf.genCore.impl.TournamentSelector(false);
            lumStubCreateCube(selector2, 7);

            // Create an CrossOver
            Cube crossover = new gaf.genCore.impl.bitset.circuits.BitsetCrossover();
            lumStubCreateCube(crossover, 8);

            // Create a Mutation
            Cube mutation = new gaf.genCore.impl.bitset.circuits.BitsetMutator();
            lumStubCreateCube(mutation, 9);

            // Create a maturity evaluate
            Cube maturity = new gaf.genCore.examples.TSPMaturity((gaf.genCore.examples.TSPSolution)thisObject);
            lumStubCreateCube(maturity, 10);

            // Create a rank selector for hard coding
            Cube rankSel = new gaf.genCore.circuit.toolkit.SelectByRank(0);
            lumStubCreateCube(rankSel, 11);

            // init -> maturity
            Cube current = ((Cube)this.itemMap[(int)1]);
            Cube next = ((Cube)this.itemMap[(int)10]);
            // Linking also hands init's aggregator to maturity; CircuitRunner later replaces it
            // across the whole graph.
            current.AddOutputLink(next);

            // maturity -> evaluate
            current = ((Cube)this.itemMap[(int)10]);
            next = ((Cube)this.itemMap[(int)5]);
            current.AddOutputLink(next);

            // evaluate -> pool
            current = ((Cube)this.itemMap[(int)5]);
            next = ((Cube)this.itemMap[(int)3]);
            current.AddOutputLink(next);

            // pool -> condition
            current = ((Cube)this.itemMap[(int)3]);
            next = ((Cube)this.itemMap[(int)4]);
            // Every population the pool emits goes to the converge test, once per generation.
            current.AddOutputLink(next);

            // ligação do teste booleano com os selectores 
            AbstractCondition cond = (AbstractCondition)this.itemMap[(int)4];
            next = (Cube)this.itemMap[(int)6];
            // Outcome 0 is the false result of the boolean condition, so both selectors receive
            // the population only while it has not converged.
            cond.AddConditionalOutputLink(0, next);

            next = (Cube)this.itemMap[(int)7];
            cond.AddConditionalOutputLink(0, next);

            // ligação do teste booleano com o RankSelector

            next = (Cube)this.itemMap[(int)11];
            // Outcome 1, converged, sends the population to the rank selector instead.
            cond.AddConditionalOutputLink(1, next);

            // selector1 -> crossover
            current = ((Cube)this.itemMap[(int)6]);
            next = ((Cube)this.itemMap[(int)8]);
            current.AddOutputLink(next);

            // selector2 -> crossover
            current = ((Cube)this.itemMap[(int)7]);
            next = ((Cube)this.itemMap[(int)8]);
            // Crossover fires on every second genotype it receives, whichever selector sent it, so
            // it pairs parents in queue order.
            current.AddOutputLink(next);

            // crossover -> mutation
            current = ((Cube)this.itemMap[(int)8]);
            next = ((Cube)this.itemMap[(int)9]);
            current.AddOutputLink(next);

            // mutation -> maturity
            current = ((Cube)this.itemMap[(int)9]);
            next = ((Cube)this.itemMap[(int)10]);
            // Closing the loop back to maturity sends each offspring through repair, evaluation
            // and the pool again, which forms the next generation.
            current.AddOutputLink(next);

            current = ((Cube)this.itemMap[(int)11]);
            next = ((Cube)this.itemMap[(int)2]);
            // The converged population's rank 0 genotype becomes this circuit's result.
            current.AddOutputLink(next);

            return new DefaultCircuit(init1, finish2);
        }
    }
}
