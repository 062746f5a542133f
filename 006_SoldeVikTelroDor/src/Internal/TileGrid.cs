/*
 * Splits a width by height pixel area into square tiles of tileSize, row by row, and clips the
 * last column and row to the area's edge.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TileGrid
    {
        private readonly int _width;
        private readonly int _height;
        private readonly int _tileSize;

        public TileGrid(int width, int height, int tileSize)
        {
            _width = width;
            _height = height;
            _tileSize = tileSize;
        }

        /// <summary>
        /// Enumerates the tiles row by row as pixel ranges.
        /// </summary>
        public IEnumerable<(int startX, int startY, int endX, int endY)> EnumerateTiles()
        {
            int column = 0;
            int row = 0;
            bool done = false;

            // Example: width 2500, height 1500 and size 1024 yield (0,0,1024,1024),
            // (1024,0,2048,1024) and (2048,0,2500,1024), then (0,1024,1024,1500),
            // (1024,1024,2048,1500) and (2048,1024,2500,1500); at least one tile is always
            // yielded, even for a zero-sized area.
            while (!done)
            {
                int startX = column * _tileSize;
                int startY = row * _tileSize;
                int endX = (column + 1) * _tileSize;
                int endY = (row + 1) * _tileSize;
                column++;

                // A row ends when a tile reaches the right edge, and the whole run ends when this
                // happens on a row whose unclipped end reaches the bottom edge.
                if (endX >= _width)
                {
                    endX = _width;
                    column = 0;
                    row++;

                    if (endY >= _height)
                    {
                        done = true;
                    }
                }

                if (endY > _height)
                {
                    endY = _height;
                }

                yield return (startX, startY, endX, endY);
            }
        }
    }
}
