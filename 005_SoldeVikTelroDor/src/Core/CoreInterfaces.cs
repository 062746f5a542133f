/*
 * Declares cancellable progress tracking for long operations, validation results that can be
 * looked up per parameter, and named components and tools with display text, help and icons.
 */
using System;
using System.Threading;
using System.Windows.Media;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Validation;

namespace SoldeVik.TelroDor.Core
{
    public interface ICancelTracker2
    {
        bool IsCancellationRequested { get; }

        string Message { set; }

        int MaxRange { get; }

        int Position { get; }

        /// <summary>
        /// Sets the range and step that SetPosition and Step move within, which MaxRange and
        /// Position then report.
        /// </summary>
        void InitCancelTracker(int min, int max, int step);

        void SetPosition(int position);

        void Step();

        void SetMessage(string message);

        /// <summary>
        /// Gives task-based work a CancellationToken to pass on, alongside the
        /// IsCancellationRequested flag for polling.
        /// </summary>
        CancellationToken Token { get; }
    }

    public interface ICollectionValidationResult<TParam> : IValidationResult
    {
        IValidationResult this[TParam parameter] { get; }
    }

    public interface IComponent : INamed
    {
        string DisplayName { get; }

        int HelpId { get; }
    }

    public interface ISimpleTool : IComponent, INamed
    {
        string Category { get; }

        string Description { get; }

        string HelpUrl { get; }

        Uri IconUri { get; }

        ImageSource Image { get; }
    }
}
