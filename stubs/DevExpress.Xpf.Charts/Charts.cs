// Stand-in for the DevExpress.Xpf.Charts library, which no registry here serves. It holds only
// what the Canidian Stock Market window uses: a ChartControl whose XYDiagram2D draws its first
// bar series, one bar per argument at that argument's newest value.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]

namespace DevExpress.Xpf.Charts
{
    public class SeriesPoint
    {
        public SeriesPoint(string argument, double value)
        {
            Argument = argument;
            Value = value;
        }

        public string Argument { get; private set; }
        public double Value { get; private set; }
    }

    public class BarSideBySideSeries2D
    {
        private readonly ObservableCollection<SeriesPoint> points = new ObservableCollection<SeriesPoint>();

        public ObservableCollection<SeriesPoint> Points
        {
            get { return points; }
        }
    }

    public class XYDiagram2D
    {
        private readonly ObservableCollection<BarSideBySideSeries2D> series = new ObservableCollection<BarSideBySideSeries2D>();

        public XYDiagram2D()
        {
            series.CollectionChanged += Series_CollectionChanged;
        }

        public ObservableCollection<BarSideBySideSeries2D> Series
        {
            get { return series; }
        }

        // Raised whenever a series or one of its points is added or removed.
        public event EventHandler Changed;

        private void Series_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (BarSideBySideSeries2D added in e.NewItems)
                {
                    added.Points.CollectionChanged += (s, a) => OnChanged();
                }
            }
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    public class ChartControl : FrameworkElement
    {
        private XYDiagram2D diagram;

        public XYDiagram2D Diagram
        {
            get { return diagram; }
            set
            {
                if (diagram != null)
                    diagram.Changed -= Diagram_Changed;
                diagram = value;
                if (diagram != null)
                    diagram.Changed += Diagram_Changed;
                InvalidateVisual();
            }
        }

        private void Diagram_Changed(object sender, EventArgs e)
        {
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            dc.DrawRectangle(Brushes.White, new Pen(Brushes.Gray, 1), new Rect(RenderSize));
            if (diagram == null || diagram.Series.Count == 0)
                return;

            // One bar per argument, in the order first seen, at the newest value given for it.
            List<string> arguments = new List<string>();
            Dictionary<string, double> values = new Dictionary<string, double>();
            // Only the first series is drawn in this stub, unlike DevExpress, which draws every
            // series in the diagram. A repeated argument keeps the slot where it first appeared
            // but shows the value it was given last.
            foreach (SeriesPoint point in diagram.Series[0].Points)
            {
                if (!values.ContainsKey(point.Argument))
                    arguments.Add(point.Argument);
                values[point.Argument] = point.Value;
            }
            if (arguments.Count == 0)
                return;

            double max = 1;
            foreach (double value in values.Values)
                max = Math.Max(max, value);

            const double labelHeight = 36, valueHeight = 14;
            double slot = RenderSize.Width / arguments.Count;
            double plotHeight = Math.Max(0, RenderSize.Height - labelHeight - valueHeight);
            double bottom = valueHeight + plotHeight;
            double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            Typeface typeface = new Typeface("Segoe UI");

            for (int i = 0; i < arguments.Count; i++)
            {
                double value = values[arguments[i]];
                // A negative value is clamped to a zero-height bar here, whereas the library draws
                // negative bars below its axis. The scale top is never below 1, so values of 0.5
                // and 0.25 draw at half and a quarter of the plot height.
                double height = plotHeight * Math.Max(0, value) / max;
                double left = i * slot;
                dc.DrawRectangle(Brushes.SteelBlue, null, new Rect(left + slot * 0.15, bottom - height, slot * 0.7, height));

                FormattedText label = new FormattedText(arguments[i], CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 9, Brushes.Black, pixelsPerDip);
                label.MaxTextWidth = slot;
                label.MaxTextHeight = labelHeight;
                label.TextAlignment = TextAlignment.Center;
                dc.DrawText(label, new Point(left, bottom + 2));

                FormattedText number = new FormattedText(value.ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 9, Brushes.Black, pixelsPerDip);
                number.MaxTextWidth = slot;
                number.TextAlignment = TextAlignment.Center;
                dc.DrawText(number, new Point(left, bottom - height - valueHeight));
            }
        }
    }
}
