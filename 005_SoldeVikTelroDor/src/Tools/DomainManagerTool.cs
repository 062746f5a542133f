/*
 * Declares a sealed tool whose five settings (domain name, domain type, field type, split policy
 * and merge policy) are exposed for customization through attributes. Its parameter collection
 * comes from ParameterBuilderFactory.CreateEmpty, and validation hands back the incoming log
 * unchanged. Execute returns the task from Slot047.GetCompletedTask without reading the parameters
 * or any of the settings.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components)]
    public sealed class DomainManagerTool : ToolBase
    {
        [CustomizableProperty((object)"Domain")]
        public string DomainName { get; set; }

        [CustomizableProperty(typeof(DomainType), 0)]
        public DomainType DomainType { get; set; }

        [CustomizableProperty(typeof(DomainFieldType), 0)]
        public DomainFieldType FieldType { get; set; }

        [CustomizableProperty(typeof(DomainSplitPolicy), 2)]
        public DomainSplitPolicy SplitPolicy { get; set; }

        [CustomizableProperty(typeof(DomainMergePolicy), 2)]
        public DomainMergePolicy MergePolicy { get; set; }

        public override IParameterCollection ConstructParameters()
        {
            return ParameterBuilderFactory.CreateEmpty();
        }

        /// <summary>
        /// The same log object that was passed in is returned, so no messages are added for any
        /// parameter, including null.
        /// </summary>
        protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            return Task.FromResult(result);
        }

        /// <summary>
        /// The cancel tracker, options and messages arguments may be null by default, and none of
        /// them is consulted here.
        /// </summary>
        public override Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            return Slot047.GetCompletedTask();
        }
    }
}
