/*
 * Starts product registration through the license manager when the register button is clicked, and
 * records the start and end of the click around the call.
 */
namespace SoldeVik.TelroDor.UI.Service.Register
{
    using System.Threading.Tasks;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.UI.Common.Commands;
    using SoldeVik.TelroDor.Tools.Statistics;
    using Utilities;

    /// <summary>
    /// Button implementation to register the product.
    /// </summary>
    public sealed class RegisterItem : BaseCommandItem
    {
        /// <summary>
        /// Never reassigned, so the command always reports itself as licensed.
        /// </summary>
        private readonly bool _licensed = true;
        public RegisterItem()
        {
            ID = nameof(RegisterItem);
        }

        protected override bool IsLicensed => _licensed;

        protected override Task Invoke()
        {
            try
            {
                SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);
                LicenseManager.Instance.Register(null);
            }
            finally
            {
                // This runs in finally, so the end is recorded even if registration throws.
                SingletonHolder2265.RecordEnd(ID, false);
            }

            return Task.CompletedTask;
        }

    }
}
