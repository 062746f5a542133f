/*
 * Configures an exporter from processing options and streams the exporter's points as MapPoints.
 * WriteFeature must run first. It stores the spatial reference, creates the exporter through
 * StrategyFactory from the mode and seed, and assigns CurveSettings built from the extent,
 * tolerance, maximum parts and the spatial reference's XY tolerance. EnumeratePoints is a lazy
 * iterator, so nothing is exported until it is enumerated.
 */
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Configura o exportador e devolve os pontos exportados como <see cref="ArcGIS.Core.Geometry.MapPoint"/>.
    /// </summary>
    internal sealed class PointStreamer
    {
        /// <summary>
        /// Exportador configurado.
        /// </summary>
        private IExporter _exporter;

        /// <summary>
        /// Spatial reference dos pontos.
        /// </summary>
        private SpatialReference _spatialReference;

        /// <summary>
        /// Inicializa os parametros da classe.
        /// </summary>
        /// <param name="options">Parametros utilizados para configurar a classe.</param>
        public void WriteFeature(ProcessingOptions options)
        {
            Envelope extent = options.Extent;
            _spatialReference = options.SpatialReference;
            // The factory is chosen by Mode. The Seed is passed only when the exporter is created.
            StrategyFactory factory = new StrategyFactory(options.Mode);
            _exporter = factory.Create((int)options.Seed);

            CurveSettings settings = new CurveSettings();
            settings.Source = new Envelope2(extent.XMin, extent.XMax, extent.YMin, extent.YMax);
            settings.MinValue = options.Tolerance;
            settings.StepCount = options.MaxParts.GetValueOrDefault();
            // The XY tolerance is read from the spatial reference, so options.SpatialReference
            // must be set before this call.
            settings.MaxValue = _spatialReference.XYTolerance;
            _exporter.SetContext(settings);
        }

        /// <summary>
        /// Retorna os pontos do exportador como <see cref="ArcGIS.Core.Geometry.MapPoint"/> na spatial reference configurada.
        /// </summary>
        /// <param name="progress">Notificador de progresso.</param>
        public IEnumerable<MapPoint> EnumeratePoints(ProgressNotifier progress)
        {
            // Because the method is an iterator, Export runs only on the first step of
            // enumeration, and it runs again for each new enumeration.
            IEnumerable<Point> points = _exporter.Export(progress);
            foreach (Point point in points)
            {
                // Only X and Y are copied, so every MapPoint is two-dimensional in the stored
                // spatial reference.
                yield return MapPointBuilderEx.CreateMapPoint(point.X, point.Y, _spatialReference);
            }
        }
    }

    /// <summary>
    /// Parametros para <see cref="PointStreamer"/>.
    /// </summary>
    internal sealed class ProcessingOptions : SpatialReferenceBase
    {
        /// <summary>
        /// Extensão <see cref="ArcGIS.Core.Geometry.Envelope"/>.
        /// </summary>
        public Envelope Extent { get; set; }

        /// <summary>
        /// Modo de processamento.
        /// </summary>
        public Switch Mode { get; set; }

        public double Tolerance { get; set; }

        public long Seed { get; set; }

        /// <summary>
        /// The nullable value is copied unchanged into CurveSettings.MaxParts.
        /// </summary>
        public int? MaxParts { get; set; }
    }
}
