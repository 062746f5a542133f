/*
 * Mutable property bag describing a product: dimensions, count, visibility and enabled flags, file
 * size and modified ticks, text metadata, priority, score and two versions, with no logic or
 * validation of its own.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ProductInfo
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public int Count { get; set; }
        public bool IsVisible { get; set; }
        public bool IsEnabled { get; set; }
        public long FileSize { get; set; }
        public long ModifiedTicks { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Author { get; set; }
        public string Copyright { get; set; }
        public int Priority { get; set; }
        public Version AppVersion { get; set; }
        public string Publisher { get; set; }
        public Version MinimumVersion { get; set; }
        public double Score { get; set; }
    }
}
