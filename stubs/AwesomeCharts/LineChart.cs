// Stand-in for the chart asset (AwesomeCharts): the line chart keeps its grid and axis settings, its data
// sets and a dirty mark, so a reader can see what would be drawn. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace AwesomeCharts
{
    public class LineChart : MonoBehaviour
    {
        readonly LineData data = new LineData();

        public GridConfig GridConfig = new GridConfig();
        public AxisConfig AxisConfig = new AxisConfig();

        /// <summary>Set by SetDirty: the chart would be redrawn.</summary>
        public bool isDirty { get; private set; }

        public LineData GetChartData() => data;
        public void SetDirty() => isDirty = true;
    }

    public class LineData
    {
        public List<LineDataSet> DataSets = new List<LineDataSet>();
    }

    public class GridConfig
    {
        public int VerticalLinesCount;
        public int HorizontalLinesCount;
    }

    public class AxisConfig
    {
        public SingleAxisConfig VerticalAxisConfig = new SingleAxisConfig();
        public SingleAxisConfig HorizontalAxisConfig = new SingleAxisConfig();
    }

    public class SingleAxisConfig
    {
        public AxisBounds Bounds = new AxisBounds();
        public int LabelsCount;
    }

    public class AxisBounds
    {
        public float Min;
        public float Max;
    }

    public class LineDataSet
    {
        public List<LineEntry> Entries = new List<LineEntry>();
        public Color LineColor;
        public float LineThickness;
        public bool UseBezier;

        public void AddEntry(LineEntry entry) => Entries.Add(entry);
    }

    public class LineEntry
    {
        public float Position;
        public float Value;

        public LineEntry(float position, float value) { Position = position; Value = value; }
    }
}
