// Stand-in for the missing part of the 2D physics library: the reusable result buffer of a
// nearest-shape query.
using System;

namespace PhyicsEngine
{
    /// <summary>
    /// Shapes found by a point query, nearest first. The array always holds a null after the last
    /// shape, so callers walk it up to the first null; it is reused from query to query.
    /// </summary>
    public class cpPointQueryInfoList
    {
        internal cpShape[] shapes = new cpShape[8];
        internal float[] distances = new float[8];
        internal int count;

        public void Clear()
        {
            Array.Clear(shapes, 0, shapes.Length);
            count = 0;
        }

        /// <summary>
        /// Inserts in order of distance; equal distances keep the order of arrival.
        /// </summary>
        internal void Add(cpShape shape, float distance)
        {
            if (count + 1 >= shapes.Length)
            {
                Array.Resize(ref shapes, shapes.Length * 2);
                Array.Resize(ref distances, distances.Length * 2);
            }
            int i = count;
            while (i > 0 && distances[i - 1] > distance)
            {
                shapes[i] = shapes[i - 1];
                distances[i] = distances[i - 1];
                i--;
            }
            shapes[i] = shape;
            distances[i] = distance;
            count++;
        }
    }
}
