/*
 * Wraps a native handle and a cached resource as one session whose fields, timing values and store
 * registration are read and changed through static helpers. Typed properties read numbered fields
 * from the handle through HandleField.Get and mostly turn any failure into null or false.
 * PendingTime and Duration gather a start, a latest-use date and an earliest end date from
 * optional fields, then measure that end against an adjusted current time; Interval, Window and
 * Lifetime pick spans from further helpers by level. TryInitialize, Release, IsStateAllowed and
 * SetState move _state between LoadMode values, with store registration tied to the first two.
 * Attach and the child factories produce further sessions over the same resource, and SyncSiblings
 * refreshes the other sessions that share this session's key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Holds no lock or cache of its own: every property goes back to the handle or to helpers on
    /// each read, so two reads of the same property can differ.
    /// </summary>
    internal sealed class ResourceSession : IDisposable
    {
        /// <summary>
        /// Source of every numbered field, transform, lookup and registration; it is also the
        /// object released by Dispose.
        /// </summary>
        private NativeHandle _handle;
        /// <summary>
        /// Shared resource that supplies the start date, the store key and the list of sessions
        /// searched for siblings.
        /// </summary>
        private CachedResource _resource;
        /// <summary>
        /// Only written by the constructor, TryInitialize, Release, IsStateAllowed and SetState;
        /// read back through State.
        /// </summary>
        private LoadMode _state;

        internal ResourceSession(NativeHandle handle, CachedResource resource, LoadMode state)
        {
            _state = state;
            _resource = resource;
            _handle = handle;
        }

        public void SaveData(string name, byte[] data, PageSourceScope scope)
        {
            // The scope is first converted by Encryptor.Convert, so callers pass the
            // PageSourceScope value and never the converted form.
            HandleStore.Save(_handle, name, data, Encryptor.Convert(scope));
        }

        public EncryptedBlob Context
        {
            // Returns the same resource object given to the constructor, typed as EncryptedBlob.
            get { return _resource; }
        }

        public override int GetHashCode()
        {
            // The hash follows the Guid from SessionGuid.Get rather than object identity, so two
            // session objects with the same Guid hash alike.
            Guid id = SessionGuid.Get(this);
            return id.GetHashCode();
        }

        internal NativeHandle Handle
        {
            get { return _handle; }
        }

        public Guid Identifier
        {
            get { return HandleGuid.Get(_handle); }
        }

        /// <summary>
        /// Raw access to any numbered field; an exception from HandleField.Get for an unknown id or
        /// a failing handle yields null instead of propagating.
        /// </summary>
        public object this[int id]
        {
            // DebuggerHidden stops the debugger from stepping into this getter, including the
            // swallowed exception path; the same holds for the typed getters below.
            [DebuggerHidden]
            get
            {
                try
                {
                    return HandleField.Get(_handle, id);
                }
                catch
                {
                    return null;
                }
            }
        }

        public string Title
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    // The as cast gives null both for a missing field and for a value that is not
                    // a string.
                    return HandleField.Get(_handle, 1) as string;
                }
                catch
                {
                    return null;
                }
            }
        }

        public DateTime? CreatedAt
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    // Unboxing a null or a non-DateTime field throws, and the catch turns that
                    // into null, so a missing value and a wrongly typed one look the same.
                    return (DateTime)HandleField.Get(_handle, 2);
                }
                catch
                {
                    return null;
                }
            }
        }

        public int? Revision
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    // Same pattern for integer fields: a null or non-int value makes the unboxing
                    // throw and the getter returns null.
                    return (int)HandleField.Get(_handle, 3);
                }
                catch
                {
                    return null;
                }
            }
        }

        public int? Capacity
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (int)HandleField.Get(_handle, 4);
                }
                catch
                {
                    return null;
                }
            }
        }

        public DateTime? UpdatedAt
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (DateTime)HandleField.Get(_handle, 5);
                }
                catch
                {
                    return null;
                }
            }
        }

        public DateTime? ExpiresAt
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (DateTime)HandleField.Get(_handle, 6);
                }
                catch
                {
                    return null;
                }
            }
        }

        public int? Weight
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (int)HandleField.Get(_handle, 7);
                }
                catch
                {
                    return null;
                }
            }
        }

        public string Description
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return HandleField.Get(_handle, 8) as string;
                }
                catch
                {
                    return null;
                }
            }
        }

        public ItemKind Kind
        {
            // Unlike its neighbours this getter has no try block, so a failure in HandleField.Get
            // or an invalid cast reaches the caller.
            get { return (ItemKind)HandleField.Get(_handle, 9); }
        }

        public string Label
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return HandleField.Get(_handle, 10) as string;
                }
                catch
                {
                    return null;
                }
            }
        }

        public bool IsEnabled
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    // Boolean fields fall back to false, not null, when the read or the unboxing
                    // fails.
                    return (bool)HandleField.Get(_handle, 11);
                }
                catch
                {
                    return false;
                }
            }
        }

        public int? Sequence
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (int)HandleField.Get(_handle, 12);
                }
                catch
                {
                    return null;
                }
            }
        }

        public bool IsLocked
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (bool)HandleField.Get(_handle, 13);
                }
                catch
                {
                    // A failed read reports the session as not locked.
                    return false;
                }
            }
        }

        public DateTime? ModifiedAt
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (DateTime)HandleField.Get(_handle, 15);
                }
                catch
                {
                    return null;
                }
            }
        }

        public int? Limit
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (int)HandleField.Get(_handle, 18);
                }
                catch
                {
                    return null;
                }
            }
        }

        internal TimeSpan? PendingTime
        {
            get
            {
                // A session that SessionCheck.IsReady rejects gets TimeSpan.Zero, a value separate
                // from both the MinValue and the null results further down.
                if (!SessionCheck.IsReady(this))
                {
                    return TimeSpan.Zero;
                }
                DateTime? startValue = ResourceStart.Get(_resource);
                // Without a ResourceStart value the start becomes DateTime.MinValue, and that
                // value is also the base for the grace-day end below.
                DateTime start = HasValueChecker.HasValue(ref startValue) ? DateValueGetter.GetValue(ref startValue) : DateTime.MinValue;
                // latest starts at MinValue and earliestEnd at MaxValue; each candidate below
                // replaces them only when DateBefore.Check or DateAfter.Check holds against the
                // current value.
                DateTime latest = DateTime.MinValue;
                DateTime earliestEnd = DateTime.MaxValue;
                if (DateBefore.Check(latest, start))
                {
                    latest = start;
                }

                DateTime? date = LastUseDate.Get(this);
                if (HasValueChecker.HasValue(ref date))
                {
                    // Each optional date is fetched again before it is compared and again before
                    // it is stored, so the getter runs up to three times per candidate.
                    date = LastUseDate.Get(this);
                    if (DateBefore.Check(latest, DateValue.Get(ref date)))
                    {
                        date = LastUseDate.Get(this);
                        latest = DateValue.Get(ref date);
                    }
                }

                date = StartDate.Get(this);
                if (HasValueChecker.HasValue(ref date))
                {
                    date = StartDate.Get(this);
                    if (DateBefore.Check(latest, DateValue.Get(ref date)))
                    {
                        date = StartDate.Get(this);
                        latest = DateValue.Get(ref date);
                    }
                    // An end candidate from StartDate plus StartDays is used only when the day
                    // count is present and not negative; for example -1 is skipped while 0 still
                    // yields StartDate itself through DayAdder.Add.
                    int? days = StartDays.Get(this);
                    if (IntHasValue.Check(ref days))
                    {
                        days = StartDays.Get(this);
                        if (IntValue.Get(ref days) >= 0)
                        {
                            date = StartDate.Get(this);
                            DateTime activated = DateValue.Get(ref date);
                            days = StartDays.Get(this);
                            if (DateAfter.Check(earliestEnd, DayAdder.Add(ref activated, IntValue.Get(ref days))))
                            {
                                date = StartDate.Get(this);
                                activated = DateValue.Get(ref date);
                                days = StartDays.Get(this);
                                earliestEnd = DayAdder.Add(ref activated, IntValue.Get(ref days));
                            }
                        }
                    }
                }

                date = EndDate.Get(this);
                // EndDate only counts while EndDateEnabled.Get is true; a stored end date with the
                // flag off leaves earliestEnd untouched.
                if (HasValueChecker.HasValue(ref date) && EndDateEnabled.Get(this))
                {
                    date = EndDate.Get(this);
                    if (DateAfter.Check(earliestEnd, DateValue.Get(ref date)))
                    {
                        date = EndDate.Get(this);
                        earliestEnd = DateValue.Get(ref date);
                    }
                }

                int? graceDays = GraceDays.Get(this);
                if (IntHasValue.Check(ref graceDays))
                {
                    graceDays = GraceDays.Get(this);
                    if (IntValue.Get(ref graceDays) >= 0)
                    {
                        graceDays = GraceDays.Get(this);
                        // The grace end is measured from start, the ResourceStart value or
                        // MinValue, and not from StartDate.
                        if (DateAfter.Check(earliestEnd, DayAdder.Add(ref start, IntValue.Get(ref graceDays))))
                        {
                            graceDays = GraceDays.Get(this);
                            earliestEnd = DayAdder.Add(ref start, IntValue.Get(ref graceDays));
                        }
                    }
                }

                TimeSpan oneDay = new TimeSpan(1, 0, 0, 0);
                DateTime now = Clock.Now();
                // today is the current clock value after TimeAdjuster.Adjust, and every later
                // comparison uses it rather than the raw clock.
                DateTime today = TimeAdjuster.Adjust(ref now);
                // When latest fails DateWithin.Check against today shifted by one day, the result
                // is TimeSpan.MinValue, separate from the Zero returned for a session that is not
                // ready.
                if (!DateWithin.Check(latest, TimeQuery.Shift(today, oneDay)))
                {
                    return TimeSpan.MinValue;
                }
                // If no end candidate was taken, earliestEnd is still DateTime.MaxValue when the
                // span is measured.
                TimeSpan left = DateSpan.Between(ref earliestEnd, today);
                // A span whose SpanDays value exceeds 3650 is reported as null rather than as a
                // number.
                if (SpanDays.Get(ref left) > 3650d)
                {
                    return null;
                }
                return left;
            }
        }

        public TimeSpan? Interval
        {
            get
            {
                TimeSpan? pending = PendingSpan.Get(this);
                // Only a present value that satisfies SpanBefore.Check against zero is replaced by
                // zero; null passes through unchanged.
                if (SpanHasValue.Check(ref pending) && SpanBefore.Check(SpanValue.Get(ref pending), TimeSpan.Zero))
                {
                    return TimeSpan.Zero;
                }
                return pending;
            }
        }

        internal TimeSpan Duration
        {
            get
            {
                // Repeats the end-date gathering of PendingTime but with no readiness check, no
                // latest-use date, no one-day test and no 3650-day limit, so it always returns a
                // span.
                DateTime? date = ResourceStart.Get(_resource);
                DateTime start;
                if (HasValueChecker.HasValue(ref date))
                {
                    date = ResourceStart.Get(_resource);
                    start = DateValue.Get(ref date);
                }
                else
                {
                    // A fixed fallback date replaces a missing ResourceStart, so the grace-day
                    // candidate is still computed from a concrete start.
                    start = new DateTime(2000, 1, 1);
                }

                DateTime earliestEnd = DateTime.MaxValue;
                date = StartDate.Get(this);
                if (HasValueChecker.HasValue(ref date))
                {
                    int? days = StartDays.Get(this);
                    if (IntHasValue.Check(ref days))
                    {
                        days = StartDays.Get(this);
                        if (IntValue.Get(ref days) >= 0)
                        {
                            date = StartDate.Get(this);
                            DateTime activated = DateValue.Get(ref date);
                            days = StartDays.Get(this);
                            if (DateAfter.Check(earliestEnd, DayAdder.Add(ref activated, IntValue.Get(ref days))))
                            {
                                date = StartDate.Get(this);
                                activated = DateValue.Get(ref date);
                                days = StartDays.Get(this);
                                earliestEnd = DayAdder.Add(ref activated, IntValue.Get(ref days));
                            }
                        }
                    }
                }

                date = EndDate.Get(this);
                if (HasValueChecker.HasValue(ref date) && EndDateEnabled.Get(this))
                {
                    date = EndDate.Get(this);
                    if (DateAfter.Check(earliestEnd, DateValue.Get(ref date)))
                    {
                        date = EndDate.Get(this);
                        earliestEnd = DateValue.Get(ref date);
                    }
                }

                int? graceDays = GraceDays.Get(this);
                if (IntHasValue.Check(ref graceDays))
                {
                    graceDays = GraceDays.Get(this);
                    if (IntValue.Get(ref graceDays) >= 0)
                    {
                        graceDays = GraceDays.Get(this);
                        if (DateAfter.Check(earliestEnd, DayAdder.Add(ref start, IntValue.Get(ref graceDays))))
                        {
                            graceDays = GraceDays.Get(this);
                            earliestEnd = DayAdder.Add(ref start, IntValue.Get(ref graceDays));
                        }
                    }
                }

                DateTime now = Clock.Now();
                DateTime today = TimeAdjuster.Adjust(ref now);
                // With no end candidate this measures from DateTime.MaxValue, exactly as
                // PendingTime does.
                return DateSpan.Between(ref earliestEnd, today);
            }
        }

        public bool HasExpired
        {
            get
            {
                TimeSpan? remaining = RemainingSpan.Get(this);
                TimeSpan zero = TimeSpan.Zero;
                // A null remaining span counts as not expired; only a present value that passes
                // SpanReached.Check against zero gives true.
                return SpanHasValue.Check(ref remaining) && SpanReached.Check(SpanValue.Get(ref remaining), zero);
            }
        }

        public bool TryInitialize(WorkMode mode = WorkMode.Default)
        {
            // A session that SessionCheck.IsReady rejects is neither synced nor registered, and
            // _state is left as it was.
            if (!SessionCheck.IsReady(this))
            {
                return false;
            }
            bool result;
            try
            {
                // Siblings are refreshed before registration; an exception here, as from
                // registration, is caught and gives false.
                SiblingSync.Run(this);
                // The WorkMode is cast straight to RegistrationMode, so the two enums must keep
                // matching underlying values.
                StoreRegistrar.Register(StoreContext.Handle, ResourceKey.Get(_resource), _handle, (RegistrationMode)mode);
                // _state becomes Active only after registration returned without an exception.
                _state = LoadMode.Active;
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public bool Acquire()
        {
            // No exception handling here: failures in SiblingSync.Run or SessionRelease.Run reach
            // the caller.
            SiblingSync.Run(this);
            return SessionRelease.Run(this);
        }

        internal void SyncSiblings()
        {
            // A session with a null or empty key has no siblings, so nothing is refreshed.
            if (TableNameValidator.IsNullOrEmpty(SessionKey.Get(this)))
            {
                return;
            }
            // Where is lazy, so IsSibling runs for each session only while the loop below advances
            // the enumerator.
            IEnumerable<ResourceSession> siblings = Enumerable.Where(ResourceSessions.Get(_resource), new Func<ResourceSession, bool>(IsSibling));
            IEnumerator<ResourceSession> enumerator = SessionEnumerator.Open(siblings);
            try
            {
                while (EnumeratorHasNext.Check(enumerator))
                {
                    ResourceSession sibling = SessionEnumeratorCurrent.Get(enumerator);
                    SiblingRefresh.Run(sibling);
                }
            }
            finally
            {
                // The finally block disposes the enumerator even when SiblingRefresh.Run throws
                // part way through the list.
                if (enumerator != null)
                {
                    EnumeratorDisposer.Dispose(enumerator);
                }
            }
        }

        internal bool Release()
        {
            bool result = false;
            try
            {
                StoreUnregistrar.Unregister(StoreContext.Handle, ResourceKey.Get(_resource), _handle);
                // _state becomes Released only after the store unregistration succeeds; on an
                // exception the result is false and the state stays as it was.
                _state = LoadMode.Released;
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public LoadMode State
        {
            get { return _state; }
        }

        public bool IsStateAllowed(LoadMode state)
        {
            if (state == LoadMode.Active)
            {
                // Asking for Active checks availability and then tries a claim with the session
                // token, but does not set _state.
                return SessionAvailable.Check(this) && SessionClaim.Try(this, SessionToken.Get(this));
            }
            if (state == LoadMode.Released)
            {
                // Asking for Released sets _state at once and returns true without calling
                // StoreUnregistrar, unlike Release.
                _state = LoadMode.Released;
                return true;
            }
            return false;
        }

        internal void SetState(LoadMode state)
        {
            // Sets the state with no checks and no store call.
            _state = state;
        }

        internal bool MatchesMachine()
        {
            if (!MachineBound.Check(this))
            {
                // A session that is not machine bound matches any machine.
                return true;
            }
            int? machineId = MachineId.Get(this);
            if (IntHasValue.Check(ref machineId))
            {
                machineId = MachineId.Get(this);
                // A bound session matches only when its stored id equals MachineInfo.GetId(); a
                // bound session with no stored id gives false.
                return IntValue.Get(ref machineId) == MachineInfo.GetId();
            }
            return false;
        }

        public byte[] Transform(byte[] data)
        {
            // The handle does the whole transformation; this method adds nothing.
            return HandleTransform.Apply(_handle, data);
        }

        public void Dispose()
        {
            // The cast through object needs the handle's runtime object to be a HookHandle,
            // otherwise it throws InvalidCastException.
            Disposer.Release((HookHandle)(object)_handle);
        }

        public string Name
        {
            // The name is read from a copy made by ObjectCopier.Copy, not from this instance.
            get { return NameText.Get(CopyName.Get(ObjectCopier.Copy(this))); }
        }

        public ResourceSession CreateChild()
        {
            // Same as CreateNamedChild with a null name and a count of 0.
            return ChildFactory.Create(this, null, 0);
        }

        public ResourceSession CreateNamedChild(string name, int count)
        {
            return ChildFactory.Create(this, name, count);
        }

        public ResourceSession Attach(string name, int count)
        {
            Guid id = SessionGuid.Get(this);
            // The lock name is derived from this session's Guid text, so attaches of the same
            // session contend for the same lock.
            string lockName = HashInput.Compute(id.ToString(), StringDecryptor.DecryptString("", 57641));
            // If the lock cannot be taken within the span from HourSpan.From(12d), the current
            // session is returned unchanged.
            if (!NamedLock.TryEnter(lockName, HourSpan.From(12d)))
            {
                return this;
            }
            ResourceSession attached;
            // A non-empty name picks the named factory with the count; otherwise the default
            // factory is used and count is ignored.
            if (!TableNameValidator.IsNullOrEmpty(name))
            {
                id = SessionGuid.Get(this);
                attached = NamedSessionFactory.Create(id.ToString(), _resource, name, count);
            }
            else
            {
                id = SessionGuid.Get(this);
                attached = DefaultSessionFactory.Create(id.ToString(), _resource);
            }
            // The lock is left right after creation, before the result is checked or started.
            NamedLockExit.Run(lockName);
            if (attached == null)
            {
                return this;
            }
            // A session that reports a different owner Guid is not adopted, and this session is
            // returned instead.
            if (!GuidEquality.Check(SessionOwner.Get(attached), SessionGuid.Get(this)))
            {
                return this;
            }
            // This session is released only when starting the attached one in Linked mode
            // succeeds; the attached session is returned either way.
            if (SessionStarter.Start(attached, WorkMode.Linked))
            {
                SessionRelease.Run(this);
            }
            return attached;
        }

        public TimeSpan? ParseDuration(string text)
        {
            ValueKind kind = KindParser.Parse(this, text);
            // Remaining gives RemainingSpan as is, and every kind other than Remaining and Bounded
            // gives zero.
            if (kind == ValueKind.Remaining)
            {
                return RemainingSpan.Get(this);
            }
            if (kind != ValueKind.Bounded)
            {
                return TimeSpan.Zero;
            }
            TimeSpan? remaining = RemainingSpan.Get(this);
            TimeSpan bound = BoundSpan.Get(this);
            if (!SpanHasValue.Check(ref remaining))
            {
                // For Bounded, a missing remaining span yields the bound itself.
                return bound;
            }
            // With both present the bound is chosen when SpanBefore.Check(bound, remaining) holds,
            // otherwise the remaining span.
            return SpanBefore.Check(bound, SpanValueReader.Get(ref remaining)) ? bound : SpanValueReader.Get(ref remaining);
        }

        internal TimeSpan ElapsedTime
        {
            get
            {
                if (!SessionCheck.IsReady(this))
                {
                    // Not ready gives Zero, while a missing start gives MinValue, so callers can
                    // tell the two apart.
                    return TimeSpan.Zero;
                }
                DateTime? started = ElapsedStart.Get(this);
                if (!HasValueChecker.HasValue(ref started))
                {
                    return TimeSpan.MinValue;
                }
                DateTime startDate = DateValue.Get(ref started);
                // The difference between the adjusted start and the current time is extended by
                // one day through SpanAdder.Add.
                return SpanAdder.Add(DateMath.Difference(TimeAdjuster.Adjust(ref startDate), CurrentTime.Get()), DaySpan.From(1d));
            }
        }

        public TimeSpan Remaining
        {
            get
            {
                TimeSpan elapsed = ElapsedSpan.Get(this);
                // Values that SpanBefore.Check puts below zero are clamped to zero; all others
                // pass through.
                return SpanBefore.Check(elapsed, TimeSpan.Zero) ? TimeSpan.Zero : elapsed;
            }
        }

        public ValueKind ParseKind(string text)
        {
            try
            {
                // An exception from the lookup or the cast gives ValueKind.None.
                return (ValueKind)HandleKind.Get(_handle, text);
            }
            catch
            {
                return ValueKind.None;
            }
        }

        public LevelKind Level
        {
            get
            {
                try
                {
                    // The field is unboxed as int before the enum cast, so a value of any other
                    // boxed type throws and takes the fallback.
                    return (LevelKind)(int)HandleField.Get(_handle, 17);
                }
                catch
                {
                    // Without a readable level, Secondary and Primary kinds count as Extended and
                    // all other kinds as Standard; an exception from KindReader here is not
                    // caught.
                    if (KindReader.Get(this) == ItemKind.Secondary || KindReader.Get(this) == ItemKind.Primary)
                    {
                        return LevelKind.Extended;
                    }
                    return LevelKind.Standard;
                }
            }
        }

        public WorkMode Mode
        {
            // No exception handling, so a failing HandleMode.Get reaches the caller.
            get { return (WorkMode)HandleMode.Get(_handle); }
        }

        public string Tag
        {
            get
            {
                try
                {
                    // The direct cast throws for a non-string value, and the catch then returns
                    // null, as it does for a failed read.
                    return (string)HandleField.Get(_handle, 19);
                }
                catch
                {
                    return null;
                }
            }
        }

        public TimeSpan? Lifetime
        {
            get
            {
                // None gives zero, Timed the bound span, and every other level, Standard and
                // Extended included, LifetimeSpan.
                switch (LevelReader.Get(this))
                {
                    case LevelKind.None:
                        return TimeSpan.Zero;
                    case LevelKind.Timed:
                        return BoundSpan.Get(this);
                    default:
                        return LifetimeSpan.Get(this);
                }
            }
        }

        public TimeSpan? Window
        {
            get
            {
                switch (LevelReader.Get(this))
                {
                    case LevelKind.None:
                        return TimeSpan.Zero;
                    case LevelKind.Standard:
                    case LevelKind.Extended:
                        {
                            TimeSpan? pending = PendingSpan.Get(this);
                            int? extraDays = ExtraDays.Get(this);
                            // Extra days are added only when pending is present, ExtraDays is
                            // present and pending satisfies SpanBefore.Check against zero; for
                            // example pending of minus two days with ExtraDays of 5 becomes that
                            // span plus DayCount.ToSpan(5).
                            if (SpanHasValue.Check(ref pending) && IntHasValue.Check(ref extraDays))
                            {
                                TimeSpan? current = pending;
                                if (SpanHasValue.Check(ref current) && SpanBefore.Check(SpanValue.Get(ref current), TimeSpan.Zero))
                                {
                                    current = pending;
                                    TimeSpan extra = DayCount.ToSpan(IntValue.Get(ref extraDays));
                                    pending = SpanHasValue.Check(ref current)
                                        ? SpanAdder.Add(SpanValue.Get(ref current), extra)
                                        : (TimeSpan?)null;
                                }
                            }
                            TimeSpan? result = pending;
                            // Unlike Interval, a null pending here becomes zero, and so does any
                            // span for which ExpiryChecker.IsAfter against zero does not hold.
                            if (SpanHasValue.Check(ref result) && ExpiryChecker.IsAfter(SpanValue.Get(ref result), TimeSpan.Zero))
                            {
                                return pending;
                            }
                            return TimeSpan.Zero;
                        }
                    case LevelKind.Timed:
                        {
                            TimeSpan elapsed = ElapsedSpan.Get(this);
                            int? extraDays = ExtraDays.Get(this);
                            // Timed sessions apply the same extra-day rule to ElapsedSpan instead
                            // of PendingSpan.
                            if (IntHasValue.Check(ref extraDays) && SpanBefore.Check(elapsed, TimeSpan.Zero))
                            {
                                elapsed = SpanAdder.Add(elapsed, DayCount.ToSpan(IntValue.Get(ref extraDays)));
                            }
                            return ExpiryChecker.IsAfter(elapsed, TimeSpan.Zero) ? elapsed : TimeSpan.Zero;
                        }
                    default:
                        // Any level not named above gives zero.
                        return TimeSpan.Zero;
                }
            }
        }

        public string[] SplitValues(string key)
        {
            // A missing entry or a non-string value becomes null through the as cast and falls
            // through to an empty array.
            string text = HandleLookup.Get(_handle, key) as string;
            if (!TableNameValidator.IsNullOrEmpty(text))
            {
                // StringSplitOptions.None keeps empty entries, so two adjacent commas produce an
                // empty element in the result.
                return StringSplitter.Split(StringBuilderFinisher.Finish(text), ',', StringSplitOptions.None);
            }
            return new string[0];
        }

        private bool IsSibling(ResourceSession other)
        {
            // The object casts force a reference comparison, so this session is never its own
            // sibling even when keys match.
            return TextComparer.AreEqual(SessionKey.Get(this), SessionKeyOf.Get(other)) && (object)other != (object)this;
        }
    }
}
