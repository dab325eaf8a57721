using System.Drawing;

namespace HierarchicalChartLib
{
    /// <summary>
    /// Represents a diagram connection which connects two diagram shapes
    /// </summary>
    public class Connection : Entity
    {
        protected ShapeBase from;
        protected ShapeBase to;
        protected string id;
        protected Point start;
        protected Point end;
        public ShapeBase From { get{return from;} set{from = value;} }
        public ShapeBase To { get{return to;} set{to = value;} }
        /// <summary>
        /// Start is the centre of the From shape, computed on each read, so it tracks later moves.
        /// </summary>
        public Point Start { get{ return new Point(from.X+from.Width/2,from.Y+from.Height/2);}}
        /// <summary>
        /// End is the centre of the To shape (the parent), computed on each read like Start.
        /// </summary>
        public Point End { get{ return new Point(to.X+to.Width/2,to.Y+to.Height/2);}}
        public bool isVertical=false;
        public Connection(){}
        /// <summary>
        /// AddChild passes the child as from and the parent as to.
        /// </summary>
        public Connection(ShapeBase from,ShapeBase to)
        {
            this.from = from;
            this.to = to;
        }
    }
}
