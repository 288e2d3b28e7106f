using System.Drawing;

namespace SocialMap.Core.Controls.Drawing
{
    /// <summary>
    /// Ein Punkt der konvexen Hülle; Punkte sind nach x, bei gleichem x nach y geordnet.
    /// </summary>
    public class SM_Point : Ordered
    {
        public readonly int x;
        public readonly int y;

        public SM_Point(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Die doppelte vorzeichenbehaftete Fläche des Dreiecks s, t, p: positiv, wenn p links der
        /// Geraden von s nach t liegt, negativ rechts davon und 0 auf ihr.
        /// </summary>
        public static double Area2(SM_Point s, SM_Point t, SM_Point p)
        {
            return (double)(t.x - s.x) * (p.y - s.y) - (double)(p.x - s.x) * (t.y - s.y);
        }

        public override bool Less(Ordered that)
        {
            SM_Point point = (SM_Point)that;
            return x < point.x || (x == point.x && y < point.y);
        }

        public static implicit operator Point(SM_Point point)
        {
            return new Point(point.x, point.y);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    /// <summary>
    /// Ein Knoten einer zirkulären doppelt verketteten Liste von Punkten; ein neuer Knoten ist eine
    /// Liste aus sich selbst.
    /// </summary>
    public class CDLL
    {
        private CDLL _prev;
        private CDLL _next;

        /// <summary>
        /// Der Punkt dieses Knotens.
        /// </summary>
        public readonly SM_Point val;

        public CDLL(SM_Point val)
        {
            this.val = val;
            _prev = _next = this;
        }

        /// <summary>
        /// Der vorhergehende Knoten.
        /// </summary>
        public CDLL Prev
        {
            get { return _prev; }
        }

        /// <summary>
        /// Der nachfolgende Knoten.
        /// </summary>
        public CDLL Next
        {
            get { return _next; }
        }

        /// <summary>
        /// Fügt den (einzelnen) Knoten vor diesem ein.
        /// </summary>
        /// <returns>den eingefügten Knoten</returns>
        public CDLL Prepend(CDLL element)
        {
            element._next = this;
            element._prev = _prev;
            _prev._next = element;
            _prev = element;
            return element;
        }

        /// <summary>
        /// Fügt den (einzelnen) Knoten nach diesem ein.
        /// </summary>
        /// <returns>den eingefügten Knoten</returns>
        public CDLL Append(CDLL element)
        {
            element._prev = this;
            element._next = _next;
            _next._prev = element;
            _next = element;
            return element;
        }

        /// <summary>
        /// Nimmt diesen Knoten aus der Liste.
        /// </summary>
        public void Delete()
        {
            _next._prev = _prev;
            _prev._next = _next;
            _next = _prev = this;
        }

        /// <summary>
        /// Die Zahl der Knoten der Liste.
        /// </summary>
        public int Size()
        {
            int count = 0;
            CDLL node = this;
            do
            {
                count++;
                node = node._next;
            }
            while (node != this);
            return count;
        }

        /// <summary>
        /// Kopiert die Punkte der Liste ab diesem Knoten in das Feld, beginnend bei index.
        /// </summary>
        public void CopyInto(Point[] points, int index)
        {
            CDLL node = this;
            do
            {
                points[index++] = node.val;
                node = node._next;
            }
            while (node != this);
        }
    }
}
