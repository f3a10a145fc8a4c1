/*
 * Reads an XML document from the given location and turns each fbtopd element into a row of a
 * DataTable with fourteen string columns. A row is created at each fbtopd start tag, filled from
 * child elements whose names match a column, and added to the table at the matching end tag; the
 * reader is closed whether parsing finishes or throws.
 */
using System;
using System.Data;
using System.Xml;

namespace Jalnotec.Messages
{
	public class OpenInterest
	{
		public OpenInterest()
		{
		}
		/// <summary>
		/// The url goes straight to XmlTextReader, so it may be a file path or a URL. For example,
		/// &lt;fbtopd&gt;&lt;ordno&gt;A1&lt;/ordno&gt;&lt;qty&gt;2&lt;/qty&gt;&lt;/fbtopd&gt; gives
		/// one row with ordno "A1" and qty "2", and the other twelve columns stay DBNull.
		/// </summary>
		public DataTable getDataTable(string url)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("order",System.Type.GetType("System.String"));
			dt.Columns.Add("ordno",System.Type.GetType("System.String"));
			dt.Columns.Add("actno",System.Type.GetType("System.String"));
			dt.Columns.Add("trddt",System.Type.GetType("System.String"));
			dt.Columns.Add("ps",System.Type.GetType("System.String"));
			dt.Columns.Add("comno",System.Type.GetType("System.String"));
			dt.Columns.Add("comym",System.Type.GetType("System.String"));
			dt.Columns.Add("trdprc1",System.Type.GetType("System.String"));
			dt.Columns.Add("qty",System.Type.GetType("System.String"));
			dt.Columns.Add("mktpre1",System.Type.GetType("System.String"));
			dt.Columns.Add("prtlos",System.Type.GetType("System.String"));
			dt.Columns.Add("comtype",System.Type.GetType("System.String"));
			dt.Columns.Add("stkprc",System.Type.GetType("System.String"));
			dt.Columns.Add("callput",System.Type.GetType("System.String"));

			DataRow dr = null;
			XmlTextReader reader = new XmlTextReader(url);
			// With Ignore, a DOCTYPE in the input is skipped rather than processed or rejected.
			reader.DtdProcessing = DtdProcessing.Ignore;
			try
			{
				while(reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							// Each fbtopd start replaces dr, so children that come after it fill
							// the new row.
							case "fbtopd":
								dr = dt.NewRow();
								break;
							case "order":
								// ReadString leaves the reader on the child's end tag. If a child
								// name repeats within one fbtopd, the later value overwrites the
								// earlier one.
								dr["order"] = reader.ReadString();
								break;
							case "ordno":
								dr["ordno"] = reader.ReadString();
								break;
							case "actno":
								dr["actno"] = reader.ReadString();
								break;
							case "trddt":
								dr["trddt"] = reader.ReadString();
								break;
							case "ps":
								dr["ps"] = reader.ReadString();
								break;
							case "comno":
								dr["comno"] = reader.ReadString();
								break;
							case "comym":
								dr["comym"] = reader.ReadString();
								break;
							case "trdprc1":
								dr["trdprc1"] = reader.ReadString();
								break;
							case "qty":
								dr["qty"] = reader.ReadString();
								break;
							case "mktpre1":
								dr["mktpre1"] = reader.ReadString();
								break;
							case "prtlos":
								dr["prtlos"] = reader.ReadString();
								break;
							case "comtype":
								dr["comtype"] = reader.ReadString();
								break;
							case "stkprc":
								dr["stkprc"] = reader.ReadString();
								break;
							case "callput":
								dr["callput"] = reader.ReadString();
								break;
						}
					}
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						if(reader.Name == "fbtopd")
						{
							// The row is added here at the end tag, not when it is created, so a
							// row is only added once its fbtopd closes.
							if(dr != null)
								dt.Rows.Add(dr);
							continue;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Rethrowing resets the stack trace.
				throw e;
			}
			finally
			{
				reader.Close();
			}
			// If the input has no fbtopd, the table is returned with its columns and no rows.
			return dt;
		}
	}
}
