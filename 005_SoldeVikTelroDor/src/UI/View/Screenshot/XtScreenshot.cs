using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Dialogs;

namespace SoldeVik.TelroDor.UI.View.Screenshot {

    /// <summary>
    /// Creates screenshots of <see cref="FrameworkElement"/>s
    /// </summary>
    public static class XtScreenshot {
        // The desired image format is 96dpi
        private const int _imageFormat = 96;

        /// <summary>
        /// Created a screenshot of an element and its children.
        /// If the <paramref name="element"/> is a <see cref="ScrollViewer"/> and <see cref="Parameters.ExpandScrollViewer"/> is set, its content will be captured.
        /// </summary>
        /// <param name="element">The element that should be captured</param>
        /// <param name="parameters">A set of parameters to use for the screenshot
        /// If null, then a new <see cref="Parameters"/> is used.</param>
        public static RenderTargetBitmap Take(FrameworkElement element, Parameters parameters = null) {
            if (parameters is null) {
                parameters = new Parameters();
            }

            var scrollViewer = element as ScrollViewer;
            if (scrollViewer != null && parameters.ExpandScrollViewer) {
                element = scrollViewer.Content as FrameworkElement;
            }

            if (element is null) {
                throw new InvalidOperationException(Strings.XT_TMPL_NO_RENDERING_SURFACE_2A);
            }

            if (element.Visibility != Visibility.Visible) {
                return null;
            }

            var elementSize = new Size(element.ActualWidth, element.ActualHeight);
            Int32 width = (Int32)Math.Ceiling(elementSize.Width);
            Int32 height = (Int32)Math.Ceiling(elementSize.Height);
            if (width == 0 || height == 0) {
                return null;
            }

            // Initialize scrollviewer scroll offset
            double scrollerOffset = 0.0;
            if (scrollViewer != null) {
                scrollerOffset = scrollViewer.VerticalOffset;
                scrollViewer.ScrollToVerticalOffset(0.0);
                scrollViewer.UpdateLayout();
            }
            // Capture
            RenderTargetBitmap result = new(width, height, _imageFormat, _imageFormat, PixelFormats.Pbgra32);
            result.Render(element);

            // Restore scrollviewer scroll offset
            if (scrollViewer != null) {
                scrollViewer.ScrollToVerticalOffset(scrollerOffset);
                scrollViewer.UpdateLayout();
            }

            var visual = new DrawingVisual();
            using (DrawingContext drawingContext = visual.RenderOpen()) {
                var rect = new Rect(elementSize);
                if (parameters.DrawBackground) {
                    // Draw backgroun to make sure the image is not transparent
                    Brush background = parameters.BackgroundBrush;
                    if (background is null) {
                        background = GetBackgroundBrush();
                    }

                    drawingContext.DrawRectangle(background, null, rect);
                }

                drawingContext.DrawImage(result, rect);
            }

            RenderTargetBitmap firstPixelEverFixedBitmap = new(width, height, _imageFormat, _imageFormat, PixelFormats.Pbgra32);
            firstPixelEverFixedBitmap.Render(visual);
            return firstPixelEverFixedBitmap;
        }

        /// <summary>
        /// Creates a screenshot of the element described in <paramref name="screenshotDescriptor"/>.
        /// </summary>
        /// <param name="screenshotDescriptor">The element that should be captured</param>
        /// <param name="parameters">A set of parameters to use for the screenshot
        /// If null, then <see cref="Parameters.Default"/> is used.</param>
        public static RenderTargetBitmap Take(XtScreenshotDescriptor screenshotDescriptor, Parameters parameters = null) {
            if (parameters is null) {
                parameters = Parameters.Default;
            }

            if (screenshotDescriptor != null) {
                var background = screenshotDescriptor.Background;
                if (background is null) {
                    Func<Brush> backgroundGetter = screenshotDescriptor.BackgroundGetter;
                    if (backgroundGetter is null) {
                        background = null;
                    } else {
                        background = backgroundGetter();
                    }
                }

                parameters.BackgroundBrush = background;
            }

            if (screenshotDescriptor is XtElementScreenshotDescriptor elementDescriptor) {
                return Take(elementDescriptor.Element, parameters);
            }

            if (screenshotDescriptor is XtElementScreenshotDescriptorsGroup groupDescriptor) {

                var itemFactory = new ItemFactory {
                    Options = new Parameters
                    {
                        DrawBackground = screenshotDescriptor.Background == null && screenshotDescriptor.BackgroundGetter == null,
                    },
                };

                var images = groupDescriptor.Elements
                    .Select(itemFactory.CreateItem).Where(a => a.Bitmap != null).ToList();

                // Only support horizontal or vertical alignment
                Orientation imagesOrientation = groupDescriptor.Orientation;
                return TakeComposite(images, imagesOrientation, parameters: parameters);
            }

            throw new NotSupportedException(Strings.XT_UNSUPPORTED_SCREENSHOT_TYPE_2ARS);
        }

        /// <summary>
        /// Creates a composite image with the content of the specified <paramref name="elements"/>
        /// laid down <paramref name="orientation"/>.
        /// </summary>
        /// <param name="elements">The images to composite.</param>
        /// <param name="orientation">The composition orientation.</param>
        /// <param name="parameters">A set of parameters to use for the composite image.
        /// If null, then <see cref="Parameters.Default"/> is used.</param>
        /// <returns>The composite image.</returns>
        /// <exception cref="InvalidOperationException"></exception>
        private static RenderTargetBitmap TakeComposite(IEnumerable<ScreenshotItem> elements, Orientation orientation, Parameters parameters = null) {
            if(elements is null) {
                throw new InvalidOperationException(Strings.XT_TMPL_NO_ELEMENTS_TO_CAPTURE_2A);
            }

            if (parameters is null) {
                parameters = Parameters.Default;
            }

            int width = (int)(orientation == Orientation.Horizontal
                ? elements.Sum(t => t.Bitmap.PixelWidth)
                : elements.Max(t => t.Bitmap.PixelWidth));

            int height = (int)(orientation == Orientation.Horizontal
                ? elements.Max(t => t.Bitmap.PixelHeight)
                : elements.Sum(t => t.Bitmap.PixelHeight));

            DrawingVisual visual = new();
            using (DrawingContext context = visual.RenderOpen()) {

                if (parameters.DrawBackground) {
                    // Draw backgroun to make sure the image is not transparent
                    Brush background = parameters.BackgroundBrush;
                    if (background is null) {
                        background = GetBackgroundBrush();
                    }

                    context.DrawRectangle(background, null, new Rect(0, 0, width, height));
                }

                double x = 0;
                double y = 0;
                foreach (var element in elements) {
                    // In a vertical composition, each capture is placed according to its own horizontal alignment
                    if (orientation == Orientation.Vertical) {
                        switch (element.HorizontalAlignment) {
                            case HorizontalAlignment.Left:
                            case HorizontalAlignment.Stretch:
                                x = 0;
                                break;
                            case HorizontalAlignment.Center:
                                x = (width - element.Bitmap.PixelWidth) / 2d;
                                break;
                            case HorizontalAlignment.Right:
                                x = width - element.Bitmap.PixelWidth;
                                break;
                        }
                    }

                    context.DrawImage(element.Bitmap, new Rect(x, y, element.Bitmap.PixelWidth, element.Bitmap.PixelHeight));

                    x += orientation == Orientation.Vertical ? 0 : element.Bitmap.PixelWidth;
                    y += orientation == Orientation.Vertical ? element.Bitmap.PixelHeight : 0;
                }
            }

            RenderTargetBitmap compositeBitmap = new(width, height, _imageFormat, _imageFormat, PixelFormats.Pbgra32);
            compositeBitmap.Render(visual);
            return compositeBitmap;
        }

        /// <returns>The work area background brush of the current colour scheme.</returns>
        private static Brush GetBackgroundBrush() => Application.Current?.TryFindResource(ColorSchemeBrush.XtWindowWorkAreaBackgroundBrush) as Brush;

        /// <summary>
        /// A bag for custom screenshot parameters
        /// </summary>
        public sealed class Parameters {

            private Brush _backgroundBrush;

            /// <summary>
            /// Creates a new <see cref="Parameters"/>
            /// </summary>
            public Parameters() {
                DrawBackground = true;
                ExpandScrollViewer = true;
            }

            /// <summary>
            /// If <see cref="Brush"/> is not null, it will be used to create background of screenshot.
            /// If <see cref="DrawBackground"/> is set to false, it is ignored.
            /// </summary>
            public Brush BackgroundBrush {
                get => _backgroundBrush;
                set => _backgroundBrush = value;
            }

            /// <summary>
            /// Draw background to make sure image is not transparent
            /// </summary>
            public bool DrawBackground { get; set; }

            /// <summary>
            /// When capturing a <see cref="ScrollViewer"/>, capture its whole content.
            /// If false, only the visible part may be captured.
            /// </summary>
            public bool ExpandScrollViewer { get; set; }

            public static readonly Parameters Default = new Parameters();
        }

        /// <summary>
        /// Represents a capture of a <see cref="XtScreenshotDescriptor"/> and its alignment in its group.
        /// </summary>
        internal sealed class ScreenshotItem {
            /// <summary>
            /// The capture image
            /// </summary>
            public RenderTargetBitmap Bitmap { get; set; }

            /// <summary>
            /// The descriptor's alignment.
            /// </summary>
            public System.Windows.HorizontalAlignment HorizontalAlignment { get; set; }
        }

        /// <summary>
        /// Represents an object to keep track of the current screenshot <see cref="Parameters"/>.
        /// </summary>
        internal sealed class ItemFactory {
            /// <summary>
            /// The current screenshot <see cref="Parameters"/>.
            /// </summary>
            public Parameters Options { get; set; }

            /// <summary>
            /// Creates a <see cref="ScreenshotItem"/> object representing a capture of <paramref name="descriptor"/>.
            /// </summary>
            internal ScreenshotItem CreateItem(XtScreenshotDescriptor descriptor) {
                ScreenshotItem result = new();
                result.Bitmap = Take(descriptor, parameters: Options);
                result.HorizontalAlignment = descriptor.HorizontalAlignment;
                return result;
            }
        }
    }
}
