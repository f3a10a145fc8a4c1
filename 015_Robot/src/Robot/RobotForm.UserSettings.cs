/*
 * Handles the main form's menu commands for opening tools and settings, and rebuilds the user's
 * own watch lists when a settings dialog reports a change. The group manager handler builds a web
 * address from the company name, a configured server and the current login. The two settings
 * Closing handlers detach themselves, reactivate the form and, when the dialog sets IsReflash,
 * call ReloadUserChooseList; the alarm handler first rebuilds its alarm sounds.
 * ReloadUserChooseList rereads UserChooseList.xml into dsUserChooseGood, merges the rows into
 * keepQuotationBoard, subscribes them through netClient and then redraws each own-list board
 * through ChangeUserChooseList.
 */
using System;

namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{
        #region Common

        /// <summary>
        /// Builds the group management address from the lower-cased company name, so the match
        /// ignores case. A name that matches neither case leaves the builder empty, and
        /// OpenGroupManage receives an empty string. Only the OpenGroupManage call is inside the
        /// try, so an exception while reading the configuration or the login is not caught here.
        /// </summary>
        private void mItemGroupManage_Click(object sender, System.EventArgs e)
        {
            //群組管理
            System.Text.StringBuilder URL = new System.Text.StringBuilder();

            switch (Jalnotec.Client.CompanyInfo.CompanyName.ToLower())
            {
                case "rensaren":
                    URL.Append("http://");
                    URL.Append(System.Configuration.ConfigurationSettings.AppSettings["GroupOrderServer"]);
                    URL.Append("/GroupManager/Group.aspx?UK=");
                    URL.Append(Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK);
                    break;
                // This branch adds the login's ID number and token value as two more query
                // parameters. They are joined in without URL encoding, so they go into the address
                // as they are.
                case "capital":
                    URL.Append("http://");
                    URL.Append(System.Configuration.ConfigurationSettings.AppSettings["GroupOrderServer"]);
                    URL.Append("/CapitalGroup/Group.aspx?UK=");
                    URL.Append(Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK);
                    URL.Append("&tokenid=" + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO);
                    URL.Append("&tokenvalue=" + Jalnotec.Client.ClientLogin.CurrentClientLogin.Tokenvalue);
                    break;
            }

            // Any failure to open the page is written to the error log with its message and is not
            // shown to the user.
            try
            {
                this.OpenGroupManage(URL.ToString());
            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("開啟群組管理" + ex.Message);
            }
        }


        private void mItemMultiOrderBar_Click(object sender, System.EventArgs e)
        {
            OpenMultiOrderGrid();
        }
        private void mItemReportGrid_Click(object sender, System.EventArgs e)
        {
            OpenReportForm();
        }
        private void mItemOrderBar_Click(object sender, System.EventArgs e)
        {
            OpenOrderForm();
        }
        /// <summary>
        /// Opens the certificate manager as a modal dialog that uses this form's icon. The call
        /// blocks until that dialog closes.
        /// </summary>
        private void mItemCAManage_Click(object sender, System.EventArgs e)
        {
            ManageCA mCA = new ManageCA();
            mCA.Icon = this.Icon;
            mCA.ShowDialog();
        }
        /// <summary>
        /// Makes the language submenu behave like a radio group. The sender must be a MenuItem
        /// whose Parent is also a MenuItem, or the casts throw.
        /// </summary>
        private void miLanguage_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MenuItem cmd = (System.Windows.Forms.MenuItem)sender;

            System.Windows.Forms.MenuItem mi = (System.Windows.Forms.MenuItem)cmd.Parent;
            // Every sibling is unchecked first, including the clicked item, so exactly one
            // language shows as checked afterwards.
            for (int i = 0; i < mi.MenuItems.Count; i++)
            {
                mi.MenuItems[i].Checked = false;
            }

            cmd.Checked = true;

            // The menu item's visible text is passed as the language key, so each item's text must
            // be a value that ChangeLanguage accepts.
            this.ChangeLanguage(cmd.Text);
        }

        #endregion

        #region setting
        /// <summary>
        /// Opens the optional settings window without blocking, centred on and owned by this form.
        /// The Closing handler is attached before Show and is removed again inside setup_Closing,
        /// so each window instance gets its handler once.
        /// </summary>
        private void mItemSetupUserDefine_Click(object sender, System.EventArgs e)
        {
            SetupOptionalForm setup = new SetupOptionalForm();
            setup.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            setup.Closing += new System.ComponentModel.CancelEventHandler(this.setup_Closing);
            setup.Owner = this;
            setup.Icon = this.Icon;
            setup.Show();
        }

        /// <summary>
        /// Opens the trading parameter dialog modally. No refresh follows it here.
        /// </summary>
        private void mItemTradeParamater_Click(object sender, System.EventArgs e)
        {
            SetupTradeParameter mSetupPara = new SetupTradeParameter();
            mSetupPara.Icon = this.Icon;
            mSetupPara.ShowDialog();
        }

        /// <summary>
        /// Closing handler for the alarm settings dialog. When the dialog reports a change, it
        /// rebuilds the three DirectSound alarm buffers and the general alarm music from UserInfo,
        /// then reloads the watch lists. A single outer try logs any failure, and a failure skips
        /// every step after the point where it was thrown.
        /// </summary>
        private void SetupAlarmCollect_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetupAlarmCollectForm setup = (SetupAlarmCollectForm)sender;
            // Removing with a new delegate works because delegates compare equal when their target
            // and method match. This stops the handler from running twice if the same dialog is
            // reused.
            setup.Closing -= new System.ComponentModel.CancelEventHandler(this.SetupAlarmCollect_Closing);

            // Gives focus back to the main form before the possibly slow reload.
            this.Activate();
            if (setup.IsReflash)
            {
                try
                {
                    // The music player is created once and then reused. It reloads only when the
                    // configured file name differs from the one it has, so reopening the dialog
                    // without a change does not reload the song.
                    if (UserInfo.EnableAlarmAudio == true)
                    {
                        if (this.AlarmMusic == null)
                        {
                            this.AlarmMusic = new Jalnotec.UI.PlayAlarmMusic(UserInfo.AlarmAudioFileName);
                        }
                        else
                        {
                            if (this.AlarmMusic.SongName != UserInfo.AlarmAudioFileName)
                            {
                                this.AlarmMusic.LoadMusic(UserInfo.AlarmAudioFileName);
                            }
                        }
                    }
                    // audioFile is reused by all three sound blocks below; each block sets it
                    // again before use.
                    string audioFile = "";
                    if (UserInfo.EnableAlarmAudio_Execution == true)
                    {
                        // A name that contains a backslash is used as a path as it stands.
                        // Otherwise it is looked up under the process's current directory:
                        // "buy.wav" becomes CurrentDirectory + "\Sound\buy.wav". The @ before
                        // UserInfo is only a verbatim identifier prefix and has no effect.
                        if (UserInfo.AlarmAudio_Execution_Buy_FileName.LastIndexOf(@"\") >= 0)
                            audioFile = @UserInfo.AlarmAudio_Execution_Buy_FileName;
                        else
                            audioFile = System.Environment.CurrentDirectory + @"\Sound\" + UserInfo.AlarmAudio_Execution_Buy_FileName;

                        // The device is created once and then kept. Normal cooperative level binds
                        // it to this form's window handle.
                        if (sound_execution_direct_dev == null)
                        {
                            sound_execution_direct_dev = new Microsoft.DirectX.DirectSound.Device();
                            sound_execution_direct_dev.SetCooperativeLevel(this, Microsoft.DirectX.DirectSound.CooperativeLevel.Normal);
                        }

                        // The description is also created once and kept. GlobalFocus lets the
                        // sound play while another window has focus, ControlVolume is required for
                        // the Volume assignment to work, and hardware placement is tried first.
                        if (sound_execution_direct_buffer_desc == null)
                        {
                            sound_execution_direct_buffer_desc = new Microsoft.DirectX.DirectSound.BufferDescription();
                            sound_execution_direct_buffer_desc.GlobalFocus = true;
                            sound_execution_direct_buffer_desc.LocateInHardware = true;
                            sound_execution_direct_buffer_desc.ControlVolume = true;
                        }

                        // First attempt, in a hardware buffer. A volume of -200 hundredths of a
                        // decibel plays the file 2 dB below its recorded level.
                        try
                        {
                            sound_execution_direct_buffer = new
                            Microsoft.DirectX.DirectSound.SecondaryBuffer(audioFile, sound_execution_direct_buffer_desc, sound_execution_direct_dev);
                            //1/100分貝為單位
                            sound_execution_direct_buffer.Volume = -200;
                        }
                        catch (Exception sound_execution_direct_buffer_ex)
                        {
                            Jalnotec.Common.EventLogs.WriteLine("SetupAlarmCollect_Closing() sound_execution_direct_buffer 1 Exception : " + sound_execution_direct_buffer_ex.ToString());
                        }

                        // The software fallback runs only while the field is still null. That
                        // happens when the hardware attempt failed and no buffer was kept from an
                        // earlier reload. Because the shared description is changed here and kept,
                        // every later reload also asks for software placement.
                        if (sound_execution_direct_buffer == null)
                        {
                            try
                            {
                                sound_execution_direct_buffer_desc.LocateInHardware = false;
                                sound_execution_direct_buffer_desc.LocateInSoftware = true;

                                sound_execution_direct_buffer = new
                                Microsoft.DirectX.DirectSound.SecondaryBuffer(audioFile, sound_execution_direct_buffer_desc, sound_execution_direct_dev);

                                //1/100分貝為單位
                                sound_execution_direct_buffer.Volume = -200;
                            }
                            catch (Exception sound_execution_direct_buffer_ex)
                            {
                                Jalnotec.Common.EventLogs.WriteLine("SetupAlarmCollect_Closing() sound_execution_direct_buffer 2 Exception : " + sound_execution_direct_buffer_ex.ToString());
                            }
                        }
                    }
                    // Same device, description, hardware-then-software sequence for the new-order
                    // sound, with its own set of fields.
                    if (UserInfo.EnableAlarmAudio_NewOrder == true)
                    {
                        if (UserInfo.AlarmAudio_NewOrder_Buy_FileName.LastIndexOf(@"\") >= 0)
                            audioFile = @UserInfo.AlarmAudio_NewOrder_Buy_FileName;
                        else
                            audioFile = System.Environment.CurrentDirectory + @"\Sound\" + UserInfo.AlarmAudio_NewOrder_Buy_FileName;

                        if (sound_newOrder_direct_dev == null)
                        {
                            sound_newOrder_direct_dev = new Microsoft.DirectX.DirectSound.Device();
                            sound_newOrder_direct_dev.SetCooperativeLevel(this, Microsoft.DirectX.DirectSound.CooperativeLevel.Normal);
                        }

                        if (sound_newOrder_direct_buffer_desc == null)
                        {
                            sound_newOrder_direct_buffer_desc = new Microsoft.DirectX.DirectSound.BufferDescription();
                            sound_newOrder_direct_buffer_desc.GlobalFocus = true;
                            sound_newOrder_direct_buffer_desc.LocateInHardware = true;
                            sound_newOrder_direct_buffer_desc.ControlVolume = true;
                        }

                        try
                        {
                            sound_newOrder_direct_buffer = new
                            Microsoft.DirectX.DirectSound.SecondaryBuffer(audioFile, sound_newOrder_direct_buffer_desc, sound_newOrder_direct_dev);
                            //1/100分貝為單位
                            sound_newOrder_direct_buffer.Volume = -200;
                        }
                        catch (Exception sound_newOrder_direct_buffer_ex)
                        {
                            Jalnotec.Common.EventLogs.WriteLine("SetupAlarmCollect_Closing() sound_newOrder_direct_buffer_desc 1 Exception : " + sound_newOrder_direct_buffer_ex.ToString());
                        }

                        if (sound_newOrder_direct_buffer == null)
                        {
                            try
                            {
                                sound_newOrder_direct_buffer_desc.LocateInHardware = false;
                                sound_newOrder_direct_buffer_desc.LocateInSoftware = true;

                                sound_newOrder_direct_buffer = new
                                Microsoft.DirectX.DirectSound.SecondaryBuffer(audioFile, sound_newOrder_direct_buffer_desc, sound_newOrder_direct_dev);

                                //1/100分貝為單位
                                sound_newOrder_direct_buffer.Volume = -200;
                            }
                            catch (Exception sound_newOrder_direct_buffer_ex)
                            {
                                Jalnotec.Common.EventLogs.WriteLine("SetupAlarmCollect_Closing() sound_newOrder_direct_buffer_desc 2 Exception : " + sound_newOrder_direct_buffer_ex.ToString());
                            }
                        }
                    }
                    // Same sequence for the send-order sound. Its file name comes from the field
                    // without a buy or sell suffix.
                    if (UserInfo.EnableAlarmAudio_SendOrder == true)
                    {
                        if (UserInfo.AlarmAudio_SendOrder_FileName.LastIndexOf(@"\") >= 0)
                            audioFile = @UserInfo.AlarmAudio_SendOrder_FileName;
                        else
                            audioFile = System.Environment.CurrentDirectory + @"\Sound\" + UserInfo.AlarmAudio_SendOrder_FileName;

                        if (sound_sendOrder_direct_dev == null)
                        {
                            sound_sendOrder_direct_dev = new Microsoft.DirectX.DirectSound.Device();
                            sound_sendOrder_direct_dev.SetCooperativeLevel(this, Microsoft.DirectX.DirectSound.CooperativeLevel.Normal);
                        }

                        if (sound_sendOrder_direct_buffer_desc == null)
                        {
                            sound_sendOrder_direct_buffer_desc = new Microsoft.DirectX.DirectSound.BufferDescription();
                            sound_sendOrder_direct_buffer_desc.GlobalFocus = true;
                            sound_sendOrder_direct_buffer_desc.LocateInHardware = true;
                            sound_sendOrder_direct_buffer_desc.ControlVolume = true;
                        }

                        try
                        {
                            sound_sendOrder_direct_buffer = new
                            Microsoft.DirectX.DirectSound.SecondaryBuffer(audioFile, sound_sendOrder_direct_buffer_desc, sound_sendOrder_direct_dev);
                            //1/100分貝為單位
                            sound_sendOrder_direct_buffer.Volume = -200;
                        }
                        catch (Exception sound_sendOrder_direct_buffer_ex)
                        {
                            Jalnotec.Common.EventLogs.WriteLine("SetupAlarmCollect_Closing() sound_sendOrder_direct_buffer 1 Exception : " + sound_sendOrder_direct_buffer_ex.ToString());
                        }

                        if (sound_sendOrder_direct_buffer == null)
                        {
                            try
                            {
                                sound_sendOrder_direct_buffer_desc.LocateInHardware = false;
                                sound_sendOrder_direct_buffer_desc.LocateInSoftware = true;

                                sound_sendOrder_direct_buffer = new
                                Microsoft.DirectX.DirectSound.SecondaryBuffer(audioFile, sound_sendOrder_direct_buffer_desc, sound_sendOrder_direct_dev);

                                //1/100分貝為單位
                                sound_sendOrder_direct_buffer.Volume = -200;
                            }
                            catch (Exception sound_sendOrder_direct_buffer_ex)
                            {
                                Jalnotec.Common.EventLogs.WriteLine("SetupAlarmCollect_Closing() sound_sendOrder_direct_buffer 2 Exception : " + sound_sendOrder_direct_buffer_ex.ToString());
                            }
                        }
                    }
                    // Runs only if every sound block above finished without an exception escaping
                    // to the outer catch. Clearing dtAlarms drops alarms raised under the old
                    // settings.
                    this.ReloadUserChooseList();
                    this.dtAlarms.Clear();
                }
                catch (Exception exSetup)
                {
                    Jalnotec.Common.EventLogs.WriteLine("SetupAlarmCollect_Closing() Exception : " + exSetup.ToString());
                }
            }
        }


        /// <summary>
        /// Closing handler for the optional settings window. It uses the same detach and activate
        /// steps as the alarm handler, but it only reloads the watch lists and does not touch the
        /// sounds.
        /// </summary>
        private void setup_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetupOptionalForm setup = (SetupOptionalForm)sender;
            setup.Closing -= new System.ComponentModel.CancelEventHandler(this.setup_Closing);

            this.Activate();
            if (setup.IsReflash)
            {
                this.ReloadUserChooseList();
                this.dtAlarms.Clear();
            }
        }
        #endregion

        #region Method
        //重新判斷自選股品項
        //修改自選股內容值不正確,重載全部自選股
        private void ReloadUserChooseList()
        {
            // Rebuilds the own-list boards in a fixed order: clear the visible own-list boards,
            // reread the lists from disk, merge each row into keepQuotationBoard and subscribe it,
            // send all keys, then redraw the boards. Any exception outside the inner try blocks
            // ends the rebuild and is logged.
            try
            {
                //把自選股註冊的連線收掉
                foreach (object obj in RobotForm.ArrayList_Common)
                {
                    // Only boards whose control is of the own-list type are cleared. Other open
                    // boards keep their contents.
                    if (obj is Rensaren.Browser.QuotationBoardlist)
                    {
                        Rensaren.Browser.QuotationBoardlist brow = (Rensaren.Browser.QuotationBoardlist)obj;
                        if (brow.qbc.type == UserDefine.QuotationBoardControl_memory.IndexbyType.自選)
                        {
                            brow.qbc.Clear();
                        }
                    }
                }

                //讀取設定
                this.dsUserChooseGood.Tables.Clear();
                try
                {
                    // ReadSchema takes the column types from the schema inside the file, and each
                    // table is one list. If the read fails, the error is logged and the dataset
                    // stays empty, so nothing is subscribed and every board is redrawn from no
                    // tables.
                    this.dsUserChooseGood.ReadXml(AppPath + @"\UserChooseList.xml", System.Data.XmlReadMode.ReadSchema);
                }
                catch (Exception ex)
                {
                    Jalnotec.Common.EventLogs.WriteLine("更換選股清單" + ex.Message);
                }
                int count = 0;
                for (int i = 0; i < this.dsUserChooseGood.Tables.Count; i++)
                {
                    count += this.dsUserChooseGood.Tables[i].Rows.Count;
                }

                #region 載入自選股清單
                try
                {
                    // a rule taken off the lists is taken off its kept board too; the rows below
                    // set theirs again
                    foreach (Jalnotec.Stocks.QuotationBoard kb in new System.Collections.ArrayList(keepQuotationBoard.Values))
                        kb.UnderPriceEnable = kb.OverPriceEnable = kb.BigAmountEnable = false;
                    // Each table is one list and each row is one item. An item that appears in
                    // several lists maps to one shared board, so the alarm values from the last
                    // row read win.
                    for (int i = 0; i < this.dsUserChooseGood.Tables.Count; i++)
                    {
                        for (int j = 0; j < this.dsUserChooseGood.Tables[i].Rows.Count; j++)
                        {
                            Jalnotec.Stocks.QuotationBoard st;
                            // The row type is chosen from ExchangeID and Options. A null
                            // ExchangeID is a plain stock keyed by st.ID, and the literal futures
                            // code is a domestic future. Any other exchange with Options not equal
                            // to "N" is a world option, and the rest are world futures. For
                            // example, a row with a null ExchangeID takes the first branch
                            // whatever its Options value.
                            if (this.dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"] == System.DBNull.Value)
                            {
                                #region 一般股票
                                st = new Jalnotec.Stocks.QuotationBoard(this.dsUserChooseGood.Tables[i].Rows[j]["StockCode"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["cName"].ToString());
                                // Stock rows still get a future key, with an empty exchange and
                                // "0" for settlement year, month and strike.
                                st.AddFutureKey("", this.dsUserChooseGood.Tables[i].Rows[j]["CommodityID"].ToString(), "", "0", "0", "0");

                                // An item that is already kept replaces the new board, so alarm
                                // settings are written onto the instance that other code already
                                // holds. The new object is dropped.
                                if (!keepQuotationBoard.ContainsKey(st.ID))
                                {
                                    keepQuotationBoard.Add(st.ID, st);
                                }
                                else
                                {
                                    st = (Jalnotec.Stocks.QuotationBoard)keepQuotationBoard[st.ID];
                                }
                                // A subscription is requested for every row, including items that
                                // were already kept.
                                this.netClient.Order(st.ID);
                                #endregion
                            }
                            else if (this.dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"].ToString() == "TIM")
                            {
                                #region 期貨
                                st = new Jalnotec.Stocks.QuotationBoard(this.dsUserChooseGood.Tables[i].Rows[j]["StockCode"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["cName"].ToString());
                                // Futures and the two world branches below key the kept board by
                                // fKey.GetID() rather than st.ID, so a stock and a future with the
                                // same code do not collide.
                                st.AddFutureKey(this.dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["CommodityID"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["Options"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["SettlementY"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["SettlementM"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["StrikePrice"].ToString());

                                if (!keepQuotationBoard.ContainsKey(st.fKey.GetID()))
                                {
                                    keepQuotationBoard.Add(st.fKey.GetID(), st);
                                }
                                else
                                {
                                    st = (Jalnotec.Stocks.QuotationBoard)keepQuotationBoard[st.fKey.GetID()];
                                }
                                this.netClient.OrderFuture(st.fKey);
                                #endregion
                            }
                            else if (this.dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"].ToString() != "TIM" && this.dsUserChooseGood.Tables[i].Rows[j]["Options"].ToString() != "N")
                            {
                                #region 世界指數選擇權
                                // Reached when ExchangeID is set, is not the futures code, and
                                // Options is anything other than "N".
                                st = new Jalnotec.Stocks.QuotationBoard(this.dsUserChooseGood.Tables[i].Rows[j]["StockCode"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["cName"].ToString());
                                st.AddFutureKey(this.dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["CommodityID"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["Options"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["SettlementY"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["SettlementM"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["StrikePrice"].ToString());

                                if (!keepQuotationBoard.ContainsKey(st.fKey.GetID()))
                                {
                                    keepQuotationBoard.Add(st.fKey.GetID(), st);
                                }
                                else
                                {
                                    st = (Jalnotec.Stocks.QuotationBoard)keepQuotationBoard[st.fKey.GetID()];
                                }
                                this.netClient.OrderWorldOption(st.fKey);
                                #endregion
                            }
                            else
                            {
                                #region 世界指數期貨
                                // Reached only for a non-null, non-futures exchange whose Options
                                // is exactly "N".
                                st = new Jalnotec.Stocks.QuotationBoard(this.dsUserChooseGood.Tables[i].Rows[j]["StockCode"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["cName"].ToString());
                                st.AddFutureKey(this.dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["CommodityID"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["Options"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["SettlementY"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["SettlementM"].ToString(), this.dsUserChooseGood.Tables[i].Rows[j]["StrikePrice"].ToString());

                                if (!keepQuotationBoard.ContainsKey(st.fKey.GetID()))
                                {
                                    keepQuotationBoard.Add(st.fKey.GetID(), st);
                                }
                                else
                                {
                                    st = (Jalnotec.Stocks.QuotationBoard)keepQuotationBoard[st.fKey.GetID()];
                                }
                                this.netClient.OrderWorld(st.fKey);
                                #endregion
                            }

                            // The alarm fields are copied from the row onto the kept board.
                            // Convert throws on DBNull or text that does not parse; the catch
                            // below then stops all the remaining rows, while the key sending
                            // further down still runs.
                            st.UnderPriceEnable = Convert.ToBoolean(this.dsUserChooseGood.Tables[i].Rows[j]["UnderPriceEnable"]);
                            st.UnderPrice = Convert.ToSingle(this.dsUserChooseGood.Tables[i].Rows[j]["UnderPrice"]);
                            st.UnderPriceOrderKind = Convert.ToInt32(this.dsUserChooseGood.Tables[i].Rows[j]["UnderPriceOrderKind"]);
                            st.UnderPriceLot = Convert.ToInt32(this.dsUserChooseGood.Tables[i].Rows[j]["UnderPriceLot"]);
                            st.OverPriceEnable = Convert.ToBoolean(this.dsUserChooseGood.Tables[i].Rows[j]["OverPriceEnable"]);
                            st.OverPrice = Convert.ToSingle(this.dsUserChooseGood.Tables[i].Rows[j]["OverPrice"]);
                            st.OverPriceOrderKind = Convert.ToInt32(this.dsUserChooseGood.Tables[i].Rows[j]["OverPriceOrderKind"]);
                            st.OverPriceLot = Convert.ToInt32(this.dsUserChooseGood.Tables[i].Rows[j]["OverPriceLot"]);
                            st.BigAmountEnable = Convert.ToBoolean(this.dsUserChooseGood.Tables[i].Rows[j]["BigAmountEnable"]);
                            st.BigAmount = Convert.ToSingle(this.dsUserChooseGood.Tables[i].Rows[j]["BigAmount"]);
                            st.BigAmountOrderKind = Convert.ToInt32(this.dsUserChooseGood.Tables[i].Rows[j]["BigAmountOrderKind"]);
                            st.BigAmountLot = Convert.ToInt32(this.dsUserChooseGood.Tables[i].Rows[j]["BigAmountLot"]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Jalnotec.Common.EventLogs.WriteErrorLog("重新載入自選股，" + ex.Message);
                }
                #endregion

                // The four key sends come after the loop so that every row's subscription is sent
                // together once the lists are rebuilt.
                netClient.SendStockKey();
                netClient.SendFutureKey();
                netClient.SendWorldKey();
                netClient.SendWorldOptionKey();

                // Each own-list board is redrawn with the list chosen in its combo box. A
                // selection of 0 or less (none) is passed as 0, which ChangeUserChooseList maps to
                // a fixed table.
                foreach (object obj in ArrayList_Common)
                {
                    if (obj is Rensaren.Browser.QuotationBoardlist)
                    {
                        Rensaren.Browser.QuotationBoardlist brow = (Rensaren.Browser.QuotationBoardlist)obj;
                        if (brow.qbc.type == UserDefine.QuotationBoardControl_memory.IndexbyType.自選)
                        {
                            if (brow.cbQuotationChoose.SelectedIndex > 0)
                            {
                                ChangeUserChooseList(brow.qbc, brow.cbQuotationChoose.SelectedIndex);
                            }
                            else
                            {
                                ChangeUserChooseList(brow.qbc, 0);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("重新設定自選股 ReloadUserChooseList() " + ex.Message);
            }
        }
        /// <summary>
        /// Turns a combo box position into a zero-based table index and asks
        /// ReLoadQuotationInformation to fill obj from that table. A position greater than the
        /// table count returns without change. Otherwise the position is decremented, and a
        /// negative result becomes 1. For example, with 5 tables, position 3 loads table 2, and
        /// position 0 becomes -1 and then loads table 1. Any exception from the reload is swallowed
        /// without logging.
        /// </summary>
        private void ChangeUserChooseList(object obj, int TableIndex)
        {
            if (TableIndex > this.dsUserChooseGood.Tables.Count)
            {
                return;
            }

            try
            {
                TableIndex--;
                if (TableIndex > dsUserChooseGood.Tables.Count)
                {
                    TableIndex = 10;
                }
                if (TableIndex < 0)
                {
                    TableIndex = 1;
                }
                this.ReLoadQuotationInformation(obj, TableIndex);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
