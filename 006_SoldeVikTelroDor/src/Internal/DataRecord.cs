/*
 * Wraps a DataSource together with the EntityCollection it belongs to and a ReadMode state, and
 * exposes the source's positional fields as typed properties that mostly turn a failed read or
 * cast into null or false. The time-window properties combine dates and counts from this record
 * and from the collection into a start and an end, then measure that end against a value derived
 * from the current time. TrySave and TryInvalidate push the source through CacheStore.Cache, keyed
 * by a value taken from the collection, and move state to Default or Cached only when the call
 * succeeds. Resolve may hand back a different record, looked up under a named lock. Dispose
 * releases the source as a CachedHandle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Holds only three references; field values are read through the source on each access rather
    /// than stored here, so repeated reads reflect the source's current contents.
    /// </summary>
    internal sealed class DataRecord : IDisposable
    {
        private DataSource source;
        private EntityCollection collection;
        /// <summary>
        /// Set by the constructor, then changed only by TrySave, TryInvalidate, CanTransitionTo and
        /// SetState.
        /// </summary>
        private ReadMode state;

        internal DataRecord(DataSource source, EntityCollection collection, ReadMode state)
        {
            this.state = state;
            this.collection = collection;
            this.source = source;
        }

        /// <summary>
        /// The scope is converted by SingletonHolder1082 before being handed on with the source;
        /// this class checks neither name nor data.
        /// </summary>
        public void Write(string name, byte[] data, SessionScope scope)
        {
            SingletonHolder1092.Invoke(source, name, data, SingletonHolder1082.Invoke(scope));
        }

        /// <summary>
        /// The collection is returned as a ProtectedCredential, so EntityCollection must be
        /// convertible to that type.
        /// </summary>
        public ProtectedCredential Parent
        {
            get { return collection; }
        }

        /// <summary>
        /// The hash comes from a Guid derived from this record, so two records that yield the same
        /// Guid hash alike whatever their other fields.
        /// </summary>
        public override int GetHashCode()
        {
            Guid id = SingletonHolder1102.Invoke(this);
            return id.GetHashCode();
        }

        internal DataSource Source
        {
            get { return source; }
        }

        public Guid Identifier
        {
            // Read from the source on every access; nothing is cached.
            get { return SingletonHolder1112.Invoke(source); }
        }

        /// <summary>
        /// Any exception from the source read, such as an index the source rejects, yields null, so
        /// null cannot tell a missing field from a stored null; DebuggerHidden keeps the debugger
        /// from stepping into these getters.
        /// </summary>
        public object this[int id]
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return SingletonHolder1122.Invoke(source, id); } catch { return null; }
            }
        }

        /// <summary>
        /// The as-cast yields null for a non-string value instead of throwing.
        /// </summary>
        public string Name
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return SingletonHolder1122.Invoke(source, 1) as string; } catch { return null; }
            }
        }

        public DateTime? CreatedAt
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                // Unboxing to DateTime throws for a null or differently typed value, and the catch
                // turns that into null; the int and DateTime properties below follow the same
                // pattern with other field indices.
                try { return (DateTime)SingletonHolder1122.Invoke(source, 2); } catch { return null; }
            }
        }

        public int? Rank
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return (int)SingletonHolder1122.Invoke(source, 3); } catch { return null; }
            }
        }

        public int? Size
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return (int)SingletonHolder1122.Invoke(source, 4); } catch { return null; }
            }
        }

        public DateTime? UpdatedAt
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return (DateTime)SingletonHolder1122.Invoke(source, 5); } catch { return null; }
            }
        }

        public DateTime? ExpiresAt
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return (DateTime)SingletonHolder1122.Invoke(source, 6); } catch { return null; }
            }
        }

        public int? Version
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return (int)SingletonHolder1122.Invoke(source, 7); } catch { return null; }
            }
        }

        public string Title
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return SingletonHolder1122.Invoke(source, 8) as string; } catch { return null; }
            }
        }

        /// <summary>
        /// Unlike its neighbours this getter has no try/catch, so a failed read or a failed cast
        /// propagates to the caller.
        /// </summary>
        public FieldKind Kind
        {
            get { return (FieldKind)SingletonHolder1122.Invoke(source, 9); }
        }

        public string Description
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return SingletonHolder1122.Invoke(source, 10) as string; } catch { return null; }
            }
        }

        public bool IsActive
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                // Returns false on any failure, so an unreadable flag looks the same as one that
                // is stored as false.
                try { return (bool)SingletonHolder1122.Invoke(source, 11); } catch { return false; }
            }
        }

        public int? Priority
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return (int)SingletonHolder1122.Invoke(source, 12); } catch { return null; }
            }
        }

        public bool IsLocked
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return (bool)SingletonHolder1122.Invoke(source, 13); } catch { return false; }
            }
        }

        public DateTime? StartedAt
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                // Field indices 14 and 16 have no named property in this class; only the indexer
                // reaches them.
                try { return (DateTime)SingletonHolder1122.Invoke(source, 15); } catch { return null; }
            }
        }

        public int? Level
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                try { return (int)SingletonHolder1122.Invoke(source, 18); } catch { return null; }
            }
        }

        /// <summary>
        /// Can return four kinds of result: Zero when SingletonHolder1132 rejects the record,
        /// TimeSpan.MinValue when the start check fails, null when the span exceeds 3650 by
        /// SingletonHolder1332's measure, and otherwise end measured against today.
        /// </summary>
        internal TimeSpan? CalculatedRemaining
        {
            get
            {
                if (!SingletonHolder1132.Invoke(this))
                    return TimeSpan.Zero;

                DateTime? value = SingletonHolder1142.Invoke(collection);
                // With no collection date, origin falls back to DateTime.MinValue, and the
                // extension further down is then added to that value.
                DateTime origin = SingletonHolder1152.Invoke(ref value) ? SingletonHolder1162.Invoke(ref value) : DateTime.MinValue;
                DateTime start = DateTime.MinValue;
                DateTime end = DateTime.MaxValue;
                // start begins at MinValue and is replaced by each candidate (origin, the date at
                // 201, the started date) for which SingletonHolder1172 holds against the current
                // start.
                if (SingletonHolder1172.Invoke(start, origin))
                    start = origin;

                value = SingletonHolder1182.Invoke(this);
                if (SingletonHolder1152.Invoke(ref value) && SingletonHolder1172.Invoke(start, SingletonHolder1192.Invoke(ref value)))
                    start = SingletonHolder1192.Invoke(ref value);

                value = SingletonHolder1202.Invoke(this);
                if (SingletonHolder1152.Invoke(ref value))
                {
                    DateTime started = SingletonHolder1192.Invoke(ref value);
                    if (SingletonHolder1172.Invoke(start, started))
                        start = started;

                    int? period = SingletonHolder1212.Invoke(this);
                    // The period counts only when it has a value and is not negative; it is added
                    // to the started date, and the result replaces end only if SingletonHolder1242
                    // accepts it against the current end, which begins at MaxValue.
                    if (SingletonHolder1222.ryt(ref period) && SingletonHolder1232.ryv(ref period) >= 0)
                    {
                        DateTime limit = DateMath.Add(ref started, SingletonHolder1232.ryv(ref period));
                        if (SingletonHolder1242.Invoke(end, limit))
                            end = limit;
                    }
                }

                value = SingletonHolder1252.Invoke(this);
                // This date is taken as an end candidate only when SingletonHolder1262 also holds
                // for the record.
                if (SingletonHolder1152.Invoke(ref value) && SingletonHolder1262.Invoke(this) && SingletonHolder1242.Invoke(end, SingletonHolder1192.Invoke(ref value)))
                    end = SingletonHolder1192.Invoke(ref value);

                // The extension is counted from origin (the collection's date), not from the
                // started date.
                int? extension = SingletonHolder1272.Invoke(this);
                if (SingletonHolder1222.ryt(ref extension) && SingletonHolder1232.ryv(ref extension) >= 0)
                {
                    DateTime limit = DateMath.Add(ref origin, SingletonHolder1232.ryv(ref extension));
                    if (SingletonHolder1242.Invoke(end, limit))
                        end = limit;
                }

                TimeSpan oneDay = new TimeSpan(1, 0, 0, 0);
                DateTime now = SingletonHolder1282.Invoke();
                DateTime today = SingletonHolder1292.Invoke(ref now);
                // start is checked against today plus one day rather than against today itself.
                if (!SingletonHolder1312.Invoke(start, SingletonHolder1302.Invoke(today, oneDay)))
                    return TimeSpan.MinValue;

                TimeSpan remaining = SingletonHolder1322.Invoke(ref end, today);
                if (SingletonHolder1332.Invoke(ref remaining) > 3650d)
                    return null;
                return remaining;
            }
        }

        public TimeSpan? Remaining
        {
            // A value for which SingletonHolder1372 holds against zero is replaced by zero; null
            // passes through unchanged.
            get
            {
                TimeSpan? value = SingletonHolder1342.Invoke(this);
                if (SingletonHolder1352.Invoke(ref value) && SingletonHolder1372.Invoke(SingletonHolder1362.Invoke(ref value), TimeSpan.Zero))
                    return TimeSpan.Zero;
                return value;
            }
        }

        internal TimeSpan Duration
        {
            // Computes end the same way as CalculatedRemaining but tracks no start, has no
            // SingletonHolder1132 gate and no 3650 cap, and so never returns null; the origin
            // fallback here is a fixed constructed date rather than MinValue.
            get
            {
                DateTime? value = SingletonHolder1142.Invoke(collection);
                DateTime origin = SingletonHolder1152.Invoke(ref value) ? SingletonHolder1192.Invoke(ref value) : new DateTime(2000, 1, 1);
                DateTime end = DateTime.MaxValue;

                value = SingletonHolder1202.Invoke(this);
                if (SingletonHolder1152.Invoke(ref value))
                {
                    DateTime started = SingletonHolder1192.Invoke(ref value);
                    int? period = SingletonHolder1212.Invoke(this);
                    if (SingletonHolder1222.ryt(ref period) && SingletonHolder1232.ryv(ref period) >= 0)
                    {
                        DateTime limit = DateMath.Add(ref started, SingletonHolder1232.ryv(ref period));
                        if (SingletonHolder1242.Invoke(end, limit))
                            end = limit;
                    }
                }

                value = SingletonHolder1252.Invoke(this);
                if (SingletonHolder1152.Invoke(ref value) && SingletonHolder1262.Invoke(this) && SingletonHolder1242.Invoke(end, SingletonHolder1192.Invoke(ref value)))
                    end = SingletonHolder1192.Invoke(ref value);

                int? extension = SingletonHolder1272.Invoke(this);
                if (SingletonHolder1222.ryt(ref extension) && SingletonHolder1232.ryv(ref extension) >= 0)
                {
                    DateTime limit = DateMath.Add(ref origin, SingletonHolder1232.ryv(ref extension));
                    if (SingletonHolder1242.Invoke(end, limit))
                        end = limit;
                }

                DateTime now = SingletonHolder1282.Invoke();
                DateTime today = SingletonHolder1292.Invoke(ref now);
                return SingletonHolder1322.Invoke(ref end, today);
            }
        }

        public bool HasDuration
        {
            get
            {
                TimeSpan? value = SingletonHolder1382.Invoke(this);
                // True only when SingletonHolder1382 returns a value and that value passes
                // SingletonHolder1392 against zero.
                return SingletonHolder1352.Invoke(ref value) && SingletonHolder1392.Invoke(SingletonHolder1362.Invoke(ref value), TimeSpan.Zero);
            }
        }

        /// <summary>
        /// flags is cast to SaveOptions by numeric value, so the two enums must keep matching
        /// values; state becomes Default only after the store call returns, so a thrown exception
        /// leaves state as it was.
        /// </summary>
        public bool TrySave(LookupFlags flags = LookupFlags.None)
        {
            if (!SingletonHolder1132.Invoke(this))
                return false;
            try
            {
                // Runs the same preparatory step as Validate before the store call.
                SingletonHolder1402.Invoke(this);
                SingletonHolder1422.Invoke(CacheStore.Cache, SingletonHolder1412.Invoke(collection), source, (SaveOptions)flags);
                state = ReadMode.Default;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Validate()
        {
            // Unlike TrySave, exceptions from either call propagate to the caller.
            SingletonHolder1402.Invoke(this);
            return SingletonHolder1432.Invoke(this);
        }

        internal void ProcessRelated()
        {
            // Returns at once when SingletonHolder1452 holds for this record's key; that same key
            // is what IsRelated matches on.
            if (SingletonHolder1452.Invoke(SingletonHolder1442.Invoke(this)))
                return;

            // Where is deferred, so IsRelated runs during the loop below, once for each record the
            // collection yields.
            IEnumerable<DataRecord> related = SingletonHolder1462.Invoke(collection).Where(IsRelated);
            IEnumerator<DataRecord> enumerator = SingletonHolder1472.Invoke(related);
            try
            {
                while (EnumeratorMoveNext2.MoveNext(enumerator))
                {
                    DataRecord record = SingletonHolder1482.Invoke(enumerator);
                    SingletonHolder1492.Invoke(record);
                }
            }
            finally
            {
                // The finally disposes the enumerator even when processing a related record
                // throws.
                if (enumerator != null)
                {
                    EnumeratorDisposer.Dispose(enumerator);
                }
            }
        }

        internal bool TryInvalidate()
        {
            try
            {
                // state becomes Cached only after the store call succeeds; any exception returns
                // false and leaves state unchanged.
                SingletonHolder1502.Invoke(CacheStore.Cache, SingletonHolder1412.Invoke(collection), source);
                state = ReadMode.Cached;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public ReadMode State
        {
            get { return state; }
        }

        /// <summary>
        /// Asking for Cached also sets state to Cached as a side effect and returns true; asking
        /// for Default only runs two checks and leaves state alone; any other target returns false.
        /// </summary>
        public bool CanTransitionTo(ReadMode target)
        {
            if (target != ReadMode.Default)
            {
                if (target == ReadMode.Cached)
                {
                    state = ReadMode.Cached;
                    return true;
                }
                return false;
            }
            return SingletonHolder1512.Invoke(this) && SingletonHolder1532.Invoke(this, SingletonHolder1522.Invoke(this));
        }

        /// <summary>
        /// Assigns without any check, bypassing the rules in CanTransitionTo.
        /// </summary>
        internal void SetState(ReadMode value)
        {
            state = value;
        }

        internal bool IsMatching()
        {
            // Records for which SingletonHolder1542 fails count as matching; otherwise a null
            // level never matches.
            if (!SingletonHolder1542.Invoke(this))
                return true;
            int? level = SingletonHolder1552.Invoke(this);
            return SingletonHolder1222.ryt(ref level) && SingletonHolder1232.ryv(ref level) == SingletonHolder0832.Invoke();
        }

        public byte[] ProcessBytes(byte[] data)
        {
            return SingletonHolder1562.Invoke(source, data);
        }

        public void Dispose()
        {
            // The cast through object is checked at run time, so a source that is not a
            // CachedHandle throws InvalidCastException here.
            SingletonHolder1572.Invoke((CachedHandle)(object)source);
        }

        public string Label
        {
            get { return SingletonHolder1602.Invoke(SingletonHolder1592.Invoke(SingletonHolder1582.Invoke(this))); }
        }

        public DataRecord Clone()
        {
            // Uses the same helper as OpenNamed, with a null name and index 0.
            return SingletonHolder1612.Invoke(this, null, 0);
        }

        public DataRecord OpenNamed(string name, int index)
        {
            return SingletonHolder1612.Invoke(this, name, index);
        }

        public DataRecord Resolve(string name, int index)
        {
            Guid id = SingletonHolder1102.Invoke(this);
            // The lock name is the record's Guid string joined to a fixed decoded suffix, so every
            // record gets its own lock.
            string lockName = StringJoiner.Join(id.ToString(), StringDecoder.Decode("", 63307));
            // If the lock cannot be taken, the record returns itself and no lookup is made.
            if (!SingletonHolder1632.Invoke(lockName, SingletonHolder1622.Invoke(12d)))
                return this;

            DataRecord resolved;
            if (!SingletonHolder1452.Invoke(name))
                resolved = SingletonHolder1642.Invoke(id.ToString(), collection, name, index);
            else
                resolved = SingletonHolder1652.Invoke(id.ToString(), collection);
            // The lock is released before the result is checked, and none of the checks below runs
            // while it is held.
            SingletonHolder1662.Invoke(lockName);

            if (resolved == null)
                return this;
            // A result whose Guid fails the SingletonHolder1682 comparison with this record's Guid
            // is discarded in favour of this.
            if (!SingletonHolder1682.Invoke(SingletonHolder1672.Invoke(resolved), SingletonHolder1102.Invoke(this)))
                return this;
            // SingletonHolder1432 runs on this record, not on the resolved one, when the resolved
            // record accepts the Refresh flag.
            if (SingletonHolder1692.Invoke(resolved, LookupFlags.Refresh))
                SingletonHolder1432.Invoke(this);
            return resolved;
        }

        public TimeSpan? ReadInterval(string name)
        {
            OperationResult result = SingletonHolder1702.Invoke(this, name);
            if (result == OperationResult.Success)
                return SingletonHolder1382.Invoke(this);
            // For Partial, the value from SingletonHolder1712 is returned when there is no limit;
            // when both exist, value is kept only if SingletonHolder1372 holds for it against the
            // limit, otherwise the limit is returned.
            if (result == OperationResult.Partial)
            {
                TimeSpan? limit = SingletonHolder1382.Invoke(this);
                TimeSpan value = SingletonHolder1712.Invoke(this);
                if (!SingletonHolder1352.Invoke(ref limit))
                    return value;
                return SingletonHolder1372.Invoke(value, SingletonHolder1722.Invoke(ref limit)) ? value : SingletonHolder1722.Invoke(ref limit);
            }
            // Any result other than Success or Partial gives zero.
            return TimeSpan.Zero;
        }

        internal TimeSpan Elapsed
        {
            get
            {
                // Zero when SingletonHolder1132 rejects the record, MinValue when there is no
                // date, otherwise a span built from the date and the current time, combined with a
                // value made from 1.
                if (!SingletonHolder1132.Invoke(this))
                    return TimeSpan.Zero;
                DateTime? value = SingletonHolder1732.Invoke(this);
                if (!SingletonHolder1152.Invoke(ref value))
                    return TimeSpan.MinValue;
                DateTime date = SingletonHolder1192.Invoke(ref value);
                return SingletonHolder1772.Invoke(SingletonHolder1752.Invoke(SingletonHolder1292.Invoke(ref date), SingletonHolder1742.Invoke()), SingletonHolder1762.Invoke(1d));
            }
        }

        public TimeSpan Lapse
        {
            get
            {
                TimeSpan span = SingletonHolder1782.Invoke(this);
                // Values for which SingletonHolder1372 holds against zero are clamped to zero.
                return SingletonHolder1372.Invoke(span, TimeSpan.Zero) ? TimeSpan.Zero : span;
            }
        }

        public OperationResult ReadCode(string name)
        {
            // The boxed value must be an OperationResult or its underlying type for the cast to
            // succeed; any failure gives None.
            try { return (OperationResult)SingletonHolder1792.Invoke(source, name); } catch { return OperationResult.None; }
        }

        public ProcessingMode Mode
        {
            get
            {
                try
                {
                    // Field 17 is unboxed to int, then cast; an enum cast from int does not check
                    // that the value is a defined member.
                    return (ProcessingMode)(int)SingletonHolder1122.Invoke(source, 17);
                }
                catch
                {
                    // On failure the mode is inferred: Multiple or Single give Deferred, and
                    // anything else gives Standard.
                    if (SingletonHolder1802.Invoke(this) == FieldKind.Multiple || SingletonHolder1802.Invoke(this) == FieldKind.Single)
                        return ProcessingMode.Deferred;
                    return ProcessingMode.Standard;
                }
            }
        }

        public LookupFlags Flags
        {
            get { return (LookupFlags)SingletonHolder1812.Invoke(source); }
        }

        public string Note
        {
            get
            {
                try { return (string)SingletonHolder1122.Invoke(source, 19); } catch { return null; }
            }
        }

        public TimeSpan? Timeout
        {
            get
            {
                ProcessingMode mode = SingletonHolder1822.Invoke(this);
                // None gives zero, Timed uses the same span as Partial in ReadInterval, and every
                // other mode defers to SingletonHolder1832.
                switch (mode)
                {
                    case ProcessingMode.None:
                        return TimeSpan.Zero;
                    case ProcessingMode.Timed:
                        return SingletonHolder1712.Invoke(this);
                    default:
                        return SingletonHolder1832.Invoke(this);
                }
            }
        }

        public TimeSpan? Expiry
        {
            get
            {
                ProcessingMode mode = SingletonHolder1822.Invoke(this);
                switch (mode)
                {
                    case ProcessingMode.None:
                        return TimeSpan.Zero;
                    case ProcessingMode.Standard:
                    case ProcessingMode.Deferred:
                        break;
                    case ProcessingMode.Timed:
                        {
                            TimeSpan lapse = SingletonHolder1782.Invoke(this);
                            int? increment = SingletonHolder1842.Invoke(this);
                            // For Timed, the increment is converted to a span and combined with
                            // lapse only when the increment has a value and SingletonHolder1372
                            // holds for lapse against zero; the result is then floored at zero.
                            if (SingletonHolder1222.ryt(ref increment) && SingletonHolder1372.Invoke(lapse, TimeSpan.Zero))
                                lapse = SingletonHolder1772.Invoke(lapse, SingletonHolder1852.Invoke(SingletonHolder1232.ryv(ref increment)));
                            return SingletonHolder1862.Invoke(lapse, TimeSpan.Zero) ? lapse : TimeSpan.Zero;
                        }
                    // Any mode outside the four named ones gives zero.
                    default:
                        return TimeSpan.Zero;
                }

                TimeSpan? remaining = SingletonHolder1342.Invoke(this);
                int? extension = SingletonHolder1842.Invoke(this);
                // For Standard and Deferred, the extension is combined with the remaining span
                // under the same kind of condition as the Timed branch; a null remaining, or one
                // failing the final check, gives zero.
                if (SingletonHolder1352.Invoke(ref remaining) && SingletonHolder1222.ryt(ref extension)
                    && SingletonHolder1372.Invoke(SingletonHolder1362.Invoke(ref remaining), TimeSpan.Zero))
                {
                    TimeSpan addition = SingletonHolder1852.Invoke(SingletonHolder1232.ryv(ref extension));
                    remaining = SingletonHolder1772.Invoke(SingletonHolder1362.Invoke(ref remaining), addition);
                }
                return SingletonHolder1352.Invoke(ref remaining) && SingletonHolder1862.Invoke(SingletonHolder1362.Invoke(ref remaining), TimeSpan.Zero)
                    ? remaining
                    : TimeSpan.Zero;
            }
        }

        public string[] ReadList(string name)
        {
            string text = SingletonHolder1872.Invoke(source, name) as string;
            if (!SingletonHolder1452.Invoke(text))
                return StringSplitter.Split(StringBuilderToString.nhj(text), ',', StringSplitOptions.None);
            // Returns an empty array rather than null when there is no usable text.
            return new string[0];
        }

        private bool IsRelated(DataRecord record)
        {
            // The object casts force a reference comparison, so this record is left out even if
            // another record has the same key.
            return StringEqualityChecker.ngt(SingletonHolder1442.Invoke(this), SingletonHolder1882.Invoke(record))
                && (object)record != (object)this;
        }
    }
}
