/*
 * Wraps an ArcGIS Pro LabelClass as ILabelClass. The name is resolved once at construction, and
 * the scale getters query the wrapped class on every read. The two scale-taking methods pass their
 * work as a lambda to SingletonHolder3035.codd and return its Task.
 */
using SoldeVik.TelroDor.Objects;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static class LabelClassExtensions
{
    internal static ILabelClass ToLabelClassModel(this ArcGIS.Desktop.Mapping.LabelClass labelClass) => new LabelClassModel(labelClass);
    internal class LabelClassModel(ArcGIS.Desktop.Mapping.LabelClass labelClass) : ValueHolder<ArcGIS.Desktop.Mapping.LabelClass>(labelClass), ILabelClass, INamed, IOffsetPosition
    {
        private readonly ArcGIS.Desktop.Mapping.LabelClass labelClass = labelClass;
        /// <summary>
        /// The name is computed once here, so Name keeps this value even if the wrapped label class
        /// changes later.
        /// </summary>
        private readonly string name = LabelNameResolver.egbs(labelClass);

        public string Name => name;
        public double MinScale => InstanceHolder0466.ewyl(labelClass);
        public Task MoveX(double scale) => SingletonHolder3035.codd(() => InstanceHolder0336.ewxl(labelClass, scale));
        public double MaxScale => InstanceHolder0456.ewyj(labelClass);
        public Task SetMaxScale(double scale) => SingletonHolder3035.codd(() => InstanceHolder0326.ewxj(labelClass, scale));
    }
}
