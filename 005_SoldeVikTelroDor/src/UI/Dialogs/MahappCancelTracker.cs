/*
 * Adapts a ProgressDialogController to IProgressReporter, turning integer positions into a 0-to-1
 * fraction for the dialog. Positions change by assigning CurrentPosition or by calling Step, which
 * adds StepValue; both divide by the span between MinRange and MaxRange and cap the result at 1.
 * With a null controller nothing reaches a dialog and IsCanceled is false; CurrentPosition still
 * stores its value, but Step leaves the position unchanged.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.UI.Dialogs
{
    public sealed class MahappCancelTracker : IProgressReporter
    {
        private readonly ProgressDialogController _mahappController;
        private int _minRange = 0;
        private int _currentPosition;
        /// <summary>
        /// With the default range of 0 to 100, positions read as percentages.
        /// </summary>
        private int _maxRange = 100;
        private int _stepValue = 1;

        public MahappCancelTracker(ProgressDialogController mahappController)
        {
            _mahappController = mahappController;
        }

        public bool IsCanceled => _mahappController?.IsCanceled == true;

        public string Message
        {
            set
            {
                // Null or whitespace-only text is sent to the dialog as an empty string.
                if (_mahappController != null)
                    _mahappController.SetMessage(!string.IsNullOrWhiteSpace(value) ? value : string.Empty);
            }
        }

        public void SetIndeterminate()
        {
            _mahappController?.SetIndeterminate();
        }

        public int CurrentPosition
        {
            get => _currentPosition;
            set
            {
                _currentPosition = value;
                if (_mahappController == null)
                    return;

                var nbExpectedSteps = Math.Abs(MaxRange - MinRange);
                // The position is not offset by MinRange: with Min 0, Max 200 and position 50 the
                // fraction is 0.25, and a zero span gives 0.
                var percent = nbExpectedSteps > 0 ? (double)_currentPosition / nbExpectedSteps : 0;
                _mahappController.SetProgress(percent > 1 ? 1 : percent);
            }
        }

        public void Step()
        {
            if (_mahappController == null)
                return;

            _currentPosition += StepValue;

            var nbExpectedSteps = Math.Abs(MaxRange - MinRange);
            var percent = nbExpectedSteps > 0 ? (double)_currentPosition / nbExpectedSteps : 0;
            _mahappController.SetProgress(percent > 1 ? 1 : percent);
        }

        public int MinRange
        {
            get => _minRange;
            set => _minRange = value;
        }

        public int MaxRange
        {
            get => _maxRange;
            set => _maxRange = value;
        }

        public int StepValue
        {
            get => _stepValue;
            set => _stepValue = value;
        }
    }
}
