using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace SocialMap.Core.Controls.Drawing
{
    /// <summary>
    /// Berechnung der konvexen Hülle aus
    /// http://stackoverflow.com/questions/827213/convex-hull-calculated-with-convexx-or-convexy
    /// </summary>
    public class SM_Convexhull
    {
        public static Point[] convexhull(Point[] points)
        {
            int n = points.Length;

            // Zero or one point is its own hull. The caller's array itself is returned, not a
            // copy.
            if (n <= 1)
            {
                return points;
            }

            // Sorting works on SM_Point copies, so the caller's array keeps its order.
            List<SM_Point> lp = new List<SM_Point>();

            for (int i = 0; i < points.Length; ++i)
            {
                lp.Add(new SM_Point(points[i].X, points[i].Y));
            }


            SM_Point[] point = lp.ToArray();

            /* First, we sort all points by x coordinate */
            Polysort.Quicksort(point);

            /* The left-most and the right-most point are the start points for our convex hull */
            SM_Point h = point[0];
            SM_Point t = point[n - 1];

            CDLL upperStart = new CDLL(h);
            CDLL lowerStart = new CDLL(h);

            double area;

            for (int i = 0; i < n; i++)
            {
                // Points with zero area lie on the line from h to t, including h and t, and join
                // neither chain. Only h and t survive from that line.
                if ((area = SM_Point.Area2(h, t, point[i])) > 0)
                {
                    lowerStart = lowerStart.Append(new CDLL(point[i]));
                }
                else if (area < 0)
                {
                    upperStart = upperStart.Prepend(new CDLL(point[i]));
                }
            }

            upperStart = upperStart.Prepend(new CDLL(t));
            lowerStart = lowerStart.Append(new CDLL(t)).Next;

            eliminate(upperStart); /* Step 5: Eliminate points on the upper chain */
            eliminate(lowerStart); /* Step 6: Eliminate points on the lower chain */

            // After elimination the chains can meet at the same point. One copy is deleted so no
            // hull point appears twice in the result.
            if (upperStart.Prev.val.Equals(lowerStart.val))
                upperStart.Prev.Delete();

            if (lowerStart.Prev.val.Equals(upperStart.val))
                lowerStart.Prev.Delete();

            int size = upperStart.Size();

            Point[] result = new Point[upperStart.Size() + lowerStart.Size()];

            upperStart.CopyInto(result, 0);
            lowerStart.CopyInto(result, upperStart.Size());

            return result;
        }

        /// <summary>
        /// Eliminates intermediary points of the convex hull
        /// </summary>
        /// <param name="start">The start point of the hull</param>
        private static void eliminate(CDLL start)
        {
            CDLL ai = start;
            CDLL bi = start.Prev;
            bool done = false;
            while (ai.Next != start || !done)
            {
                // Once ai reaches the node before start, the loop ends the next time ai.Next is
                // start.
                if (ai.Next == bi)
                {
                    done = true;
                }
                // Only a strictly negative turn keeps the middle point, so collinear middle points
                // are removed too.
                if (SM_Point.Area2(ai.val, ai.Next.val, ai.Next.Next.val) < 0)
                {
                    ai = ai.Next;
                }
                else
                {
                    ai.Next.Delete();
                    // Step back after a deletion, because removing a point can make the previous
                    // turn invalid.
                    ai = ai.Prev;
                }
            }
        }
    }

    /// <summary>
    /// Base class for things that are "less-than" comparable (i.e., for which <Less/> is defined).
    /// </summary>
    public abstract class Ordered
    {
        /// <summary>
        /// Determines if <code>this</code> object is "less-than" <code>that</code> (according to some definition of "less-than".
        /// </summary>
        /// <param name="that"></param>
        /// <returns></returns>
        public abstract bool Less(Ordered that);
    }

    /**
     *  Sorting from http://www.programmersheaven.com/2/Quicksort
     */
    class Polysort
    {
        /**
         *  Just a little swap, for the sorting process
         */
        private static void swap(SM_Point[] arr, int s, int t)
        {
            SM_Point tmp = arr[s];
            arr[s] = arr[t];
            arr[t] = tmp;
        }

        /**
         *  Just a little swap, for the sorting process
         */
        private static void swap(Ordered[] arr, int s, int t)
        {
            Ordered tmp = arr[s];
            arr[s] = arr[t];
            arr[t] = tmp;
        }

        /**
         *  QuickSort for an Ordered array
         */
        private static void qsort(Ordered[] arr, int a, int b)
        {

            if (a < b)
            {
                int l = a;
                int r = b;
                // Elements must be SM_Point, since the pivot is cast.
                SM_Point pivot = (SM_Point)arr[(l + r) / 2];

                while (l <= r)
                {
                    // The scans stop at the pivot, because it is never Less than itself.
                    while (arr[l].Less(pivot))
                    {
                        l++;
                    }
                    while (pivot.Less(arr[r]))
                    {
                        r--;
                    }
                    if (l <= r)
                    {
                        swap(arr, l, r);
                        l++;
                        r--;
                    }
                }
                qsort(arr, a, r);
                qsort(arr, l, b);
            }
        }

        public static void Quicksort(Ordered[] arr)
        {
            // An empty array calls qsort(arr, 0, -1), which does nothing.
            qsort(arr, 0, arr.Length - 1);
        }
    }
}
