namespace SoldeVik.TelroDor.Internal
{
	internal sealed class PointKey
	{
		public int Index;
		public int Sequence;
		public PointD Point;

		public override bool Equals(object obj)
		{
			return obj != null && ((PointKey)obj).Index == Index;
		}

		public override int GetHashCode()
		{
			return Index;
		}
	}
}
