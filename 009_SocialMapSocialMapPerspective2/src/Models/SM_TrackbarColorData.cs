/*
 * Describes one colored band of a track bar: its color, its start and end values, a group key, a
 * critical state and a sort order. The defaults are Blue, 0 to 100, an empty key and 99 for both
 * numbers. sm_loadData overwrites these from a DataRow, one column at a time.
 */
using System;
using System.Drawing;
using System.Data;
using CALDARIX.Helpers;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_TrackbarColorData
    {
        private Color _sm_color = Color.Blue;
        public Color sm_color 
        { 
            get
            {
                return this._sm_color;
            }
            set
            {
                this._sm_color = value;
            }
        }

        private string _sm_groupKey = string.Empty;
        public string sm_groupKey
        {
            get
            {
                return this._sm_groupKey;
            }
            set
            {
                this._sm_groupKey = value;
            }
        }

        private int _sm_criticalState = 99;
        public int sm_criticalState
        {
            get
            {
                return this._sm_criticalState;
            }
            set
            {
                this._sm_criticalState = value;
            }
        }

        private int _sm_order = 99;
        public int sm_order
        {
            get
            {
                return this._sm_order;
            }
            set
            {
                this._sm_order = value;
            }
        }

        
        /// <summary>
        /// Color.FromArgb(int) reads a packed 32-bit ARGB value with alpha in the top byte. For
        /// example, 0xFF0000FF gives opaque blue. If any exception occurs, it is logged and the
        /// color falls back to IndianRed.
        /// </summary>
        private void sm_setColor(int colorvalue)
        {
            try
            {
                _sm_color = Color.FromArgb(colorvalue);
            }catch(Exception e)
            {
                DebugLogbook.write(e);
                _sm_color = Color.IndianRed;
            }
        }
        private int _sm_startValue = 0;
        public int sm_startValue
        {
            get
            {
                return this._sm_startValue;
            }
            set
            {
                this._sm_startValue = value;
            }
        }
        private int _sm_endValue = 100;
        public int sm_endValue
        {
            get
            {
                return this._sm_endValue;
            }
            set
            {
                this._sm_endValue = value;
            }
        }

        /// <summary>
        /// Each of the six columns must exist in the row's table, because IsNull throws for unknown
        /// columns. Null columns keep their current values. The int casts need boxed Int32 values,
        /// so a column of another numeric type throws; the error is logged and false is returned.
        /// Fields assigned before the failing column keep their new values.
        /// </summary>
        public bool sm_loadData(DataRow dataRow)
        {
            try
            {
                // A null row is turned into a thrown exception so it goes through the same logging
                // and returns false.
                if (dataRow == null)
                    throw new NullReferenceException("DataRow is null");
                if(!dataRow.IsNull("color"))
                    this.sm_setColor((int)dataRow["color"]);
                if (!dataRow.IsNull("start"))
                    this.sm_startValue = (int)dataRow["start"];
                if (!dataRow.IsNull("end"))
                    this.sm_endValue = (int)dataRow["end"];
                if (!dataRow.IsNull("groupkey"))
                    this.sm_groupKey = dataRow["groupkey"].ToString();
                if (!dataRow.IsNull("criticalstate"))
                    this.sm_criticalState = (int)dataRow["criticalstate"];
                if (!dataRow.IsNull("sortorder"))
                    this.sm_order = (int)dataRow["sortorder"];
                
                return true;
            }catch(Exception e)
            {
                DebugLogbook.write(e);
            }
            return false;
        }
    }   
}
