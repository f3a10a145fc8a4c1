/*
 * Lets the user resize and reorder the quotation board's column panels with the mouse on their
 * header labels. It also re-lays out the board when the control is resized, and sorts when a
 * header is clicked. Mouse-down chooses between a width resize (the picboxResize marker) and a
 * column drag, which uses screenshot images in picboxSource, picboxDragLocal and picboxOver.
 * Mouse-move updates whichever is active, and mouse-up commits it. The handlers share fields
 * across calls: mouseX, moveColumn, movedColumn and goWhere, plus the visibility of the picture
 * boxes, which acts as the mode flag.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Threading;

using Jalnotec.Common;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.Stocks;


namespace Jalnotec.UI
{
    /// <summary>
    /// QuotationBoardControl 的摘要描述。
    /// </summary>
    public partial class QuotationBoardControl : System.Windows.Forms.UserControl, IGrid
    {
        #region 移動欄位
        /// <summary>
        /// Starts either a resize or a drag on a header label. e.X is in label coordinates, so with
        /// the label at Left 0 and Width 80, a press at X 77 or more is treated as a grab of the
        /// column's right border.
        /// </summary>
        private void Title_MouseDown(object sender, MouseEventArgs e)
        {
            Label LbTitle = (Label)sender;
            Panel panelTitle = (Panel)LbTitle.Parent;
            if (e.Button == MouseButtons.Left && !picboxResize.Visible && e.X >= LbTitle.Left + LbTitle.Width - 3)//調整欄寬
            {
                Cursor = Cursors.VSplit;
                picboxResize.Visible = true;
                // Converts the label-relative X into control coordinates by adding the parent
                // panel's Left; for a panel at 100 and X 78, the marker sits at 178.
                picboxResize.Left = LbTitle.Parent.Left + e.X;
                return;
            }
            // The quotation-point column panel cannot be dragged, so no snapshot or index is
            // recorded for it.
            if (panelTitle != this.panelName)//不是報價點欄
            {
                // The same snapshot feeds two boxes: picboxSource stays over the column's original
                // spot while picboxDragLocal follows the mouse.
                bitmapDrag = (Bitmap)ScreenImage.GetScreenshot(this.Handle, panelTitle.Location, panelTitle.Size);
                picboxDragLocal.Size = bitmapDrag.Size;
                picboxDragLocal.Location = panelTitle.Location;
                picboxDragLocal.Image = bitmapDrag;


                picboxSource.Size = bitmapDrag.Size;
                picboxSource.Location = panelTitle.Location;
                picboxSource.Image = bitmapDrag;

                mouseX = e.X;
                // Records the panel's index in this.Controls, because Title_MouseUp reorders by
                // these indexes.
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i] == panelTitle)
                    {
                        moveColumn = i;
                    }
                }
            }
        }

        /// <summary>
        /// Handles cursor feedback, drag start, resize-marker tracking and drop-target
        /// highlighting, in that order, on every mouse move over a header label.
        /// </summary>
        private void Title_MouseMove(object sender, MouseEventArgs e)
        {
            Label tmp = (Label)sender;
            if (!picboxDragLocal.Visible && e.X >= tmp.Left + tmp.Width - 3)//調整欄寬
            {
                Cursor = Cursors.VSplit;
            }
            else if (e.Button == MouseButtons.Left && Math.Abs(e.X - mouseX) > 2 && !picboxDragLocal.Visible && !picboxResize.Visible)
            //移動欄位
            {
                Panel panelTitle = (Panel)tmp.Parent;
                if (panelTitle != panelName)
                {
                    this.picboxDragLocal.Visible = true;
                    this.picboxDragLocal.Show();
                    this.picboxSource.Visible = true;
                    this.picboxSource.Show();

                    // Forces an immediate repaint so the drag images appear before the next move
                    // event.
                    this.Update();
                }
            }
            else if (e.Button != MouseButtons.Left && !picboxResize.Visible && !picboxDragLocal.Visible)
            {
                Cursor = Cursors.Hand;
                picboxResize.Visible = false;
            }
            if (e.Button == MouseButtons.Left && picboxResize.Visible)//調整欄寬
            {
                Cursor = Cursors.VSplit;
                picboxResize.Left = tmp.Parent.Left + e.X;
            }
            bool found = false;
            if (e.Button == MouseButtons.Left && picboxDragLocal.Visible)
            {
                Panel DragPanel = (Panel)tmp.Parent;
                // Moves the drag image by the mouse offset since the press. For example, a panel
                // at Left 200, mouseX 30 and e.X 10 gives 180. That value is below the image's
                // current Left, so goWhere becomes 1 (moving left).
                int Setleft = DragPanel.Left - (mouseX - e.X);
                if (Setleft < picboxDragLocal.Left)
                {
                    goWhere = 1;
                }
                else if (Setleft > picboxDragLocal.Left)
                {
                    goWhere = 2;
                }
                //設定左邊的位置
                this.picboxDragLocal.Left = Setleft;

                // Once the image leaves the control's horizontal range, target detection stops,
                // and the last movedColumn and highlight are kept.
                if (this.picboxDragLocal.Left < 0 || this.picboxDragLocal.Left > this.Width)
                {
                    return;
                }
                else
                {
                    // Only panels of the same type as panelName are candidate targets, and the
                    // quotation-point panel itself is excluded.
                    for (int i = 0; i < this.Controls.Count; i++)
                    {
                        if (this.Controls[i].GetType() == panelName.GetType() && this.Controls[i] != panelName)
                        {
                            // When moving left, the target is the panel that contains the drag
                            // image's left edge.
                            if (goWhere == 1)
                            {
                                if (picboxDragLocal.Left >= this.Controls[i].Left && picboxDragLocal.Left < this.Controls[i].Left + this.Controls[i].Width)
                                {
                                    // Hovering over the dragged column's own slot hides the
                                    // highlight. movedColumn then equals moveColumn, so the drop
                                    // does nothing.
                                    if (this.Controls[i] == DragPanel)
                                    {
                                        movedColumn = i;
                                        picboxOver.Visible = false;
                                        break;
                                    }
                                    else
                                    {
                                        // A new screenshot is taken only when the highlighted
                                        // panel changes, which is detected by its Left differing
                                        // from the overlay's.
                                        if (this.picboxOver.Left != this.Controls[i].Left)
                                        {
                                            Bitmap bitmap = (Bitmap)ScreenImage.GetScreenshot(this.Handle, this.Controls[i].Location, this.Controls[i].Size);
                                            picboxOver.Image = bitmap;
                                        }
                                        movedColumn = i;
                                        picboxOver.Location = this.Controls[i].Location;
                                        picboxOver.Size = this.Controls[i].Size;
                                        picboxOver.Visible = true;
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            else if (goWhere == 2)
                            {
                                // When moving right, the target is the panel that contains the
                                // drag image's right edge.
                                if (picboxDragLocal.Right >= this.Controls[i].Left && picboxDragLocal.Right <= this.Controls[i].Right)
                                {
                                    if (this.Controls[i] == DragPanel)
                                    {
                                        movedColumn = i;
                                        picboxOver.Visible = false;
                                        break;
                                    }
                                    else
                                    {
                                        if (this.picboxOver.Left != this.Controls[i].Left)
                                        {
                                            Bitmap bitmap = (Bitmap)ScreenImage.GetScreenshot(this.Handle, this.Controls[i].Location, this.Controls[i].Size);
                                            picboxOver.Image = bitmap;
                                        }
                                        movedColumn = i;
                                        picboxOver.Location = this.Controls[i].Location;
                                        picboxOver.Size = this.Controls[i].Size;
                                        picboxOver.Visible = true;
                                        found = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }//for i
                    // No panel matched, so any stale highlight is cleared. movedColumn keeps its
                    // previous value.
                    if (!found)
                    {
                        this.picboxOver.Visible = false;
                    }
                }//else
            }
        }

        /// <summary>
        /// Commits a pending resize or drag when the mouse is released on a header label.
        /// </summary>
        private void Title_MouseUp(object sender, MouseEventArgs e)
        {
            if (picboxResize.Visible)//調整欄寬
            {
                picboxResize.Visible = false;
                Label LbTitle = (Label)sender;
                // The new width is the marker position minus the panel's Left. For example, a
                // marker at 190 and a panel at 100 give a width of 90; the child labels are then
                // stretched to match.
                LbTitle.Parent.Width = picboxResize.Left - LbTitle.Parent.Left;
                ChangePanelControlWidth((Panel)LbTitle.Parent);
            }

            if (picboxDragLocal.Visible)
            {
                this.picboxDragLocal.Visible = false;
                this.picboxSource.Visible = false;
                this.picboxOver.Visible = false;
                // A movedColumn of 0 or a drop on the source slot leaves the column order
                // unchanged.
                if (movedColumn == 0 || moveColumn == movedColumn)
                {
                    return;
                }
                else
                {
                    this.SuspendLayout();
                    // Reorders by removing and re-adding controls, because Controls.Add appends to
                    // the end. For example, moving B (index 1) to index 3 in [A,B,C,D,E] removes
                    // B, then pulls E off to give [A,C,D], and re-adds B and E, producing
                    // [A,C,D,B,E]. Moving D (index 3) to index 1 produces [A,D,B,C,E].
                    ArrayList list = new ArrayList();
                    list.Add(this.Controls[moveColumn]); //把要移動的加到最尾端

                    this.Controls.RemoveAt(moveColumn);
                    while (movedColumn < this.Controls.Count)
                    {
                        list.Add(this.Controls[movedColumn]);
                        this.Controls.RemoveAt(movedColumn);
                    }

                    for (int i = 0; i < list.Count; i++)
                    {
                        try
                        {
                            // Each re-add is guarded separately, so one failed add is logged and
                            // the remaining panels are still restored.
                            this.Controls.Add((Panel)list[i]);
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("QuotationBoardControl, Title_MouseUp() list[" + i + "] Exception :" + ex.Message);
                        }
                    }
                    this.ResumeLayout();
                    // Positions are recomputed after the collection order changes, since the
                    // re-added panels keep their old Left values.
                    RelocationPanel();
                }
            }
        }


        private void Title_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }


        /// <summary>
        /// Sets a tooltip only when the header text starts with a sort arrow; other headers keep
        /// whatever tooltip they already have.
        /// </summary>
        private void Title_MouseEnter(object sender, EventArgs e)
        {
            Label tmp = (Label)sender;
            string check_sort = tmp.Text.Substring(0, 1);
            if (check_sort == "▲")
            {
                tTip.SetToolTip(tmp, LocalString.GetString("Ascending"));
            }
            else if (check_sort == "▼")
            {
                tTip.SetToolTip(tmp, LocalString.GetString("Descending"));
            }
        }


        #endregion


        /// <summary>
        /// Makes every child of the panel as wide as the panel itself, so the cell labels follow
        /// the column width.
        /// </summary>
        private void ChangePanelControlWidth(Panel pan)
        {
            for (int i = 0; i < pan.Controls.Count; i++)
            {
                pan.Controls[i].Width = pan.Width;
            }
        }

        /// <summary>
        /// Shifts the following panels and updates the stored width after a column panel changes
        /// size.
        /// </summary>
        private void Panel_Resize(object sender, EventArgs e)
        {

            Panel panel = (Panel)sender;

            // Layout is resumed while panels are moved and suspended again at the end. This
            // reverses the usual suspend and resume order within this handler.
            this.ResumeLayout();
            panel.ResumeLayout();
            try
            {
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i].GetType() == panel.GetType() && this.Controls[i] != panelName)
                    {
                        // Each panel at or to the right of the resized one, and with a different
                        // Tag, is placed at the right edge of the control just before it in the
                        // collection. This relies on that neighbour being the previous column.
                        if (this.Controls[i].Left >= panel.Left && this.Controls[i].Tag.ToString() != panel.Tag.ToString())
                        {
                            this.Controls[i].Left = this.Controls[i - 1].Left + this.Controls[i - 1].Width;
                        }
                    }

                }

                for (int i = 0; i < panel.Controls.Count; i++)
                {
                    panel.Controls[i].Width = panel.Width;
                }

                // Stores the width in the layout table row keyed by the panel's Name. If no row
                // has that key, the failure is logged by the catch block below.
                mDtPanelLayout.Rows.Find(panel.Name)["width"] = panel.Width;
                ReSetHsBarMax(); //因為欄位的總寬度有改變 鬚重理橫向Bar
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("Panel_Resize():" + ex.Message, assemblyname);
            }
            panel.SuspendLayout();
            this.SuspendLayout();
        }

        /// <summary>
        /// Recomputes how many rows fit, rebuilds the cell labels when that count changes, and
        /// resizes the scrollbars before reloading the visible messages.
        /// </summary>
        private void QuotationBoardControl_Resize(object sender, EventArgs e)
        {
            // Nothing is laid out before loading finishes or while no quotation list exists.
            if (!LoadCompleted)
            {
                return;
            }
            if (mQuotationList == null)
            {
                return;
            }

            bool IsMini = false;
            try
            {
                if (this.ParentForm != null)
                {
                    if (this.ParentForm.WindowState == FormWindowState.Minimized)
                    {
                        IsMini = true;
                    }
                    else if (this.ParentForm.Owner != null && this.ParentForm.Owner.WindowState == FormWindowState.Minimized)
                    {
                        IsMini = true;
                    }
                }

                // The first resize after a restore from minimized is skipped, and so is any resize
                // while the parent form or its owner is minimized. Only the flag is updated in
                // these cases.
                if (pre_isMini && !IsMini)//從最小化變成非最小化狀態
                {
                    pre_isMini = IsMini;
                    return;
                }
                pre_isMini = IsMini;
                if (IsMini)//如果已經在最小化或者原本已經最小化
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("QuotationBoardControl_Resize() " + ex.ToString());
            }


            // Display updates are paused, and there is a short wait, before labels are cleared and
            // rebuilt.
            PauseFlag = true; //用來暫停 更新畫面
            Thread.Sleep(50);
            try
            {

                int PreDisplayCount = mDisplayCount;

                SetupDisplayCount(); //看高度 應該要有多少個 顯示的Label
                // The labels are recreated only when the row count changes. RowCountResized tells
                // ReloadMessages whether that happened.
                if (PreDisplayCount != mDisplayCount)
                {
                    //重清Control
                    for (int i = 0; i < this.Controls.Count; i++)
                    {
                        if (this.Controls[i] is Panel)
                        {
                            this.Controls[i].Controls.Clear();//清除原本的Label
                            this.Controls[i].Height = this.Height - 15;
                        }
                    }
                    InitialLabels();//重新要求Control
                    RowCountResized = true; //知道行數改變 做reloadMessages
                }
                else
                {
                    RowCountResized = false;
                }
                picEventLine.Width = this.Width - 23;
                ReSetHsBarMax();

                // The vertical maximum is raised to the data count only when there are at least as
                // many items as visible rows. LargeChange is set to one page of rows.
                if (mNowDataCount >= mDisplayCount)
                {
                    vsBar.Maximum = mNowDataCount;
                }

                vsBar.Height = this.Height - 15;
                vsBar.Left = this.Width - vsBar.Width;
                vsBar.LargeChange = mDisplayCount;

                this.stateScroll = true;
                this.PauseFlag = false;

                ReloadMessages();
                this.stateScroll = false;
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine(" QuotationBoardControl_Resize : " + ex.Message);

            }
            // The flags are reset again here, so that even after a caught exception updates are no
            // longer paused.
            this.stateScroll = false;
            this.PauseFlag = false;
        }

        /// <summary>
        /// Toggles the arrow in a sortable header and re-sorts by that column, holding the
        /// control's monitor so the sort does not overlap other code that locks the same object.
        /// </summary>
        private void TitleSort_Click(Object sender, EventArgs e)
        {
            try
            {

                Monitor.Enter(this);
                this.stateScroll = true;
                this.PauseFlag = true;
                Label LbTitle = (Label)sender;
                // Only headers whose text starts with an arrow are sortable. A header showing ▲
                // switches to ▼ and sorts with check_type false (descending), and the reverse is
                // also true.
                string check_sort = LbTitle.Text.Substring(0, 1);
                bool check_type = true;
                if (check_sort == "▲")
                {
                    LbTitle.Text = LbTitle.Text.Replace("▲", "▼");
                    tTip.SetToolTip(LbTitle, LocalString.GetString("由大到小排列"));
                    check_type = false;
                }
                else if (check_sort == "▼")
                {
                    LbTitle.Text = LbTitle.Text.Replace("▼", "▲");
                    tTip.SetToolTip(LbTitle, LocalString.GetString("由小到大排列"));
                    check_type = true;
                }
                else
                {
                    // On a header without an arrow, the method returns early, and the finally
                    // block still clears the flags and releases the monitor.
                    this.PauseFlag = false;
                    this.stateScroll = false;
                    return;
                }
                Sort(check_type, LbTitle.Name);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("行情表排序發生錯誤" + ex.Message);
            }
            finally
            {
                this.PauseFlag = false;
                this.stateScroll = false;
                Monitor.Exit(this);
            }
        }
    }
}
