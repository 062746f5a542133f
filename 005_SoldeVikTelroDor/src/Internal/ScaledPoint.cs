namespace SoldeVik.TelroDor.Internal
{
   internal sealed class MultiValueDictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, System.Collections.Generic.List<TValue>>
   {
      public MultiValueDictionary()
      {
      }

      public MultiValueDictionary(System.Collections.Generic.IEqualityComparer<TKey> comparer) : base(comparer)
      {
      }

      public void AddValue(TKey key, TValue value)
      {
         System.Collections.Generic.List<TValue> values;
         if (!base.TryGetValue(key, out values))
         {
            base[key] = values = new System.Collections.Generic.List<TValue>();
         }
         values.Add(value);
      }

      public bool ContainsValue(TKey key, TValue value)
      {
         System.Collections.Generic.List<TValue> values;
         return base.TryGetValue(key, out values) && values.Contains(value);
      }

      public void Remove(TKey key, TValue value)
      {
         ValueMatcher matcher = new ValueMatcher
         {
            Value = value
         };
         System.Collections.Generic.List<TValue> values;
         if (!base.TryGetValue(key, out values))
         {
            return;
         }
         values.RemoveAll(new System.Predicate<TValue>(matcher.Matches));
         if (values.Count <= 0)
         {
            base.Remove(key);
         }
      }

      private sealed class ValueMatcher
      {
         public TValue Value;

         public ValueMatcher()
         {
         }

         internal bool Matches(TValue candidate)
         {
            return (object)candidate == (object)this.Value;
         }
      }
   }

   internal sealed class ScaledPoint : System.IEquatable<ScaledPoint>, System.IComparable<ScaledPoint>
   {
      private const int Scale = 1000;
      private readonly int scaledX;
      private readonly int scaledY;

      public ScaledPoint(double x, double y)
      {
         this.scaledX = (int)(x * Scale);
         this.scaledY = (int)(y * Scale);
      }

      public double X
      {
         get
         {
            return this.scaledX / (double)Scale;
         }
      }

      public double Y
      {
         get
         {
            return this.scaledY / (double)Scale;
         }
      }

      public bool Equals(ScaledPoint other)
      {
         if (other == null)
         {
            return false;
         }
         return this.scaledX == other.scaledX && this.scaledY == other.scaledY;
      }

      public int CompareTo(ScaledPoint other)
      {
         if (other == null)
         {
            return 1;
         }
         if (this.scaledY - other.scaledY > 0)
         {
            return 1;
         }
         if (this.scaledY - other.scaledY < 0)
         {
            return -1;
         }
         if (this.scaledX - other.scaledX > 0)
         {
            return 1;
         }
         if (this.scaledX - other.scaledX < 0)
         {
            return -1;
         }
         return 0;
      }
   }

   internal sealed class ScaledPointComparer : System.Collections.Generic.IEqualityComparer<ScaledPoint>
   {
      public bool Equals(ScaledPoint first, ScaledPoint second)
      {
         if (first == null || second == null)
         {
            return false;
         }
         return first.Equals(second);
      }

      public int GetHashCode(ScaledPoint point)
      {
         return point.X.GetHashCode() ^ point.Y.GetHashCode();
      }
   }

   internal sealed class PointGroup : System.Collections.Generic.List<ScaledPoint>, System.IEquatable<PointGroup>
   {
      public bool Equals(PointGroup other)
      {
         PointGroup.GroupPair pair = new PointGroup.GroupPair();
         pair.Source = other;
         pair.Target = this;
         if (pair.Source == null)
         {
            return false;
         }
         this.Sort();
         pair.Source.Sort();
         return System.Linq.Enumerable.All<ScaledPoint>(this, new System.Func<ScaledPoint, bool>(pair.IsContainedInSource))
            && System.Linq.Enumerable.All<ScaledPoint>(pair.Source, new System.Func<ScaledPoint, bool>(pair.IsContainedInTarget));
      }

      internal sealed class GroupPair
      {
         public PointGroup Source;
         public PointGroup Target;

         public GroupPair()
         {
         }

         internal bool IsContainedInSource(ScaledPoint point)
         {
            return this.Source.BinarySearch(point) >= 0;
         }

         internal bool IsContainedInTarget(ScaledPoint point)
         {
            return this.Target.BinarySearch(point) >= 0;
         }
      }
   }

   internal sealed class PointGroupList : System.Collections.Generic.List<PointGroup>
   {
      public PointGroupList()
      {
      }
   }
}
