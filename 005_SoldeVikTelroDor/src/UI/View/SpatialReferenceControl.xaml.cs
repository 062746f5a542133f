/*
 * Wraps a spatial reference selector whose view model list is reset each time the control loads,
 * until the first unload detaches the load, unload and visibility handlers. When the name text box
 * becomes visible, a context-idle callback finds its clear-text button in the template and forces
 * it visible. A flag records success, while a missing button keeps the visibility handler attached
 * for a later try. Setting ApplyXtoolsTheme to true applies the shared colour scheme.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using System.Windows.Threading;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class SpatialReferenceControl : UserControl
    {
        /// <summary>
        /// Set once the clear-text button has been made visible, so that later visibility changes
        /// do nothing.
        /// </summary>
        private bool _textBoxClearTextButtonEnabled = false;

        public SpatialReferenceControl()
        {
            InitializeComponent();
            Loaded += XtSpatialReferenceControl_Loaded;
            Unloaded += XtSpatialReferenceControl_Unloaded;
        }

        /// <summary>
        /// Only a change to true applies the colour scheme; setting it to false does not remove a
        /// scheme already applied.
        /// </summary>
        public static readonly DependencyProperty ApplyXtoolsThemeProperty =
            DependencyProperty.Register(
                  name: nameof(ApplyXtoolsTheme),
                  propertyType: typeof(bool),
                  ownerType: typeof(SpatialReferenceControl),
                  typeMetadata: new PropertyMetadata(defaultValue: false, propertyChangedCallback: (d, e) => { if ((bool)e.NewValue == true) Internal.ColorManager.ApplyColorScheme((Control)d); }));

        public bool ApplyXtoolsTheme
        {
            get { return (bool)GetValue(ApplyXtoolsThemeProperty); }
            set { SetValue(ApplyXtoolsThemeProperty, value); }
        }

        private void XtSpatialReferenceControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is SpatialReferenceSelectorViewModel viewModel)
                viewModel.MapSpatialReferences?.Reset();

            return;
        }

        private void XtSpatialReferenceControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // After this runs, loading the control again no longer resets the view model's list.
            Loaded -= XtSpatialReferenceControl_Loaded;
            SpatialReferenceNameTextBox.IsVisibleChanged -= SpatialReferenceNameTextBox_IsVisibleChanged;
            Unloaded -= XtSpatialReferenceControl_Unloaded;
            return;
        }

        private void SpatialReferenceNameTextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
                this.Dispatcher.BeginInvoke(new Action(EnableTextBoxClearTextButton), DispatcherPriority.ContextIdle);
        }

        private void EnableTextBoxClearTextButton()
        {
            if (_textBoxClearTextButtonEnabled == true)
                return;

            try
            {
                if (TreeHelper.FindChild<Button>(SpatialReferenceNameTextBox, "PART_ClearTextButton") is UIElement clearTextButton)
                    //Needs to "EnforceVisibility", otherwise (since this control is in a tab) it ends up Visibility.Hidden
                    // which means no hover effects, but also the button doesn't occupy space within the textbox to allow clicking
                {
                    clearTextButton.Visibility = Visibility.Visible;
                    _textBoxClearTextButtonEnabled = true;
                }
                else
                {
                    // Removing before adding keeps exactly one subscription, so a button not yet
                    // in the template is searched for again on the next visibility change;
                    // exceptions from the search are ignored.
                    SpatialReferenceNameTextBox.IsVisibleChanged -= SpatialReferenceNameTextBox_IsVisibleChanged;
                    SpatialReferenceNameTextBox.IsVisibleChanged += SpatialReferenceNameTextBox_IsVisibleChanged;
                }
            }
            catch { }
        }
    }
}
