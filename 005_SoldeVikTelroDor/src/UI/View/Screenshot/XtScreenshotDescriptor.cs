using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoldeVik.TelroDor.UI.View.Screenshot {

    /// <summary>
    /// Base abstract class for representing a screenshot.
    /// </summary>
    public abstract class XtScreenshotDescriptor : DependencyObject {
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register(
            nameof(Background),
            typeof(Brush),
            typeof(XtScreenshotDescriptor));

        /// <summary>
        /// The background of the capture.
        /// </summary>
        public Brush Background {
            get => (Brush)GetValue(BackgroundProperty);
            set => SetValue(BackgroundProperty, value);
        }

        public static readonly DependencyProperty HorizontalAlignmentProperty = DependencyProperty.Register(
            nameof(HorizontalAlignment),
            typeof(HorizontalAlignment),
            typeof(XtScreenshotDescriptor),
            new PropertyMetadata(defaultValue: System.Windows.HorizontalAlignment.Left));

        /// <summary>
        /// Gets or sets the horizontal alignment of the capture, to use when it's in an <see cref="XtElementScreenshotDescriptorsGroup"/>.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment {
            get => (HorizontalAlignment)GetValue(HorizontalAlignmentProperty);
            set => SetValue(HorizontalAlignmentProperty, value);
        }

        /// <summary>
        /// An optional function used to define <see cref="Background"/>.
        /// </summary>
        public Func<Brush> BackgroundGetter { get; set; }
    }

    /// <summary>
    /// A screenshot descriptor representing a <see cref="FrameworkElement"/>.
    /// </summary>
    public sealed class XtElementScreenshotDescriptor : XtScreenshotDescriptor {
        public static readonly DependencyProperty ElementProperty = DependencyProperty.Register(
            nameof(Element),
            typeof(FrameworkElement),
            typeof(XtElementScreenshotDescriptor));

        /// <summary>
        /// The element to capture.
        /// </summary>
        public FrameworkElement Element {
            get => (FrameworkElement)GetValue(ElementProperty);
            set => SetValue(ElementProperty, value);
        }

        public XtElementScreenshotDescriptor() {
        }

        public XtElementScreenshotDescriptor(FrameworkElement element) {
            Element = element;
        }
    }

    /// <summary>
    /// A screenshot descriptor representing multiple <see cref="XtScreenshotDescriptor"/>s
    /// laid out along a specified <see cref="Orientation"/>.
    /// </summary>
    public sealed class XtElementScreenshotDescriptorsGroup : XtScreenshotDescriptor {
        public static readonly DependencyPropertyKey ElementsPropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(Elements),
            typeof(List<XtScreenshotDescriptor>),
            typeof(XtElementScreenshotDescriptorsGroup),
            new PropertyMetadata(defaultValue: new List<XtScreenshotDescriptor>()));

        public static readonly DependencyProperty ElementsProperty = ElementsPropertyKey.DependencyProperty;

        /// <summary>
        /// The screenshot descriptors to be laid out.
        /// </summary>
        public List<XtScreenshotDescriptor> Elements {
            get => (List<XtScreenshotDescriptor>)GetValue(ElementsProperty);
            set => SetValue(ElementsPropertyKey, value);
        }

        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            nameof(Orientation),
            typeof(Orientation),
            typeof(XtElementScreenshotDescriptorsGroup),
            new PropertyMetadata(defaultValue: Orientation.Vertical));

        /// <summary>
        /// The orientation to use to layout the descriptors.
        /// </summary>
        public Orientation Orientation {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        /// <summary>
        /// Creates a new <see cref="XtElementScreenshotDescriptorsGroup"/>
        /// </summary>
        public XtElementScreenshotDescriptorsGroup() {
            SetValue(ElementsPropertyKey, new List<XtScreenshotDescriptor>());
        }

        /// <summary>
        /// Creates a new <see cref="XtElementScreenshotDescriptorsGroup"/> with a specific <paramref name="orientation"/>.
        /// </summary>
        /// <param name="orientation">The group's <see cref="Orientation"/>/</param>
        public XtElementScreenshotDescriptorsGroup(Orientation orientation) : this() {
            Orientation = orientation;
        }
    }
}
