using System;
using System.Collections.Generic;

namespace Brividor.VelriTra
{
    /// <summary>
    /// A analogous class to System.Windows.Forms.ColumnHeader, which is not
    /// supposed to be extended for serialization (it must be inside the
    /// same library and not sealed).    
    /// </summary>
    [Serializable]
    public class ColumnsState
    {
        /// <summary>
        /// Kept as lists so they serialize directly. The setters can replace them with null.
        /// </summary>
        List<int> widths = new List<int>();
        List<int> order = new List<int>();
        public List<int> Order
        {
            set { order = value; }
            get { return order; }
        }

        public List<int> Widths
        {
            set { widths = value; }
            get { return widths; }
        }
    }
}
