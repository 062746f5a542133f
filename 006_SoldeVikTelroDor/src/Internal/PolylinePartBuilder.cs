/*
 * Splits a polyline's parts into groups, one PolylineBuilderEx per group, using the group index
 * that IndexCodec returns for each part. NextGeometry then hands the groups out in order as
 * geometries until it returns null. SplitIntoParts must run before NextGeometry, because _builders
 * stays unset until then. Each split recreates every builder and resets the cursor, so groups from
 * an earlier polyline are discarded. Dispose releases only the index codec.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Distribui as partes de uma polyline em várias geometrias.
    /// </summary>
    internal sealed class PolylinePartBuilder : IDisposable
    {
        /// <summary>
        /// Builders, um para cada grupo de partes.
        /// </summary>
        private PolylineBuilderEx[] _builders;

        /// <summary>
        /// Posição atual dentro do vetor <see cref="_builders"/>.
        /// </summary>
        private int _position;

        /// <summary>
        /// Informa se esta classe já foi disposta.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Distribui as partes de uma <see cref="ArcGIS.Core.Geometry.Polyline"/> entre os builders.
        /// </summary>
        public void SplitIntoParts(Polyline polyline)
        {
            // An empty polyline still gets one empty builder, so NextGeometry returns one empty
            // geometry and then null.
            if (polyline.PartCount == 0)
            {
                EnsureBuilders(polyline, 0);
                _position = 0;
                return;
            }

            List<int> indexes = _indexCodec.ReadIndices(polyline.ToPolylineData());

            // With no indexes, every part goes into the single builder at slot 0.
            if (indexes == null)
            {
                EnsureBuilders(polyline, 0);
                _builders[0].AddParts(polyline.Parts);
                _position = 0;
                return;
            }

            // The array is sized to the largest index plus one. For example, indexes [0, 2, 0]
            // give three builders. Parts 0 and 2 go to builder 0, part 1 goes to builder 2, and
            // builder 1 stays empty but is still returned.
            EnsureBuilders(polyline, indexes.Max());
            for (int i = 0; i < indexes.Count; i++)
            {
                int target = indexes[i];
                ReadOnlySegmentCollection part = polyline.Parts[i];
                _builders[target].AddPart(part);
            }

            _position = 0;
        }

        /// <summary>
        /// Redimensiona os <see cref="ArcGIS.Core.Geometry.PolylineBuilderEx"/> e os recria
        /// com os parametros da polyline.
        /// </summary>
        /// <param name="polyline">Polyline de onde são lidos os parametros de inicialização.</param>
        /// <param name="index">Maior indice de <see cref="ArcGIS.Core.Geometry.PolylineBuilderEx"/> necessário.</param>
        private void EnsureBuilders(Polyline polyline, int index)
        {
            // Array.Resize also works when _builders is null. Every slot is then replaced with a
            // fresh builder, so no parts survive from an earlier split.
            Array.Resize(ref _builders, index + 1);

            bool hasZ = polyline.HasZ;
            bool hasM = polyline.HasM;
            SpatialReference spatialReference = polyline.SpatialReference;

            for (int i = 0; i < _builders.Length; i++)
            {
                // Each builder copies the spatial reference and the Z and M flags from the input,
                // so the output geometries match the source polyline.
                _builders[i] = new PolylineBuilderEx(spatialReference)
                {
                    HasZ = hasZ,
                    HasM = hasM
                };
            }
        }

        /// <summary>
        /// Função que retorna um objeto sequencialmente.
        /// </summary>
        /// <returns>Retorna o objeto <see cref="ArcGIS.Core.Geometry.Geometry"/> atual, e incrementa em 1 o cursor.
        /// Se o cursor já passou do tamanho máximo, retorna nulo.</returns>
        public Geometry NextGeometry()
        {
            // Once the cursor passes the last builder, null marks the end of the sequence.
            if (_position >= _builders.Length)
            {
                return null;
            }

            return _builders[_position++].ToGeometry();
        }

        /// <summary>
        /// Libera os recursos.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                // The builders are not disposed here; only the index codec is released.
                _indexCodec.Dispose();
                _disposed = true;
            }
        }

        /// <summary>
        /// Codificador que define o grupo de cada parte.
        /// </summary>
        private readonly IndexCodec _indexCodec = new IndexCodec(null);
    }
}
