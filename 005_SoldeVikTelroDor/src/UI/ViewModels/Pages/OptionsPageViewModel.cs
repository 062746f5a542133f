/*
 * Groups several parameter pages under one titled page, whose error text and completeness combine
 * its own with those of every sub-page. It owns the sub-pages and disposes them along with itself.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class OptionsPageViewModel : ParameterPageViewModel
    {
        private List<ParameterPageViewModel> _subPages = new List<ParameterPageViewModel>();

        public OptionsPageViewModel(string title = "", params ParameterPageViewModel[] controls)
            : base()
        {
            // A null or empty title falls back to Options.
            if (string.IsNullOrEmpty(title))
                title = "Options";
            _title = title;
            _subPages.AddRange(controls);
        }

        public ReadOnlyCollection<ParameterPageViewModel> SubPages => _subPages.AsReadOnly();

        public override string Error
        {
            get
            {
                // Non-empty sub-page errors are appended with no separator, then the whole text is
                // trimmed.
                var errorMessage = new StringBuilder(base.Error);
                foreach (var errorSubControl in _subPages)
                {
                    string subError = errorSubControl.Error;
                    if (!string.IsNullOrEmpty(subError))
                        errorMessage.Append(subError);
                }
                return errorMessage.ToString().Trim();
            }
        }

        public override bool Complete
        {
            // With no sub-pages, All returns true, so only the combined error text decides.
            get { return string.IsNullOrEmpty(Error) && _subPages.All(subPage => subPage.Complete); }
        }

        protected override void Dispose(bool disposing)
        {
            // Sub-pages are disposed only on explicit disposal of a page not yet disposed, so they
            // are disposed once.
            if (!IsDisposed && disposing)
            {
                foreach (var page in _subPages)
                {
                    page.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
