/*
 * Base for tasks over map members that a subclass picks through GetMembers and runs through
 * ExecuteAsync. NotifyStateChanged sets IsActive on the QueuedTask: true when any member is a
 * display table, or a raster layer whose CIM definition gives a non-null exuu result. It then
 * raises Changed. FindMembersAsync applies a predicate's verdict to every member of the map's
 * flattened list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class MapMemberTasks
    {
        /// <summary>
        /// Raised only after IsActive has been updated, so handlers read the new value.
        /// </summary>
        protected EventHandler Changed;

        protected MapMemberTasks()
        {
        }

        private bool _isActive;
        public bool IsActive { get { return _isActive; } protected set { _isActive = value; } }

        public abstract Task ExecuteAsync();

        protected abstract IReadOnlyList<MapMember> GetMembers();

        /// <summary>
        /// Being async void, callers cannot await it, so IsActive and Changed update only once the
        /// check finishes.
        /// </summary>
        protected async void NotifyStateChanged()
        {
            bool isActive = await CheckMembersAsync();
            IsActive = isActive;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private async Task<bool> CheckMembersAsync()
        {
            var members = GetMembers();
            // Both a null list and an empty list (through Any) give false.
            if (members == null)
            {
                return false;
            }

            return await QueuedTask.Run(() => members.Any(m =>
            {
                if (m is IDisplayTable) { return true; }
                if (m is RasterLayer rl &&
                    rl.GetDefinition() is CIMRasterLayer rlc) { return InstanceHolder3365.exuu(rlc) != null; }
                return false;
            }));
        }

        protected static async Task FindMembersAsync(MapView view, Func<MapMember, bool> predicate)
        {
            // The predicate and ApplyToMember both run inside the QueuedTask.
            var members = view.Map.GetMapMembersAsFlattenedList();

            await QueuedTask.Run(() =>
            {
                foreach (var member in members)
                {
                    bool value = predicate(member);
                    ApplyToMember(member, value);
                }
            });
        }

        private static void ApplyToMember(MapMember member, bool value)
        {
            // Display tables return early, so the raster check applies only to other members.
            if (member is IDisplayTable displayTable)
            {
                InstanceHolder3355.exus(displayTable, value);
                return;
            }

            if (member is RasterLayer rasterLayer &&
                rasterLayer.GetDefinition() is CIMRasterLayer rlc &&
                InstanceHolder3365.exuu(rlc) != null)
            {
                InstanceHolder3375.exuw(InstanceHolder3365.exuu(rlc), value);
                // Writes the definition, after exuw has been given the value, back to the layer.
                rasterLayer.SetDefinition(rlc);
            }
        }
    }
}
