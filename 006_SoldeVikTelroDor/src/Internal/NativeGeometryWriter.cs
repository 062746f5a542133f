/*
 * Wraps a GeometryCodec2 so callers can load envelopes and geometries into it and then look up
 * points in it. Envelopes are wrapped as Envelope2 before they are added. Geometries are converted
 * to native shapes and then committed. Point queries wrap the X and Y in a Point and return the
 * codec's positioned results unchanged. The writer owns the codec and releases it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Envia geometrias ao codificador nativo e consulta pontos nele.
    /// </summary>
    internal sealed class NativeGeometryWriter : IDisposable
    {
        /// <summary>
        /// Codificador nativo das geometrias.
        /// </summary>
        private readonly GeometryCodec2 _codec;

        /// <summary>
        /// Informa se esta classe já foi disposta.
        /// </summary>
        private bool _disposed;

        public NativeGeometryWriter(ProgressNotifier progress)
        {
            _codec = new GeometryCodec2(progress);
        }

        /// <summary>
        /// Adiciona uma extensão ao codificador.
        /// </summary>
        public void AddEnvelope(Envelope envelope)
        {
            Envelope2 nativeEnvelope = new Envelope2(envelope.XMin, envelope.XMax, envelope.YMin, envelope.YMax);
            _codec.SetSettings(nativeEnvelope);
        }

        /// <summary>
        /// Converte e adiciona as geometrias ao codificador.
        /// </summary>
        public void AddGeometries(IEnumerable<Geometry> geometries)
        {
            // Select is deferred, so each geometry is converted only when the codec enumerates the
            // sequence, not on this line.
            IEnumerable<NativeGeometry> shapes = geometries.Select(GeometryExtensions2.ToShapeData);
            _codec.SetSource(shapes);
            // Commit follows every batch, so each call to AddGeometries leaves the codec
            // committed.
            _codec.SerializeSettings();
        }

        /// <summary>
        /// Localiza um ponto no codificador.
        /// </summary>
        public PositionedItem<Point>[] LocatePoint(double x, double y)
        {
            Point point = new Point(x, y);
            return _codec.DeserializeParts(point);
        }

        /// <summary>
        /// Libera os recursos.
        /// </summary>
        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing, so the codec is disposed at most
            // once.
            if (_disposed)
            {
                return;
            }

            _codec.Dispose();
            _disposed = true;
        }
    }
}
