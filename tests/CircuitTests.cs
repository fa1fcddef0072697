/*
 * Builds a small loop circuit from test cubes and checks how the runner and the facade drive it.
 * Three genotypes start at fitness -1 and gain 1 in each ageing pass. They are then collected into
 * a sorted population, and the condition sends that population round again until its best fitness
 * reaches the target age. After that, rank 0 goes to the finish. The listener records the best
 * fitness of every population the pool emits.
 */
using System.Collections.Generic;
using gaf.genCore.circuit;
using gaf.genCore.circuit.toolkit;
using gaf.genCore.impl;
using gaf.genCore.impl.bitset;
using gaf.genCore.impl.bitset.circuits;
using Xunit;

namespace gaf.genCore.tests
{
    public class CircuitTests : CircuitListener
    {
        private class Initializer : AbstractInitializer
        {
            public Initializer() : base(3) { }

            public override Genotype GenerateGenotype()
            {
                // A new genotype starts at fitness -1, so the first ageing pass gives 0.
                return new BitsetArrayGenotype(1, 4);
            }
        }

        private class Ageing : AbstractEvaluator
        {
            protected override double Evaluate(Genotype genotype)
            {
                return genotype.GetFitness() + 1;
            }
        }

        private class Pool : AbstractPool
        {
            /// <summary>
            /// Collects three genotypes, one round of the initializer's output. The argument true
            /// matches SortedPopulation's constructor, which then ranks higher fitness first.
            /// </summary>
            public Pool(System.Type argCls) : base(3, argCls, new object[] { true }) { }
        }

        private class OldEnough : AbstractBooleanCondition
        {
            private double Age;

            public OldEnough(double argAge)
            {
                Age = argAge;
            }

            protected override bool BooleanCondition(Circuitable Circ)
            {
                // With higher fitness first, rank 0 is the oldest genotype. All three age
                // together, so they share that age.
                return ((Population)Circ).GetGenotype(0).GetFitness() >= Age;
            }
        }

        private class EveryGenotype : AbstractSelector
        {
            protected override Genotype Select()
            {
                // The queue releases the population's genotypes in rank order, one per call.
                System.Collections.Queue pool = (System.Collections.Queue)GetData(strSelectionPool);
                return (Genotype)pool.Dequeue();
            }

            protected override System.Collections.ICollection CreateSelectionPool(Population argPopulation)
            {
                System.Collections.Queue pool = new System.Collections.Queue();
                for (int i = 0; i < argPopulation.GetCount(); i++)
                    pool.Enqueue(argPopulation.GetGenotype(i));
                return pool;
            }
        }

        private class Other : Circuitable
        {
        }

        private List<double> BestPerPool = new List<double>();

        void CircuitListener.HandleCircuitEvent(CircuitEvent Event)
        {
            // Pool events carry no data of their own; the populations are read from the sender.
            Assert.Null(Event.GetData());
            foreach (Population population in Event.GetSender().GetProcessedData())
            {
                Assert.Equal(3, population.GetCount());
                BestPerPool.Add(population.GetGenotype(0).GetFitness());
            }
        }

        // initializer -> ageing -> pool -> (old enough ? rank 0 -> finish : every genotype -> ageing)
        private Circuit Build(double age)
        {
            Initializer init = new Initializer();
            Ageing ageing = new Ageing();
            Pool pool = new Pool(typeof(SortedPopulation));
            OldEnough condition = new OldEnough(age);
            EveryGenotype again = new EveryGenotype();
            SelectByRank best = new SelectByRank(0);
            FinishItem finish = new FinishItem();

            pool.AddCircuitListener(this);
            init.AddOutputLink(ageing);
            ageing.AddOutputLink(pool);
            pool.AddOutputLink(condition);
            // A false result feeds every genotype back into ageing, which closes the loop.
            condition.AddConditionalOutputLink(AbstractBooleanCondition.False, again);
            again.AddOutputLink(ageing);
            condition.AddConditionalOutputLink(AbstractBooleanCondition.True, best);
            best.AddOutputLink(finish);
            return new DefaultCircuit(init, finish);
        }

        [Fact]
        public void RunnerSendsThePopulationBackUntilTheConditionHolds()
        {
            CircuitRunner runner = new CircuitRunner(Build(3));
            runner.startProcess();

            // The finished genotype has reached age 3.
            Assert.Equal(3, runner.GetResult().GetFitness());
            // One population is formed per pass. Ages 0, 1 and 2 fail the check for 3, and age 3
            // ends the run.
            Assert.Equal(new double[] { 0, 1, 2, 3 }, BestPerPool);
        }

        [Theory]
        [InlineData(true, 5)]
        [InlineData(false, 2)]
        public void FacadeGivesTheBetterResultOfItsCircuits(bool higherBetter, double expected)
        {
            // higherBetter chooses between the results of the circuits built for ages 2 and 5, so
            // true gives 5 and false gives 2.
            CircuitFacade facade = new CircuitFacade(higherBetter);
            facade.AddCircuit(Build(2));
            facade.AddCircuit(Build(5));
            CircuitRunner runner = new CircuitRunner(facade);
            runner.startProcess();

            Assert.Equal(expected, runner.GetResult().GetFitness());
        }

        [Fact]
        public void CubesRefuseWhatTheyCannotHandle()
        {
            // A pool cannot be built for a genotype type, and each later cube is expected to
            // reject an input of the wrong kind.
            Assert.Throws<System.ArgumentException>(() => new Pool(typeof(BitsetArrayGenotype)));
            Assert.Throws<System.ArgumentException>(() => new Pool(typeof(SortedPopulation)).Process(new SortedPopulation(true)));
            Assert.Throws<System.ArgumentException>(() => new FinishItem().Process(new Other()));
            Assert.Throws<System.ArgumentException>(() => new BitsetCrossover().Process(new SortedPopulation(true)));
            Assert.Throws<System.ArgumentException>(() => new Ageing().Process(new Other()));
            Assert.Throws<System.ArgumentException>(() => new Initializer().Process(new BitsetArrayGenotype(1, 4)));
        }
    }
}
