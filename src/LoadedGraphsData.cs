/*
 * Keeps marker settings that can be compared against a ZedGraph marker object, plus one shared,
 * lazily created store of graph data bundles looked up by string key. Callers add a bundle once
 * with Add, then read, replace or remove it by the same key through the indexer and Remove.
 * GraphData's copying constructor lets a caller take a separate bundle to change without touching
 * the stored lists.
 */
using System.Collections.Generic;
using FenreRelServoForUserTools;

namespace OscilloscopeLibrary
{
    public class MarkerData
    {

        public ZedGraph.GraphMarkersType MarkersType
        { get; set; }

        public double MajorX
        { get; set; }

        public double MajorY
        { get; set; }

        public double MinorX
        { get; set; }

        public double MinorY
        { get; set; }

        /// <summary>
        /// A null argument matches only when MarkersType is None. Otherwise only the axis that
        /// MarkersType selects is compared: Vertical checks MajorX and MinorX, any other type
        /// checks MajorY and MinorY. For example, two Horizontal markers with equal Y values but
        /// different X values still match.
        /// </summary>
        public bool IsSameData(ZedGraph.Markers markers)
        {
            if (markers == null && MarkersType == ZedGraph.GraphMarkersType.None)
            {
                return true;
            }
            if (markers == null && MarkersType != ZedGraph.GraphMarkersType.None)
            {
                return false;
            }

            bool isVertical = (MarkersType == ZedGraph.GraphMarkersType.Vertical);
            // A null argument with type None has already returned, so reaching here with null
            // means the argument is dereferenced.
            if (MarkersType != markers.MarkersType)
            {
                return false;
            }
            if(isVertical)
            {
                if (MajorX != markers.MajorX || MinorX != markers.MinorX)
                {
                    return false;
                }
            }
            if (!isVertical)
            {
                if (MajorY != markers.MajorY || MinorY != markers.MinorY)
                {
                    return false;
                }
            }
            return true;
        }
    }



    public class LoadedGraphsData
    {
        public class GraphData
        {
            public GraphData()
            { }

            /// <summary>
            /// Builds new lists and passes each item through its type's constructor, while the
            /// header and about-data are assigned directly. Both lists on the source must be
            /// non-null, which the empty constructor does not ensure.
            /// </summary>
            public GraphData(GraphData other)
            {
                DataSourceList = new List<ChartDataSource>();
                foreach (ChartDataSource dataSource in other.DataSourceList)
                {
                    DataSourceList.Add(new ChartDataSource(dataSource));
                }
                ChartDataList = new List<ChartData>();
                foreach (ChartData chartData in other.ChartDataList)
                {
                    ChartDataList.Add(new ChartData(chartData));
                }
                UploadedDataHeader = other.UploadedDataHeader;
                GraphAboutData = other.GraphAboutData;
            }

            public List<ChartData> ChartDataList
            {
                get;
                set;
            }

            public List<ChartDataSource> DataSourceList
            {
                get;
                set;
            }

            public FenreRelUploadedDataHeader UploadedDataHeader
            {
                get;
                set;
            }

            public GraphAboutData GraphAboutData
            {
                get;
                set;
            }
        }

        private static LoadedGraphsData m_Instance = null;

        /// <summary>
        /// The keys are the strings callers pass to Add and the indexer.
        /// </summary>
        private Dictionary<string, GraphData> m_GraphParentToGraphData;

        private LoadedGraphsData()
        {
            m_GraphParentToGraphData = new Dictionary<string, GraphData>();
        }


        /// <summary>
        /// The first read creates the store, and every later read returns that same object.
        /// </summary>
        public static LoadedGraphsData Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new LoadedGraphsData();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate or null key, so this is the only way to create an
        /// entry.
        /// </summary>
        public void Add(string key, GraphData value)
        {
            m_GraphParentToGraphData.Add(key, value);
        }

        public bool IsContains(string key)
        {
            return m_GraphParentToGraphData.ContainsKey(key);
        }

        /// <summary>
        /// Reading a null or missing key returns null instead of throwing. Writing to such a key is
        /// ignored, so a setter call never adds an entry.
        /// </summary>
        public GraphData this[string key]
        {
            get
            {
                if(key == null || !m_GraphParentToGraphData.ContainsKey(key))
                {
                    return null;
                }
                return m_GraphParentToGraphData[key];
            }
            set
            {
                if (key == null || !m_GraphParentToGraphData.ContainsKey(key))
                {
                    return;
                }
                m_GraphParentToGraphData[key] = value;
            }
        }

        public int Count
        {
            get
            {
                return m_GraphParentToGraphData.Count;
            }
        }

        /// <summary>
        /// A key that is not present is ignored.
        /// </summary>
        public void Remove(string key)
        {
            if (m_GraphParentToGraphData.ContainsKey(key))
            {
                m_GraphParentToGraphData.Remove(key);
            }
        }
    }
}
