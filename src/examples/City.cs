/*
 * Keeps one City object per number through a static registry, and each city holds a sorted map
 * from connected cities to integer distances. ConnectTo stores the same length on both ends. It
 * first lowers the proposed value by random steps whenever a route through a shared neighbour
 * would be as short as the value or shorter. Ordering, equality and hashing all use the number,
 * which is what the sorted maps depend on.
 */
namespace gaf.genCore.examples
{
    /// <summary> A city class that holds a set of automated movements between cities.
    /// Since the movements are symetric, the holding is done in the 'lower' city - lower by type comparator.
    /// </summary>
    public class City : System.IComparable
    {
        private int N;
        private System.Collections.SortedList ConnectedCities;
        /// <summary>
        /// Static registry keyed by number, so ForNumber returns the same instance for a repeated
        /// number.
        /// </summary>
        private static System.Collections.SortedList _cities = new System.Collections.SortedList();
        private static System.Random _rand = new System.Random();

        public static City ForNumber(int n)
        {
            System.Object obj = _cities[n];
            City c;

            if (obj == null)
            {
                c = new City(n);
                _cities.Add(n, c);
            }
            else
            {
                c = (City)obj;
            }

            return c;
        }

        protected City(int argN)
        {
            N = argN;
            ConnectedCities = new System.Collections.SortedList();
        }

        public bool IsConnected(City c)
        {
            return ConnectedCities.ContainsKey(c);
        }

        public int DistanceTo(City c)
        {
            // If c is not connected, the lookup yields null and the unboxing cast throws.
            return (int)ConnectedCities[c];
        }

        public System.Collections.ICollection Connections()
        {
            return ConnectedCities;
        }

        protected int EvaluateConnectionLength(City C, int Val)
        {
            System.Collections.DictionaryEntry de;
            City city;
            int len;

            System.Collections.IEnumerator itor = ((System.Collections.IEnumerable)C.Connections()).GetEnumerator();
            while (itor.MoveNext())
            {
                de = (System.Collections.DictionaryEntry)itor.Current;
                city = (City)de.Key;
                len = (int)de.Value;

                if (IsConnected(city))
                {
                    // For example, if Val is 100, this city to X is 30 and X to C is 50, then min
                    // is 80, and Val drops by random steps of 0 to 9 until it is below 80.
                    int min = DistanceTo(city) + len;
                    // hack to make the triangle inequality get more work
                    while (min <= Val) Val -= _rand.Next(10);
                }
            }

            return Val;
        }



        protected void AddConnection(City C, int Length)
        {
            // SortedList.Add throws on a repeated key, so connecting the same pair twice fails.
            ConnectedCities.Add(C, Length);
        }

        public int ConnectTo(City C, int Val)
        {
            // The length is evaluated once from each end, and the smaller result is stored on both
            // sides so the distance stays symmetric.
            int Length = System.Math.Min(EvaluateConnectionLength(C, Val), C.EvaluateConnectionLength(this, Val));
            AddConnection(C, Length);
            C.AddConnection(this, Length);

            return Length;
        }

        public override bool Equals(System.Object A)
        {
            if (A is City)
                if (N == ((City)A).N)
                    return true;

            return false;
        }

        public override int GetHashCode()
        {
            return N;
        }

        public int CompareTo(System.Object A)
        {
            // Comparing with anything that is not a City throws, so the sorted maps must hold only
            // cities.
            if (A is City)
            {
                City c = (City)A;
                if (N > c.N)
                    return 1;
                else if (N < c.N)
                    return - 1;
                else
                    return 0;
            }
            else
                throw new System.InvalidCastException();
        }
    }
}
