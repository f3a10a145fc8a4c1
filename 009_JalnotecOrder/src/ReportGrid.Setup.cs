/*
 * Sets up and restyles the two order-report grids, their header models and the buttons, and
 * periodically prunes rows from the shared report table. InitializeControl creates the four header
 * visual models and a shared sort behaviour, builds the header row of grid1 and grid2, and checks
 * the user's certificate. SetupColors, reached through ChangeDisplayColors, later recolours those
 * same model objects and repaints, so it depends on InitializeControl having created them. On each
 * tick of timer4, processReport trims the sorted table to its newest rows and ShowFunction removes
 * rows by status according to checkBox1Checked and checkBox3Checked. Both pruning methods run on
 * the UI thread and lock mDtReports while they run.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using SourceLibrary.ComponentModel;
using System.Timers;
using System.Data;
using System.Resources;
using System.Threading;
using System.Drawing.Text;
using C1.Win.C1FlexGrid;

namespace Jalnotec.Order
{
    public partial class ReportGrid : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Reapplies the current theme colours to the header models that InitializeControl created,
        /// then repaints both grids and recolours the buttons. Calling it before those models exist
        /// would dereference null fields.
        /// </summary>
        private void SetupColors()
        {
            this.modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
            this.modelColHeader.BackColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;
            this.modelColHeader.ForeColor = Jalnotec.UI.Colors.ReplyNewCaptionForeColor;
            // The shadow colour matches the back colour, so the header's lower bevel edge blends
            // into its fill.
            this.modelColHeader.HeaderShadowColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;
            
            this.modelColHeader2.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
            this.modelColHeader2.BackColor = Jalnotec.UI.Colors.ReplyOldCaptionBackColor;
            this.modelColHeader2.ForeColor = Jalnotec.UI.Colors.ReplyOldCaptionForeColor;
            this.modelColHeader2.HeaderShadowColor = Jalnotec.UI.Colors.ReplyOldCaptionBackColor;

            this.Header.Border = SourceGrid2.RectangleBorder.NoBorder;
            this.Header.BackColor = Jalnotec.UI.Colors.ReplyNewButtonBackColor;
            this.Header.ForeColor = Jalnotec.UI.Colors.ReplyNewButtonForeColor;
            this.Header2.Border = SourceGrid2.RectangleBorder.NoBorder;
            this.Header2.BackColor = Jalnotec.UI.Colors.ReplyOldButtonBackColor;
            this.Header2.ForeColor = Jalnotec.UI.Colors.ReplyOldButtonForeColor;

            // The header cells were built with these model objects, so changing the models does
            // not show until the cells are invalidated and repainted.
            grid1.InvalidateCells();
            grid2.InvalidateCells();


            SetDataToGrid();

            // Here button2 takes the old-reply back colour, whereas InitializeControl gives it
            // DarkGray; after a colour change the two buttons no longer differ in that way.
            button1.BackColor = Jalnotec.UI.Colors.ReplyNewButtonBackColor;
            button1.ForeColor = Jalnotec.UI.Colors.ReplyNewButtonForeColor;
            button2.BackColor = Jalnotec.UI.Colors.ReplyOldButtonBackColor;
            button2.ForeColor = Jalnotec.UI.Colors.ReplyOldButtonForeColor;
        }

        /// <summary>
        /// Public entry point for a theme change; it simply reruns SetupColors.
        /// </summary>
        public void ChangeDisplayColors()
        {
            SetupColors();           
        }

        private void ReportGrid_Load(object sender, System.EventArgs e)
        {
        }

        private void SetDataToGrid()
        {
        }

        /// <summary>
        /// Sets up certificate controls, both grids' headers, widths and selection behaviour, and
        /// the button colours. Grid layout is applied only for the Obbera company. For any other
        /// company both grids keep whatever size they had before, yet row 0's height is still set
        /// on grid1.
        /// </summary>
        private void InitializeControl()
        {
            string certSubject;
            // The certificate check runs only for the Obbera company setting; other companies skip
            // straight to grid setup.
            if (Jalnotec.Common.AppSets.Company == Jalnotec.Common.AppSets.Companys.Obbera)
            {
                try
                {
                    // Both the "G" branch and the other branch apply the same rule: the three
                    // certificate controls are visible only when RealClientLogin has Full rights
                    // to the Certificate function.
                    if (Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType == "G")
                    {
                        if (Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.Certificate) != Jalnotec.Client.ClientLogin.SpecFuncRightLevel.Full)
                        {
                            this.fsButton4.Visible = false;
                            this.textBox1.Visible = false;
                            this.comboBox2.Visible = false;
                        }
                        else
                        {
                            this.fsButton4.Visible = true;
                            this.textBox1.Visible = true;
                            this.comboBox2.Visible = true;
                        }
                    }
                    else if (Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.Certificate) != Jalnotec.Client.ClientLogin.SpecFuncRightLevel.Full)
                    {
                        this.fsButton4.Visible = false;
                        this.textBox1.Visible = false;
                        this.comboBox2.Visible = false;
                    }
                    else
                    {
                        this.fsButton4.Visible = true;
                        this.textBox1.Visible = true;
                        this.comboBox2.Visible = true;
                    }

                    // Each subject candidate is built from newline-separated attribute lines, with
                    // a CN line holding the current login's IDNO appended at the end.
                    PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=OBBERA-CA\nOU=OBBERA\n";
                    PRF_CA_CN = "CN = TW" + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO + " Obbera";
                    certSubject = PRF_CA_SUBJECT + PRF_CA_CN;
                    // The three selection flags are OR-ed into one bit mask, and the same mask is
                    // passed to every attempt.
                    Psc.FSCAPISign("CHECK", certSubject, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
                    // A nonzero error code means this subject found no usable certificate, so the
                    // next candidate is tried. If an earlier attempt succeeded, no further call is
                    // made, the code stays zero and each later block is skipped.
                    if (Psc.GetErrorCode() != 0)
                    {
                        PRF_CA_SUBJECT = "C=TW\nO=TaiOne International Ltd.\nOU=eLeader Global Class3 CA\nOU=OBBERA\n";
                        PRF_CA_CN = "CN = TW" + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO + " Obbera";
                        certSubject = PRF_CA_SUBJECT + PRF_CA_CN;
                        Psc.FSCAPISign("CHECK", certSubject, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
                    }
                    if (Psc.GetErrorCode() != 0)
                    {
                        PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n";
                        // This third candidate's CN is the bare IDNO, with no "TW" prefix and no "
                        // Obbera" suffix, unlike the first two.
                        PRF_CA_CN = "CN = " + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO;
                        certSubject = PRF_CA_SUBJECT + PRF_CA_CN;
                        Psc.FSCAPISign("CHECK", certSubject, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
                    }
                    // This reflects the last attempt made, so the status label shows failure only
                    // when all three subjects failed.
                    if (Psc.GetErrorCode() != 0)
                    {
                        this.CertMsg.Text = "[*CA讀取失敗]";
                        // This overwrites the literal text set on the line above with the
                        // localized "CAFail" string.
                        this.CertMsg.Text = Jalnotec.Common.LocalString.GetString("CAFail");
                        this.CertMsg.ForeColor = Color.Red;
                    }
                    else
                    {
                        this.CertMsg.Text = "[*CA讀取成功]";
                        this.CertMsg.Text = Jalnotec.Common.LocalString.GetString("CASuccess");
                        this.CertMsg.ForeColor = Color.MidnightBlue;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the login or certificate calls is shown as its full text
                    // in a message box, and setup then continues with the grids.
                    MessageBox.Show(ex.ToString());
                }
            }

            grid1.Name = "dataGridReport";
            if (Jalnotec.Common.AppSets.Company == Jalnotec.Common.AppSets.Companys.Obbera)
            {
                if (Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType == "G")
                {
                    // A "G" user gets one more grid1 column than other users, for the extra "＊"
                    // column at index 2. The header indexes below must stay within these counts;
                    // index 14 needs all 15 columns.
                    grid1.Redim(1, 15);
                    grid2.Redim(1, 12);
                }
                else
                {
                    grid1.Redim(1, 14);
                    grid2.Redim(1, 12);
                }
            }

            // The models are recreated on every call, replacing any earlier instances; the header
            // cells built below refer to these new objects, which SetupColors later recolours.
            this.Header = new SourceGrid2.VisualModels.Header(false);
            this.Header.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleCenter;
            this.Header.Border = SourceGrid2.RectangleBorder.NoBorder;
            this.Header.BackColor = Jalnotec.UI.Colors.ReplyNewButtonBackColor;
            this.Header.ForeColor = Jalnotec.UI.Colors.ReplyNewButtonForeColor;

            this.Header2 = new SourceGrid2.VisualModels.Header(false);
            this.Header2.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleCenter;
            this.Header2.Border = SourceGrid2.RectangleBorder.NoBorder;
            this.Header2.BackColor = Jalnotec.UI.Colors.ReplyOldButtonBackColor;
            this.Header2.ForeColor = Jalnotec.UI.Colors.ReplyOldButtonForeColor;

            this.modelColHeader = new SourceGrid2.VisualModels.Header(false);
            this.modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
            this.modelColHeader.BackColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;
            this.modelColHeader.ForeColor = Jalnotec.UI.Colors.ReplyNewCaptionForeColor;

            this.modelColHeader2 = new SourceGrid2.VisualModels.Header(false);
            this.modelColHeader2.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
            this.modelColHeader2.BackColor = Jalnotec.UI.Colors.ReplyOldCaptionBackColor;
            this.modelColHeader2.ForeColor = Jalnotec.UI.Colors.ReplyOldCaptionForeColor;

            this.modelColHeader.HeaderLightColor = Color.White;
            this.modelColHeader.HeaderShadowColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;

            // One ColumnHeader behaviour instance, with width resizing and the default button
            // behaviour, is shared by every sortable header in both grids.
            SourceGrid2.BehaviorModels.ColumnHeader sortBehavior = new SourceGrid2.BehaviorModels.ColumnHeader(true, (SourceGrid2.IRangeLoader)null, (SourceGrid2.IRangeLoader)null, SourceGrid2.BehaviorModels.Resize.ResizeWidth, SourceGrid2.BehaviorModels.Button.Default);

            this.modelColHeader2.HeaderLightColor = Color.White;
            this.modelColHeader2.HeaderShadowColor = Jalnotec.UI.Colors.ReplyOldCaptionBackColor;

            grid1.BorderStyle = BorderStyle.FixedSingle;
            if (Jalnotec.Common.AppSets.Company == Jalnotec.Common.AppSets.Companys.Obbera)
            {
                if (Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType == "G")
                {
                    // The first two columns get no behaviour model, so they have no sort or resize
                    // handling and serve as unlabeled leading columns.
                    grid1[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("", modelColHeader, null);
                    grid1[0, 1] = new SourceGrid2.Cells.Real.ColumnHeader("", modelColHeader, null);
                    // For "G" users this extra column shifts every later header one index to the
                    // right, compared with the other branch.
                    grid1[0, 2] = new SourceGrid2.Cells.Real.ColumnHeader("＊", modelColHeader, null);
                    grid1[0, 3] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Time"), modelColHeader, sortBehavior);
                    grid1[0, 4] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("OrderNo"), modelColHeader, sortBehavior);
                    grid1[0, 5] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Code2"), modelColHeader, sortBehavior);
                    grid1[0, 6] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("YearMonth"), modelColHeader, sortBehavior);
                    grid1[0, 7] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Type2"), modelColHeader, sortBehavior);
                    grid1[0, 8] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Price2"), modelColHeader, sortBehavior);
                    grid1[0, 9] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Lot2"), modelColHeader, sortBehavior);
                    grid1[0, 10] = new SourceGrid2.Cells.Real.ColumnHeader("C/P", modelColHeader, sortBehavior);
                    grid1[0, 11] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("StrikePrice"), modelColHeader, sortBehavior);
                    grid1[0, 12] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Status"), modelColHeader, sortBehavior);
                    // The localized account label has its full-width colon stripped, so it fits as
                    // a column caption.
                    grid1[0, 13] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Account").Replace("：", ""), modelColHeader, sortBehavior);
                    grid1[0, 14] = new SourceGrid2.Cells.Real.ColumnHeader("停損價", modelColHeader, sortBehavior);

                    // The widths total 757 pixels. Against the non-"G" layout, Time and YearMonth
                    // swap widths (50/55 here, 55/50 there), and the rest follow one index later.
                    grid1.Columns[0].Width = 30;
                    grid1.Columns[1].Width = 30;
                    grid1.Columns[2].Width = 30;
                    grid1.Columns[3].Width = 50;
                    grid1.Columns[4].Width = 60;
                    grid1.Columns[5].Width = 43;
                    grid1.Columns[6].Width = 55;
                    grid1.Columns[7].Width = 43;
                    grid1.Columns[8].Width = 50;
                    grid1.Columns[9].Width = 33;
                    grid1.Columns[10].Width = 30;
                    grid1.Columns[11].Width = 68;
                    grid1.Columns[12].Width = 120;
                    grid1.Columns[13].Width = 65;
                    grid1.Columns[14].Width = 50;
                }
                else
                {
                    // Same headers as the "G" layout without the "＊" column, so Time starts at
                    // index 2 and the last column is 13.
                    grid1[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("", modelColHeader, null);
                    grid1[0, 1] = new SourceGrid2.Cells.Real.ColumnHeader("", modelColHeader, null);
                    grid1[0, 2] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Time"), modelColHeader, sortBehavior);
                    grid1[0, 3] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("OrderNo"), modelColHeader, sortBehavior);
                    grid1[0, 4] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Code2"), modelColHeader, sortBehavior);
                    grid1[0, 5] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("YearMonth"), modelColHeader, sortBehavior);
                    grid1[0, 6] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Type2"), modelColHeader, sortBehavior);
                    grid1[0, 7] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Price2"), modelColHeader, sortBehavior);
                    grid1[0, 8] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Lot2"), modelColHeader, sortBehavior);
                    grid1[0, 9] = new SourceGrid2.Cells.Real.ColumnHeader("C/P", modelColHeader, sortBehavior);
                    grid1[0, 10] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("StrikePrice"), modelColHeader, sortBehavior);
                    grid1[0, 11] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Status"), modelColHeader, sortBehavior);
                    grid1[0, 12] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Account").Replace("：", ""), modelColHeader, sortBehavior);
                    grid1[0, 13] = new SourceGrid2.Cells.Real.ColumnHeader("停損價", modelColHeader, sortBehavior);

                    // These widths total 727 pixels, 30 less than the "G" layout, which is the
                    // width of the dropped column.
                    grid1.Columns[0].Width = 30;
                    grid1.Columns[1].Width = 30;
                    grid1.Columns[2].Width = 55;
                    grid1.Columns[3].Width = 60;
                    grid1.Columns[4].Width = 43;
                    grid1.Columns[5].Width = 50;
                    grid1.Columns[6].Width = 43;
                    grid1.Columns[7].Width = 50;
                    grid1.Columns[8].Width = 33;
                    grid1.Columns[9].Width = 30;
                    grid1.Columns[10].Width = 68;
                    grid1.Columns[11].Width = 120;
                    grid1.Columns[12].Width = 65;
                    grid1.Columns[13].Width = 50;
                }
            }
            grid1.Rows[0].Height = 23;

            grid2.BorderStyle = BorderStyle.FixedSingle;
            if (Jalnotec.Common.AppSets.Company == Jalnotec.Common.AppSets.Companys.Obbera)
            {
                // Unlike grid1, grid2 has no leading unlabeled columns; its 12 headers start with
                // Time at index 0 and use the old-reply caption model.
                grid2[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Time"), modelColHeader2, sortBehavior);
                grid2[0, 1] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("OrderNo"), modelColHeader2, sortBehavior);
                grid2[0, 2] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Code2"), modelColHeader2, sortBehavior);
                grid2[0, 3] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("YearMonth"), modelColHeader2, sortBehavior);
                grid2[0, 4] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Type2"), modelColHeader2, sortBehavior);
                grid2[0, 5] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Price2"), modelColHeader2, sortBehavior);
                grid2[0, 6] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Lot2"), modelColHeader2, sortBehavior);
                grid2[0, 7] = new SourceGrid2.Cells.Real.ColumnHeader("C/P", modelColHeader2, sortBehavior);
                grid2[0, 8] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("StrikePrice"), modelColHeader2, sortBehavior);
                grid2[0, 9] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Status"), modelColHeader2, sortBehavior);
                grid2[0, 10] = new SourceGrid2.Cells.Real.ColumnHeader(Jalnotec.Common.LocalString.GetString("Account").Replace("：", ""), modelColHeader2, sortBehavior);
                grid2[0, 11] = new SourceGrid2.Cells.Real.ColumnHeader("停損價", modelColHeader2, sortBehavior);

                // The total is 682 pixels; the Status column here is 135 wide, against 120 in
                // grid1.
                grid2.Columns[0].Width = 55;
                grid2.Columns[1].Width = 60;
                grid2.Columns[2].Width = 43;
                grid2.Columns[3].Width = 50;
                grid2.Columns[4].Width = 43;
                grid2.Columns[5].Width = 50;
                grid2.Columns[6].Width = 33;
                grid2.Columns[7].Width = 30;
                grid2.Columns[8].Width = 68;
                grid2.Columns[9].Width = 135;
                grid2.Columns[10].Width = 65;
                grid2.Columns[11].Width = 50;
                grid2.Rows[0].Height = 23;
            }

            // Clicking any cell selects its whole row in either grid.
            grid1.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
            grid2.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
            // The flags start from None and are OR-ed together, so leaving a grid clears both its
            // focus cell and its selection.
            SourceGrid2.FocusStyle focusStyle = SourceGrid2.FocusStyle.None;
            focusStyle |= SourceGrid2.FocusStyle.RemoveFocusCellOnLeave;
            focusStyle |= SourceGrid2.FocusStyle.RemoveSelectionOnLeave;
            grid1.Selection.FocusStyle = focusStyle;
            grid2.Selection.FocusStyle = focusStyle;

            SetDataToGrid();

            button1.BackColor = Jalnotec.UI.Colors.ReplyNewButtonBackColor;
            button1.ForeColor = Jalnotec.UI.Colors.ReplyNewButtonForeColor;
            // At setup button2 starts in DarkGray rather than the theme colour that SetupColors
            // assigns.
            button2.BackColor = Color.DarkGray;
            button2.ForeColor = Jalnotec.UI.Colors.ReplyOldButtonForeColor;

            // Both lists are replaced on each call, so anything they held before is dropped.
            myAL = new ArrayList();
            myALFlag = new ArrayList();
        }

        /// <summary>
        /// Trimming by age happens only when one of the two checkbox flags is set, and trimming
        /// runs before the status-based removal. ShowFunction runs on every tick.
        /// </summary>
        private void timer4_Tick(object sender, System.EventArgs e)
        {
            if (checkBox3Checked || checkBox1Checked)
            {
                processReport();
            }
            ShowFunction();
        }

        /// <summary>
        /// Marks for deletion the older report rows that fall beyond the 20 newest and are neither
        /// flagged in "del" nor in one of the two status values spared below. When called off the
        /// UI thread, it queues itself through BeginInvoke and returns before the work is done.
        /// </summary>
        void processReport()
        {
            if (!c1FlexGrid1.InvokeRequired)
            {
                // Locks the shared table so other code that also locks mDtReports cannot change it
                // while rows are selected and deleted.
                Monitor.Enter(mDtReports);
                try
                {
                    DataView dv = new DataView(mDtReports);
                    // An empty filter selects every current row, sorted newest first by order time
                    // and then by order number, so position in drs is age rank.
                    DataRow[] drs = dv.Table.Select("", "ordtime desc,ordno desc");

                    // With 20 rows or fewer nothing is trimmed.
                    if (drs.Length > 20)
                    {
                        int index = 0;
                        for (int i = 0; i < drs.Length; i++)
                        {
                            index++;
                            // The index is always i + 1, so only rows at position 21 and later are
                            // candidates. For example, with 25 rows, drs[20] to drs[24] are
                            // checked and each is deleted only if its "del" is empty and its
                            // status is not one of the two values spared here.
                            if (index >= 21 && drs[i]["del"].ToString() == "" && drs[i]["status"].ToString() != "委託成功" && drs[i]["status"].ToString() != "部分成交")
                            {
                                // DataRow.Delete removes a newly added row outright and otherwise
                                // only marks it Deleted until changes are accepted.
                                // DataTable.Select leaves out deleted rows, so ShowFunction's
                                // later selects skip them.
                                drs[i].Delete();
                            }
                        }

                    }
                }
                finally
                {
                    // The lock is released in finally, so an exception from Select or from a
                    // column lookup cannot leave the table locked.
                    Monitor.Exit(mDtReports);
                }
            }
            else
            {
                MyInvoke m = new MyInvoke(processReport); //不管順序先生成中階函數物件
                c1FlexGrid1.BeginInvoke(m); //用中階函數物件藉由MyInvoke來呼叫processReport()方法
            }
        }

        /// <summary>
        /// Removes rows from mDtReports outright, choosing them by status according to the two
        /// checkbox flags. Like processReport, it marshals itself to the UI thread when needed and
        /// holds the table lock while it works.
        /// </summary>
        void ShowFunction()
        {
            if (!c1FlexGrid1.InvokeRequired)
            {
                Monitor.Enter(mDtReports);
                try
                {                        
                    DataRow[] drs = null;
                    // With only checkBox3 set, rows with the cancelled status and a fill quantity
                    // of "0" are removed; fillqty is compared as the string '0'.
                    if (checkBox3Checked == true && checkBox1Checked == false)
                    {
                        drs = mDtReports.Select("status = '取消成功' and fillqty = '0'", "ordno desc");
                    }
                    else if (checkBox3Checked == false && checkBox1Checked == false)
                    {
                        // With neither flag set, every row whose status is not one of the three
                        // listed values is removed, so in this mode only those three statuses
                        // remain.
                        drs = mDtReports.Select("status <> '委託成功' and status <> '部分成交' and status <> '委託中'", "ordno desc");
                    }
                    else if (checkBox3Checked == false && checkBox1Checked == true)
                    {
                        // With only checkBox1 set, only rows with this single status are removed.
                        drs = mDtReports.Select("status = '完全成交'", "ordno desc");
                    }
                    else
                    {
                        // With both flags set, the filter matches only rows whose status field is
                        // empty.
                        drs = mDtReports.Select("status = ''");
                    }

                    if (drs.Length > 0)
                    {
                        // The loop runs over the array that Select returned and not over the Rows
                        // collection, so removing rows cannot disturb the enumeration.
                        foreach (DataRow dr in drs)
                        {
                            mDtReports.Rows.Remove(dr);
                        }
                    }

                }
                finally
                {
                    // Always releases the lock taken above, even if Select throws on a bad filter
                    // or column.
                    Monitor.Exit(mDtReports);
                }
            }
            else
            {
                MyInvoke2 m = new MyInvoke2(ShowFunction); //不管順序先生成中階函數物件
                c1FlexGrid1.BeginInvoke(m); //用中階函數物件藉由MyInvoke2來呼叫ShowFunction()方法
            }
        }
    }
}
