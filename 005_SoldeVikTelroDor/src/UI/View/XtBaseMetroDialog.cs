/*
 * A themed metro dialog base that takes affirmative and negative buttons from its control template
 * and exposes ApplyTemplateTask, which settles when the user confirms or cancels. OnApplyTemplate
 * finds the template parts, moves the button handlers onto the current buttons and queues focus
 * for the first focusable content. An affirmative click or Enter completes the task with
 * CollectionResults(), which derived dialogs override. A negative click or Enter, or an unhandled
 * Escape, cancels the task. When the dialog loads, the local DataContext is cleared on the top,
 * main and bottom content so each inherits the dialog's own.
 */
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SoldeVik.TelroDor.UI.View
{

    /// <summary>
    /// These names must match the elements in the control template, because OnApplyTemplate looks
    /// the parts up by these exact strings.
    /// </summary>
    [TemplatePart(Name = PART_NegativeButton, Type = typeof(ButtonBase))]
    [TemplatePart(Name = PART_AffirmativeButton, Type = typeof(ButtonBase))]
    [TemplatePart(Name = PART_DialogTop_ContentPresenter, Type = typeof(ContentPresenter))]
    [TemplatePart(Name = PART_DialogBottom_ContentPresenter, Type = typeof(ContentPresenter))]
    [TemplatePart(Name = PART_DialogBody_ContentPresenter, Type = typeof(ContentPresenter))]

    public class XtBaseMetroDialog : BaseMetroDialog
    {
        private const string PART_AffirmativeButton = "PART_AffirmativeButton";
        private const string PART_NegativeButton = "PART_NegativeButton";
        private const string PART_DialogTop_ContentPresenter = "PART_DialogTop_ContentPresenter";
        private const string PART_DialogBody_ContentPresenter = "PART_DialogBody_ContentPresenter";
        private const string PART_DialogBottom_ContentPresenter = "PART_DialogBottom_ContentPresenter";

        /// <summary>
        /// OnApplyTemplate fills these presenters. They stay null until the template is applied, or
        /// if the template has no element of that name.
        /// </summary>
        protected ContentPresenter DialogTop_ContentPresenter;
        protected ContentPresenter DialogBottom_ContentPresenter;        
        /// <summary>
        /// The buttons are kept so that a template applied again can detach the handlers from the
        /// old buttons before it attaches them to the new ones.
        /// </summary>
        protected ButtonBase _negativeButton;
        protected ButtonBase _affirmativeButton;
       


        /// <summary>
        /// Identifies the <see cref="XtBaseMetroDialog.AffirmativeButtonText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AffirmativeButtonTextProperty = DependencyProperty.Register(nameof(AffirmativeButtonText), typeof(string), typeof(XtBaseMetroDialog),new PropertyMetadata(Properties.Resources.Yes));

        /// <summary>
        /// Identifies the <see cref="XtBaseMetroDialog.NegativeButtonText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NegativeButtonTextProperty = DependencyProperty.Register(nameof(NegativeButtonText), typeof(string), typeof(XtBaseMetroDialog), new PropertyMetadata(Properties.Resources.No));

        /// <summary>
        /// Identifies the <see cref="XtBaseMetroDialog.NegativeButtonVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NegativeButtonVisibilityProperty = DependencyProperty.Register(nameof(NegativeButtonVisibility), typeof(Visibility), typeof(XtBaseMetroDialog), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Identifies the <see cref="XtBaseMetroDialog.AffirmativeButtonVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AffirmativeButtonVisibilityProperty = DependencyProperty.Register(nameof(AffirmativeButtonVisibility), typeof(Visibility), typeof(XtBaseMetroDialog), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Gets or sets the affirmative button text.
        /// </summary>
        public string AffirmativeButtonText
        {
            get { return (string)GetValue(AffirmativeButtonTextProperty); }
            set { SetValue(AffirmativeButtonTextProperty, value); }
        }
        /// <summary>
        /// Gets or sets the negative button text.
        /// </summary>
        public string NegativeButtonText
        {
            get { return (string)GetValue(NegativeButtonTextProperty); }
            set { SetValue(NegativeButtonTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the negative button.
        /// </summary>
        public Visibility NegativeButtonVisibility
        {
            get { return (Visibility)GetValue(NegativeButtonVisibilityProperty); }
            set { SetValue(NegativeButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the affirmative button.
        /// </summary>
        public Visibility AffirmativeButtonVisibility
        {
            get { return (Visibility)GetValue(AffirmativeButtonVisibilityProperty); }
            set { SetValue(AffirmativeButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// The default style key is overridden so WPF uses the implicit style keyed by
        /// XtBaseMetroDialog instead of the style of BaseMetroDialog.
        /// </summary>
        static XtBaseMetroDialog()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XtBaseMetroDialog),
                new FrameworkPropertyMetadata(typeof(XtBaseMetroDialog)));
        }
       

        protected XtBaseMetroDialog()
        {
            // Style becomes a dynamic resource reference keyed by this type, so the dialog follows
            // that resource if it is replaced while the application runs.
            SetResourceReference(StyleProperty, typeof(XtBaseMetroDialog));
            // DialogLoaded runs on Loaded, after the template has been applied and the presenter
            // fields have been set.
            Loaded += DialogLoaded;
        }

        /// <summary>
        /// This does the same setup as the parameterless constructor, and the base class receives
        /// the owning window and the settings.
        /// </summary>
        protected XtBaseMetroDialog(MetroWindow owningWindow, MetroDialogSettings settings)
            : base(owningWindow, settings)
        {
            SetResourceReference(StyleProperty, typeof(XtBaseMetroDialog));
            Loaded += DialogLoaded;
        }

        /// <summary>
        /// this is a task which runs either after 
        /// - you click accept, in which case we return the value you entered 
        /// - you click quit or hit escape, in which case we cancel
        /// </summary>
        public Task<object> ApplyTemplateTask => _applyTemplateCompletionSource.Task;

        /// <summary>
        /// This completion source should be set when the user has clicked
        /// on any button corresponding to providing dialog input they are
        /// happy with, so we can collect that input and return it
        /// </summary>
        private TaskCompletionSource<object> _applyTemplateCompletionSource = new TaskCompletionSource<object>();

        /// <summary>
        /// The DataContext set locally on the top content, the main Content and the bottom content
        /// is cleared, so each falls back to the DataContext inherited from the dialog. This relies
        /// on OnApplyTemplate having filled the presenter fields. Each cast assumes the content is
        /// a FrameworkElement.
        /// </summary>
        private void DialogLoaded(object sender, RoutedEventArgs e)
        {
            // In the designer the method returns early, so nothing is cleared.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            if (DialogTop_ContentPresenter.Content != null)
            {
                ((FrameworkElement)DialogTop_ContentPresenter.Content).ClearValue(FrameworkElement.DataContextProperty);
            }

            if (Content != null)
            {
                ((FrameworkElement)Content).ClearValue(FrameworkElement.DataContextProperty);
            }

            if (DialogBottom_ContentPresenter.Content != null)
            {
                ((FrameworkElement)DialogBottom_ContentPresenter.Content).ClearValue(FrameworkElement.DataContextProperty);
            }
        }

        /// <summary>
        /// WPF can call this again when the template changes. For that reason, handlers are removed
        /// from the previously found buttons before the lookup, which keeps one subscription per
        /// button.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            DialogTop_ContentPresenter = GetTemplateChild(PART_DialogTop_ContentPresenter) as ContentPresenter;
            DialogBottom_ContentPresenter = GetTemplateChild(PART_DialogBottom_ContentPresenter) as ContentPresenter;

            if (_negativeButton != null)
            {
                _negativeButton.KeyDown -= HandleNegativeButtonKeyDown;
                _negativeButton.Click -= HandleNegativeButtonClick;
            }
            _negativeButton = GetTemplateChild(PART_NegativeButton) as ButtonBase;
            if (_negativeButton != null)
            {
                _negativeButton.KeyDown += HandleNegativeButtonKeyDown;
                _negativeButton.Click += HandleNegativeButtonClick;
            }
            if (_affirmativeButton != null)
            {
                _affirmativeButton.KeyDown -= HandleAffirmativeButtonKeyDown;
                _affirmativeButton.Click -= HandleAffirmativeButtonClick;
            }
            _affirmativeButton = GetTemplateChild(PART_AffirmativeButton) as ButtonBase;
            if (_affirmativeButton != null)
            {
                _affirmativeButton.KeyDown += HandleAffirmativeButtonKeyDown;
                _affirmativeButton.Click += HandleAffirmativeButtonClick;
            }
                       
            // Focus is queued on the dispatcher because the new visual tree cannot take focus yet
            // while the template is being applied. The request first moves focus to the first
            // element in tab order. Then, if TreeHelper.FindChildren returns a focusable element
            // for the content, the first such element takes focus and replaces the traversal
            // result.
            Dispatcher.BeginInvoke((Action<ContentControl>)(ctrl =>
            {
                ctrl.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                DependencyObject content = ctrl.Content as DependencyObject;
                if (content != null)
                {
                    UIElement firstFocusable = TreeHelper.FindChildren<UIElement>(content, false).FirstOrDefault(child => child.Focusable);
                    if (firstFocusable != null)
                    {
                        firstFocusable.Focus();
                    }
                }
            }), this);
        }

        /// <summary>
        /// The task is completed with whatever CollectionResults returns, so a caller awaiting
        /// ApplyTemplateTask receives the input gathered by the derived dialog. Marking the click
        /// handled stops it from bubbling further.
        /// </summary>
        private void HandleAffirmativeButtonClick(object sender, RoutedEventArgs e)
        {
            _applyTemplateCompletionSource.SetResult(CollectionResults());
            e.Handled = true;
        }

        /// <summary>
        /// Only Enter counts as confirming. Other keys on the affirmative button pass through
        /// untouched.
        /// </summary>
        private void HandleAffirmativeButtonKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                _applyTemplateCompletionSource.SetResult(CollectionResults());
                e.Handled = true;
            }
        }

        /// <summary>
        /// The task is cancelled, so awaiting ApplyTemplateTask throws TaskCanceledException
        /// instead of returning a result.
        /// </summary>
        private void HandleNegativeButtonClick(object sender, RoutedEventArgs e)
        {
            _applyTemplateCompletionSource.SetCanceled();
            e.Handled = true;
        }

        private void HandleNegativeButtonKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                _applyTemplateCompletionSource.SetCanceled();
                e.Handled = true;
            }
        }

        protected override void OnShown()
        {
            base.OnShown();
        }

        /// <summary>
        /// The base handler runs first, so a child element that already handled Escape prevents the
        /// cancel. Only an Escape that is still unhandled cancels the task, and it is not marked
        /// handled here.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && (e.Key == Key.Escape))
            {
                _applyTemplateCompletionSource.SetCanceled();
            }
        }

        /// <summary>
        /// Overridden by implementing classes to collect user input gathered by their content
        /// </summary>
        /// <returns>
        /// null - by default, implementers override this to collect their own results
        /// </returns>
        protected virtual object CollectionResults()
        {
            return null;
        }
    }
}
