using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;

namespace SoldeVik.TelroDor.UI.View.MapScaleManager
{
    [TemplatePart(Name = "PART_Ticks", Type = typeof(ItemsControl))]
    public sealed class ScaleBar : Control
    {
        // Using a DependencyProperty as the backing store for Ticks. This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TicksProperty = DependencyProperty.Register(nameof(Ticks), typeof(DoubleCollection), typeof(ScaleBar), new PropertyMetadata(new DoubleCollection()));
        public DoubleCollection Ticks { get => (DoubleCollection)GetValue(TicksProperty); set => SetValue(TicksProperty, value); }

        // Using a DependencyProperty as the backing store for TickWidth.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TickWidthProperty = DependencyProperty.Register(nameof(TickWidth), typeof(double), typeof(ScaleBar), new PropertyMetadata(1.0));
        [System.ComponentModel.DefaultValue(1.0)]
        public double TickWidth { get => (double)GetValue(TickWidthProperty); set => SetValue(TickWidthProperty, value); }

        // Using a DependencyProperty as the backing store for Dashes.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TickDashArrayProperty = DependencyProperty.Register(nameof(TickDashArray), typeof(DoubleCollection), typeof(ScaleBar));
        public DoubleCollection TickDashArray { get => (DoubleCollection)GetValue(TickDashArrayProperty); set => SetValue(TickDashArrayProperty, value); }

        // Using a DependencyProperty as the backing store for DashCap.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TickDashCapProperty = DependencyProperty.Register(nameof(TickDashCap), typeof(PenLineCap), typeof(ScaleBar), new PropertyMetadata(PenLineCap.Flat));
        [System.ComponentModel.DefaultValue(PenLineCap.Flat)]
        public PenLineCap TickDashCap { get => (PenLineCap)GetValue(TickDashCapProperty); set => SetValue(TickDashCapProperty, value); }

        // Using a DependencyProperty as the backing store for DashOffset.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TickDashOffsetProperty = DependencyProperty.Register(nameof(TickDashOffset), typeof(double), typeof(ScaleBar));
        public double TickDashOffset { get => (double)GetValue(TickDashOffsetProperty); set => SetValue(TickDashOffsetProperty, value); }

        // Using a DependencyProperty as the backing store for Brush.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TicksBrushProperty = DependencyProperty.Register(nameof(TicksBrush), typeof(Brush), typeof(ScaleBar), new PropertyMetadata(null));
        public Brush TicksBrush { get => (Brush)GetValue(TicksBrushProperty); set => SetValue(TicksBrushProperty, value); }

        // Using a DependencyProperty as the backing store for Scale. This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(nameof(Scale), typeof(IScale), typeof(ScaleBar), new PropertyMetadata(null));
        public IScale Scale { get => (IScale)GetValue(ScaleProperty); set => SetValue(ScaleProperty, value); }

        // This allows the min and max scale here to be different that the ones set in the map scales  
        // Using a DependencyProperty as the backing store for MinimumScale. This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MinimumScaleProperty = DependencyProperty.Register(nameof(MinimumScale), typeof(double), typeof(ScaleBar), new PropertyMetadata(double.MaxValue));
        [System.ComponentModel.DefaultValue(double.MaxValue)]
        public double MinimumScale { get => (double)GetValue(MinimumScaleProperty); set => SetValue(MinimumScaleProperty, value); }

        // Using a DependencyProperty as the backing store for MaximumScale. This enables animation, styling, binding, etc...
        [System.ComponentModel.DefaultValue(1.0)]
        public static readonly DependencyProperty MaximumScaleProperty = DependencyProperty.Register(nameof(MaximumScale), typeof(double), typeof(ScaleBar), new PropertyMetadata(1.0));
        public double MaximumScale { get => (double)GetValue(MaximumScaleProperty); set => SetValue(MaximumScaleProperty, value); }

        // Biggest scale to smallest or visa-versa? 
        [System.ComponentModel.DefaultValue(1.0)]
        public static readonly DependencyProperty MaximumToMinimumProperty = DependencyProperty.Register(nameof(MaximumToMinimum), typeof(bool), typeof(ScaleBar), new PropertyMetadata(true));
        public bool MaximumToMinimum { get => (bool)GetValue(MaximumToMinimumProperty); set => SetValue(MaximumToMinimumProperty, value); }
    }
}
