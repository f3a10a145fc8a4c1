/*
 * Groups rows of a DataTable into a new summary table. CreateGroupByTable builds the output
 * columns from the parsed field list and puts the table into ds under the given name.
 * InsertGroupByInto then fills it: it selects the filtered rows sorted on the group-by fields and
 * folds each run of equal keys into one row. SelectGroupByInto calls the two in that order, and
 * since both parse the same field list, the aliases they use agree.
 */
using System;
using System.Collections;
using System.Data;

namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// DataSet helper: SelectGroupByInto builds a new table in the helper's DataSet from the rows of
    /// a source table that pass a filter, one row per group. The field list is
    /// "aggregate(field) alias, ..." where aggregate is max, min, sum, count, first, last or empty
    /// (empty and last both keep the group's last value); the alias defaults to the field name.
    /// </summary>
    public class DataSetHelper
    {
        /// <summary>
        /// Receives the output tables; when it is null, CreateGroupByTable returns a table that
        /// belongs to no DataSet.
        /// </summary>
        public DataSet ds;

        private class FieldInfo
        {
            public string RelationName;
            public string FieldName;
            public string FieldAlias;
            public string Aggregate;
        }

        public DataSetHelper(ref DataSet DataSet)
        {
            ds = DataSet;
        }

        public DataSetHelper()
        {
            ds = null;
        }

        /// <summary>
        /// Splits on commas, then reads each entry as either aggregate(field) alias or field alias.
        /// For example "SUM(qty) total" gives aggregate sum, field qty, alias total, while "price"
        /// gives no aggregate and alias price. Empty entries are skipped, and a null or blank list
        /// yields an empty list.
        /// </summary>
        private ArrayList ParseFieldList(string FieldList)
        {
            ArrayList list = new ArrayList();
            if (FieldList == null || FieldList.Trim() == "")
                return list;
            foreach (string part in FieldList.Split(','))
            {
                string field = part.Trim();
                if (field == "")
                    continue;
                FieldInfo fi = new FieldInfo();
                int open = field.IndexOf('(');
                int close = field.IndexOf(')');
                string rest;
                if (open >= 0 && close > open)
                {
                    // Lower-cased so the switch in InsertGroupByInto treats SUM or Sum as sum.
                    fi.Aggregate = field.Substring(0, open).Trim().ToLower();
                    fi.FieldName = field.Substring(open + 1, close - open - 1).Trim();
                    rest = field.Substring(close + 1).Trim();
                }
                else
                {
                    fi.Aggregate = "";
                    // Only the first word is the field, so a group-by entry such as "price desc"
                    // yields field price and sort directions in GroupBy do not disturb grouping.
                    string[] words = field.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    fi.FieldName = words[0];
                    rest = words.Length > 1 ? words[1].Trim() : "";
                }
                fi.FieldAlias = rest == "" ? fi.FieldName : rest;
                fi.RelationName = "";
                list.Add(fi);
            }
            return list;
        }

        public DataTable CreateGroupByTable(string TableName, DataTable SourceTable, string FieldList)
        {
            DataTable dt = new DataTable(TableName);
            foreach (FieldInfo fi in ParseFieldList(FieldList))
            {
                DataColumn dc = SourceTable.Columns[fi.FieldName];
                if (dc == null)
                    throw new ArgumentException("Column not found: " + fi.FieldName);
                // Count columns are int whatever the source type; every other column keeps the
                // source column's type.
                if (fi.Aggregate == "count")
                    dt.Columns.Add(fi.FieldAlias, typeof(int));
                else
                    dt.Columns.Add(fi.FieldAlias, dc.DataType);
            }
            if (ds != null)
            {
                // An existing table of the same name is replaced, so repeated calls do not fail on
                // a duplicate name.
                if (ds.Tables.Contains(TableName))
                    ds.Tables.Remove(TableName);
                ds.Tables.Add(dt);
            }
            return dt;
        }

        public void InsertGroupByInto(DataTable DestTable, DataTable SourceTable, string FieldList, string RowFilter, string GroupBy)
        {
            ArrayList fields = ParseFieldList(FieldList);
            ArrayList groupFields = ParseFieldList(GroupBy);
            // Sorting on the group-by list puts the rows of one group next to each other, which
            // the run-by-run loop below relies on; unsorted, a group would split into several
            // output rows.
            DataRow[] rows = SourceTable.Select(RowFilter, GroupBy);
            DataRow lastSource = null;
            DataRow destRow = null;
            int rowCount = 0;
            foreach (DataRow source in rows)
            {
                // A new output row starts at the first row and whenever any group field differs
                // from the previous row; the finished row is added only at that point or after the
                // loop.
                if (lastSource == null || !SameGroup(lastSource, source, groupFields))
                {
                    if (destRow != null)
                        DestTable.Rows.Add(destRow);
                    destRow = DestTable.NewRow();
                    rowCount = 0;
                }
                rowCount++;
                foreach (FieldInfo fi in fields)
                {
                    object value = source[fi.FieldName];
                    switch (fi.Aggregate)
                    {
                        case "first":
                            if (rowCount == 1)
                                destRow[fi.FieldAlias] = value;
                            break;
                        case "count":
                            // Overwritten on every row, so it ends as the group's row count.
                            destRow[fi.FieldAlias] = rowCount;
                            break;
                        // A new row's columns start as DBNull, which Add and Max treat as absent,
                        // so the first value simply becomes the total or the maximum.
                        case "sum":
                            destRow[fi.FieldAlias] = Add(destRow[fi.FieldAlias], value);
                            break;
                        case "max":
                            destRow[fi.FieldAlias] = Max(destRow[fi.FieldAlias], value);
                            break;
                        case "min":
                            // Min returns DBNull when either side is DBNull, so the first value is
                            // stored directly rather than compared against the empty column.
                            if (rowCount == 1)
                                destRow[fi.FieldAlias] = value;
                            else
                                destRow[fi.FieldAlias] = Min(destRow[fi.FieldAlias], value);
                            break;
                        default:
                            destRow[fi.FieldAlias] = value;
                            break;
                    }
                }
                lastSource = source;
            }
            // Adds the last group; when no rows match, nothing is added.
            if (destRow != null)
                DestTable.Rows.Add(destRow);
        }

        public DataTable SelectGroupByInto(string TableName, DataTable SourceTable, string FieldList, string RowFilter, string GroupBy)
        {
            DataTable dt = CreateGroupByTable(TableName, SourceTable, FieldList);
            InsertGroupByInto(dt, SourceTable, FieldList, RowFilter, GroupBy);
            return dt;
        }

        private bool SameGroup(DataRow a, DataRow b, ArrayList groupFields)
        {
            foreach (FieldInfo fi in groupFields)
            {
                if (!ColumnEqual(a[fi.FieldName], b[fi.FieldName]))
                    return false;
            }
            return true;
        }

        private bool ColumnEqual(object a, object b)
        {
            // Two DBNulls count as equal, so rows with null keys form one group.
            if (a == DBNull.Value && b == DBNull.Value)
                return true;
            if (a == DBNull.Value || b == DBNull.Value)
                return false;
            return a.Equals(b);
        }

        private object Min(object a, object b)
        {
            if (a is DBNull || b is DBNull)
                return DBNull.Value;
            if (((IComparable)a).CompareTo(b) == -1)
                return a;
            return b;
        }

        private object Max(object a, object b)
        {
            if (a is DBNull)
                return b;
            if (b is DBNull)
                return a;
            if (((IComparable)a).CompareTo(b) == 1)
                return a;
            return b;
        }

        private object Add(object a, object b)
        {
            if (a is DBNull)
                return b;
            if (b is DBNull)
                return a;
            // Sums as decimal whatever the source types; for example 3 and 2.5 give 5.5.
            return (Convert.ToDecimal(a) + Convert.ToDecimal(b));
        }
    }
}
