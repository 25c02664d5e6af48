// Stands in for the maker's library Ixronex.Common, which cannot be had: the layer outers that place children.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ixronex.Common {
    /// <summary>Lays out the parent's children (as held when made, in order), again on each resize.</summary>
    public abstract class ControlLayerOuter {
        protected ControlLayerOuter(Control parent) {
            Parent = parent;
            Children = parent.Controls.Cast<Control>().ToList();
            parent.Resize += delegate { LayOut(); };
        }

        /// <summary>The gap in pixels around each child. Setting it lays out again.</summary>
        public int BorderSize {
            get => _borderSize;
            set { _borderSize = value; LayOut(); }
        }

        protected Control Parent { get; }

        protected List<Control> Children { get; }

        protected void LayOut() {
            if (Children.Count > 0) {
                LayOut(Parent.DisplayRectangle);
            }
        }

        protected abstract void LayOut(Rectangle area);

        protected void Place(Control child, Rectangle cell) {
            cell.Inflate(-_borderSize, -_borderSize);
            child.Bounds = new Rectangle(cell.X, cell.Y, Math.Max(0, cell.Width), Math.Max(0, cell.Height));
        }

        private int _borderSize = 4;
    }

    /// <summary>Cells sized by fractions of the parent; child i goes to column i % columns, row i / columns.</summary>
    public class VariableGridControlLayerOuter : ControlLayerOuter {
        public VariableGridControlLayerOuter(Control parent, double[] columnFractions, double[] rowFractions) : base(parent) {
            _columns = columnFractions;
            _rows = rowFractions;
            LayOut();
        }

        protected override void LayOut(Rectangle area) {
            for (int i = 0; i < Children.Count && i < _columns.Length * _rows.Length; i++) {
                int x = i % _columns.Length, y = i / _columns.Length;
                Place(Children[i], Rectangle.FromLTRB(Edge(_columns, x, area.X, area.Width), Edge(_rows, y, area.Y, area.Height),
                    Edge(_columns, x + 1, area.X, area.Width), Edge(_rows, y + 1, area.Y, area.Height)));
            }
        }

        private static int Edge(double[] fractions, int index, int start, int length) =>
            start + (int)Math.Round(fractions.Take(index).Sum() * length);

        private readonly double[] _columns;
        private readonly double[] _rows;
    }

    /// <summary>Equal cells, filled as by VariableGridControlLayerOuter.</summary>
    public class GridControlLayerOuter : VariableGridControlLayerOuter {
        public GridControlLayerOuter(Control parent, int columns, int rows) : base(parent, Equal(columns), Equal(rows)) {
        }

        private static double[] Equal(int count) => Enumerable.Repeat(1.0 / count, count).ToArray();
    }

    /// <summary>Every child fills the parent (the caller shows one at a time).</summary>
    public class SharedControlLayerOuter : ControlLayerOuter {
        public SharedControlLayerOuter(Control parent) : base(parent) {
            LayOut();
        }

        protected override void LayOut(Rectangle area) => Children.ForEach(child => Place(child, area));
    }

    /// <summary>Moves the children into a new GroupBox: the first fills it, a second stays at the bottom.</summary>
    public class GroupBoxControlLayerOuter : ControlLayerOuter {
        public GroupBoxControlLayerOuter(Control parent, string title) : base(parent) {
            GroupBox groupBox = new GroupBox { Text = title };
            for (int i = 0; i < Children.Count; i++) {
                groupBox.Controls.Add(Children[i]);
                Children[i].Dock = i == 0 ? DockStyle.Fill : DockStyle.Bottom;
            }
            parent.Controls.Add(groupBox);
            Children.Clear();
            Children.Add(groupBox);
            LayOut();
        }

        protected override void LayOut(Rectangle area) => Place(Children[0], area);
    }

    /// <summary>Two children split by a bar the user drags, at a fraction of the parent's width or height.</summary>
    public abstract class SplitterControlLayerOuter : ControlLayerOuter {
        protected SplitterControlLayerOuter(Control parent, bool vertical, double initial, double min, double max) : base(parent) {
            _vertical = vertical;
            _min = min;
            _max = max;
            _split = Math.Max(min, Math.Min(max, initial));
            parent.MouseDown += (sender, e) => Parent.Capture = _dragging = e.Button == MouseButtons.Left && OverBar(e.Location);
            parent.MouseMove += Parent_MouseMove;
            parent.MouseUp += delegate { Parent.Capture = _dragging = false; };
            parent.MouseLeave += delegate { if (!_dragging) Parent.Cursor = Cursors.Default; };
            LayOut();
        }

        protected override void LayOut(Rectangle area) {
            Rectangle a = Flip(area);
            _bar = a.X + (int)Math.Round(a.Width * _split);
            Place(Children[0], Flip(Rectangle.FromLTRB(a.X, a.Y, _bar - BarSize / 2, a.Bottom)));
            if (Children.Count > 1) {
                Place(Children[1], Flip(Rectangle.FromLTRB(_bar + BarSize / 2, a.Y, a.Right, a.Bottom)));
            }
        }

        private void Parent_MouseMove(object sender, MouseEventArgs e) {
            Rectangle a = Flip(Parent.DisplayRectangle);
            if (_dragging && a.Width > 0) {
                _split = Math.Max(_min, Math.Min(_max, ((_vertical ? e.X : e.Y) - a.X) / (double)a.Width));
                LayOut();
            }
            Parent.Cursor = _dragging || OverBar(e.Location) ? (_vertical ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
        }

        private bool OverBar(Point p) => Math.Abs((_vertical ? p.X : p.Y) - _bar) <= BarSize / 2 + BorderSize;

        // Swaps x and y for a horizontal bar, so the code only splits along x.
        private Rectangle Flip(Rectangle r) => _vertical ? r : new Rectangle(r.Y, r.X, r.Height, r.Width);

        private const int BarSize = 4;
        private readonly bool _vertical;
        private readonly double _min;
        private readonly double _max;
        private double _split;
        private int _bar; // the bar's middle, along the split
        private bool _dragging;
    }

    /// <summary>Two children side by side.</summary>
    public class VerticalSplitterControlLayerOuter : SplitterControlLayerOuter {
        public VerticalSplitterControlLayerOuter(Control parent, double initial, double min, double max) : base(parent, true, initial, min, max) {
        }
    }

    /// <summary>Two children one above the other.</summary>
    public class HorizontalSplitterControlLayerOuter : SplitterControlLayerOuter {
        public HorizontalSplitterControlLayerOuter(Control parent, double initial, double min, double max) : base(parent, false, initial, min, max) {
        }
    }
}
