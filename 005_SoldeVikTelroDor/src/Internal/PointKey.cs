namespace SoldeVik.TelroDor.Internal
{
	internal sealed class PointKey : System.IComparable<PointKey>
	{
		public int Index;
		public int Sequence;
		public PointD Point;

		public override bool Equals(object obj)
		{
			return obj != null && ((PointKey)obj).Index == Index;
		}

		// Points sort by their index (the object id they were read under).
		public int CompareTo(PointKey other)
		{
			return Index.CompareTo(other.Index);
		}

		public override int GetHashCode()
		{
			return Index;
		}
	}
}
