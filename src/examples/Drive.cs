/*
 * Hashtable key for a directed pair of point indices, each reduced modulo the point count; hash
 * and equality both come from the reduced values.
 */
namespace gaf.genCore.examples
{
    class Drive
	{
		private int _travellerPoints;
		private int from;
		private int to;

		public int GetFrom()
		{
			return from;
		}

		public int GetTo()
		{
			return to;
		}

		public Drive(int travellerPoints, int from, int to)
		{
			_travellerPoints = travellerPoints;
			this.from = from % _travellerPoints;
			this.to = to % _travellerPoints;
		}


		public override int GetHashCode()
		{
			// With 32 points, the pair 3 to 5 hashes to 3*32+5 = 101, which is unique for each
			// in-range pair.
			return (from * _travellerPoints + to);
		}

		public override bool Equals(System.Object arg0)
		{
			if (arg0.GetType() == this.GetType())
			{
				Drive d = (Drive) arg0;
				return (d.from == from && d.to == to && d._travellerPoints == _travellerPoints);
			}
			else
			{
				return base.Equals(arg0);
			}
		}
	}
}
