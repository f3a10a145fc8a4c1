/*
 * Turns a reply code string from the exchange or the futures broker into readable message text
 * through one method on an internal class that holds no state. The method runs a single string
 * switch over several code families: numeric codes mostly in the 99 and 00 ranges, E- and
 * P-prefixed codes, 00 followed by letters, one W code and a few 88 codes with English text. It
 * returns the chosen text behind a leading space. Codes it does not list, and null, come back as a
 * lone space, so nothing has to be set up or called first beyond constructing the class.
 */
namespace Jalnotec.Order
{
	/// <summary>
	/// ErrCode 的摘要描述。
	/// 將期交所及期貨商回覆代碼轉換為錯誤說明文字。
	/// </summary>
	internal class ErrCode
	{ 
		public ErrCode()
		{
            
		}
        /// <summary>
        /// Looks the code up by exact, case-sensitive ordinal match with no trimming or padding, so
        /// " 9921" or "e004" fall through to the default. The result is one space plus the message,
        /// for example "9921" gives " 價位錯誤". A null argument does not throw, because a C# string
        /// switch sends null to the default section, and the result is then a lone space.
        /// </summary>
        public string ErrCode_Fun(string Code)
        {
            #region 錯誤代碼
            string mc_CodeS=Code;
            // Each label can appear only once in a C# switch, so every code maps to exactly one
            // message. The physical order of the cases has no effect on which one matches, which
            // is why new codes can be appended anywhere. Several codes intentionally share
            // identical message text, so the returned string alone cannot always tell two codes
            // apart.
            switch(Code)
            {
                // The 9901 to 9907 group reports session timing and order state rather than bad
                // input. Only 9901 and 9902 wrap their text in parentheses, so callers that
                // compare message strings must include the brackets.
                case "9901":mc_CodeS="(交易時間已結束)";
                    break;
                case "9902":mc_CodeS="(尚未開始接受委託)";
                    break;
                case "9903":mc_CodeS="撮合中, 稍待再查詢";
                    break;
                case "9904":mc_CodeS="處理中,請稍後再委託";
                    break;
                case "9905":mc_CodeS="無此委託書編號";
                    break;
                case "9906":mc_CodeS="委託已完全成交";
                    break;
                case "9907":mc_CodeS="原委託已取消";
                    break;
                // From 9911 through 9943 each message names the single order field that was
                // rejected, such as broker id, branch, account, product, price, quantity, side or
                // order type. No text names more than one field.
                case "9911":mc_CodeS="FUNCTION-CODE錯誤";
                    break;
                case "9912":mc_CodeS="期貨商代號錯誤";
                    break;
                case "9913":mc_CodeS="分公司代號錯誤";
                    break;
                case "9914":mc_CodeS="投資人帳號錯誤";
                    break;
                case "9915":mc_CodeS="投資人身分碼錯誤";
                    break;
                case "9917":mc_CodeS="委託書編號重覆";
                    break;
                case "9918":mc_CodeS="委託書編號錯誤";
                    break;
                case "9920":mc_CodeS="商品代號錯誤";
                    break;
                case "9921":mc_CodeS="價位錯誤";
                    break;
                case "9922":mc_CodeS="委託數量錯誤";
                    break;
                case "9924":mc_CodeS="買賣錯誤";
                    break;
                case "9925":mc_CodeS="委託種類錯誤";
                    break;
                case "9926":mc_CodeS="委託種類與價位不符";
                    break;
                case "9930":mc_CodeS="商品已過期";
                    break;
                case "9941":mc_CodeS="交割年月錯誤";
                    break;
                case "9942":mc_CodeS="履約價格錯誤";
                    break;
                case "9943":mc_CodeS="結算會員代號錯誤";
                    break;
                // 9960 and the following 9860 return the same insufficient-margin text. Code that
                // needs to know which of the two arrived has to keep the original code, because
                // the message does not carry it.
                case "9960":mc_CodeS="保證金不足";
                    break;
                case "9860":mc_CodeS="保證金不足";
                    break;
                case "9961":mc_CodeS="部位超過上限";
                    break;
                case "9962":mc_CodeS="無此客戶";
                    break;
                case "9963":mc_CodeS="暫停交易";
                    break;
                case "9964":mc_CodeS="減量口數大於未成交口數";
                    break;
                case "9965":mc_CodeS="交易日期錯誤";
                    break;
                case "9967":mc_CodeS="平倉口數錯誤";
                    break;
                // 9970 and 9972 describe the same disconnection but append their own code to the
                // text, so the two stay distinguishable in the returned string even though they
                // share a meaning.
                case "9970":mc_CodeS="MiddleWare未連線9970";
                    break;
                case "9971":mc_CodeS="委託逾時!";
                    break;
                case "9972":mc_CodeS="MiddleWare未連線9972";
                    break;
                case "9973":mc_CodeS="無此商品合約";
                    break;
                case "9974":mc_CodeS="上游交易所連線中斷";
                    break;
                case "9975":mc_CodeS="委託失效,強制撤單";
                    break;
                case "9978":mc_CodeS="組合類型錯誤";
                    break;
                // "99XX" and "99xx" are literal labels, not patterns. They match only those exact
                // four characters, and both casings are listed because the switch is
                // case-sensitive. A concrete code such as "9980" matches neither and returns " ",
                // while "99Xx" also falls to the default.
                case "99XX":mc_CodeS="MidGateway PVC斷線";
                    break;
                case "99xx":mc_CodeS="MidGateway PVC斷線";
                    break;
                case "9989":mc_CodeS="錯誤超過次數";
                    break;
                // W080 is the only W-prefixed code handled. Its text is a shorter form of the PVC
                // disconnection message given for the 99XX labels.
                case "W080":
                    mc_CodeS = "PVC斷線";
                    break;
                // The E-prefixed block starts here. Several E codes share one text: E009 and E119,
                // E012, E013 and E122, E051 and E114, and E016 and E127. A change to one wording
                // should be repeated in its partners if the shared meaning is to stay consistent.
                case "E004":
                    mc_CodeS = "此投資人暫停交易!";
                    break;
                case "E009":
                    mc_CodeS = "單筆委託數量超過限制!";
                    break;
                case "E010":
                    mc_CodeS = "此商品基本資料尚未建立!";
                    break;
                case "E012":
                    mc_CodeS = "此商品期約可交易日未到或已過!";
                    break;
                case "E013":
                    mc_CodeS = "此商品期約可交易日未到或已過!";
                    break;
                case "E014":
                    mc_CodeS = "此商品期約資料尚未建立!";
                    break;
                case "E016":
                    mc_CodeS = "委託價格跳動單位錯誤!";
                    break;
                case "E017":
                    mc_CodeS = "委託價格超過當日漲跌範圍!";
                    break;
                case "E018":
                    mc_CodeS = "委託價格價格異常!";
                    break; 
                case "E023":
                    mc_CodeS = "此商品保證金資料為0!";
                    break; 
                case "E024":
                    mc_CodeS = "此商品保證金資料尚未建檔!";
                    break; 
                case "E026":
                    mc_CodeS = "此商品基本檔不存在!";
                    break; 
                case "E037":
                    mc_CodeS = "此投資人保證金不足, 不可下單!";
                    break; 
                case "E040":
                    mc_CodeS = "此投資人暫停交易, 不可作新倉交易!";
                    break;
                case "E042":
                    mc_CodeS = "此投資人網路下單已註銷,不可交易!";
                    break;
                case "E045":
                    mc_CodeS = "委託數量不可為0!";
                    break; 
                case "E050":
                    mc_CodeS = "此筆資料被期交所REJECT!";
                    break; 
                case "E051":
                    mc_CodeS = "暫停交易, 不可作新倉交易!";
                    break; 
                case "E113":
                    mc_CodeS = "本月份商品期約資料尚未建立!";
                    break; 
                case "E114":
                    mc_CodeS = "暫停交易, 不可作新倉交易!";
                    break; 

                // E119 repeats the E009 message exactly, so both quantity-limit rejections display
                // the same text.
                case "E119":
                    mc_CodeS = "單筆委託數量超過限制!";
                    break; 
                case "E120":
                    mc_CodeS = "此商品基本資料尚未建立,請核對!";
                    break; 
                case "E122":
                    mc_CodeS = "此商品期約可交易日未到或已過!";
                    break; 
                case "E123":
                    mc_CodeS = "此商品期約目前暫停交易!";
                    break; 
                case "E125":
                    mc_CodeS = "選擇權商品履約價檔資料尚未建立!";
                    break; 
                //E127:委託價格跳動單位錯誤!　
                case "E127":
                    mc_CodeS = "委託價格跳動單位錯誤!";
                    break; 
                //E134:委託價格超過當日漲跌範圍
                case "E134":
                    mc_CodeS = "委託價格超過當日漲跌範圍";
                    break;

                //E135:此商品尚未截收今日漲跌幅
                case "E135":
                    mc_CodeS = "此商品尚未截收今日漲跌幅";
                    break;
                // E144 and the later E145 describe the same close-quantity problem with slightly
                // different wording. E144 ends with "口!" while E145 ends with "口數", so string
                // comparisons on either must use the exact form.
                case "E144":
                    mc_CodeS = "委託平倉口數大於未平倉口!";
                    break; 


                //E160:投資人保證金不足　
                case "E160":
                    mc_CodeS = "投資人保證金不足!";
                    break; 
                //E174:主機中沒有該筆預約單記錄,無法改量/取消
                case "E174":
                    mc_CodeS = "主機中沒有該筆預約單記錄,無法改量/取消!";
                    break;

                //E177:該筆資料為失敗單,請查詢錯誤原因。
                case "E177":
                    mc_CodeS = "該筆資料為失敗單,請查詢錯誤原因!";
                    break;
                // E163 and P163 are stacked empty labels that fall into one shared section. C#
                // allows this only when a label has no statements of its own, so adding a
                // statement under E163 would split it from P163 and then needs its own break.
                case "E163":    //  委託時間已結束　
                case "P163":    //  委託時間已結束　
                    mc_CodeS = "委託時間已結束!";
                    break;
                //P160:投資人保證金不足
                case "P160":
                    mc_CodeS = "此投資人保證金不足,不可下單!";
                    break;
                //E201:此商品目前暫停交易, 請核對!
                case "E201":
                    mc_CodeS = "此商品目前暫停交易, 請核對!";
                    break;
                //E214:減量口數大於委託口數!　
                case "E214":
                    mc_CodeS = "減量口數大於委託口!";
                    break; 
                //E215:此筆委託已取消！　
                case "E215":
                    mc_CodeS = "此筆委託已取消!";
                    break; 
                //E216:此筆委託尚未送至交易所
                case "E216":
                    mc_CodeS = "此筆委託尚未送至交易所!";
                    break; 
                //E217:此筆委託輸入有誤, 交易所未接受
                case "E217":
                    mc_CodeS = "此筆委託輸入有誤, 交易所未接受!";
                    break; 
                //E218:買方,減量口數大於委託口數
                case "E218":
                    mc_CodeS = "買方,減量口數大於委託口數!";
                    break; 
                //E219:賣方,減量口數大於委託口數, 請核對!
                case "E219":
                    mc_CodeS = "賣方,減量口數大於委託口數, 請核對!";
                    break; 
                //E222:此筆委託已完全成交!　
                case "E222":
                    mc_CodeS = "此筆委託已完全成交!";
                    break; 
                //E250:此投資人不可使用網路下單

                case "E250":
                    mc_CodeS = "此投資人不可使用網路下單!";
                    break;
                // E253 rejects orders placed through the master account when sub-accounts exist.
                // P122 later gives a shorter message for the same kind of master-account refusal.
                case "E253":
                    mc_CodeS = "該客戶有設定分戶, 不可再用總帳下單!";
                    break; 
                //E260:此投資人各幣保證金不足,不可下單
                case "E260":
                    mc_CodeS = "此投資人各幣保證金不足,不可下單!";
                    break; 

                case "E262":
                    mc_CodeS = "該月份商品禁止市價委託!";
                    break; 
                //E263:複式單禁止市價.
                case "E263":
                    mc_CodeS = "複式單禁止市價委託 !";
                    break; 
                //E264:即時價格低於期貨商設定,禁止市價.
                case "E264":
                    mc_CodeS = "即時價格低於期貨商設定,禁止市價委託!";
                    break; 
                //E265:開盤參考價低於期貨商設定,禁止市價.
                case "E265":
                    mc_CodeS = "開盤參考價低於期貨商設定,禁止市價委託!";
                    break; 
                //E266:此投資人不可作當沖交易,請先申請
                case "E266":
                    mc_CodeS = "此投資人不可作當沖交易,請先申請!";
                    break; 

                case "E268":
                    mc_CodeS = "該商品不可承作當沖交易!";
                    break; 
                // E271, E272, E273 and E274 cover day-trade timing and open or close flag
                // mismatches. E272 and E273 both end with a rejection marker, while E271 and E274
                // state that the cut-off time has passed.
                case "E271":
                    mc_CodeS = "當沖交易時間已過,不可下當沖單!";
                    break; 
                case "E272":
                    mc_CodeS = "勾選新倉而有對應反向部位,退單!";
                    break; 
                case "E273":
                    mc_CodeS = "勾選平倉而留倉部位不足,退單!";
                    break; 
                case "E274":
                    mc_CodeS = "當沖新單交易時間已過, 不准下當沖新單!";
                    break; 
                //E280:委託條件為ROD時,請輸入委託價(差)
                case "E280":
                    mc_CodeS = "委託條件為ROD時,請輸入委託價(差)!";
                    break; 
                case "E281":
                    mc_CodeS = "請輸入正確委託條件！";
                    break; 
                case "E282":
                    mc_CodeS = "當沖保証金已超過當沖上限金額!";
                    break; 

                case "E284":
                    mc_CodeS = "尚無此種選擇權與期貨混合部位組合!";
                    break; 
                // P285 and E285 share one section, so the P and E variants of this
                // internal-account restriction produce identical output.
                case "P285":
                case "E285":
                    mc_CodeS = "98戶或期貨商及IB內部人員禁止使用網路下單!";
                    break;
                case "E286":
                    mc_CodeS = "VIP客戶,請使用VIP系統下單!";
                    break; 

                case "E288":
                    mc_CodeS = "市價單超過限制口數!";
                    break; 
                case "E289":
                    mc_CodeS = "非VIP客戶,禁止至VIP系統下單!";
                    break; 
                //E290:執行改價,只能針對委託價格作修改, 請核對!
                case "E290":
                    mc_CodeS = "執行改價,只能針對委託價格作修改, 請核對!";
                    break; 
                case "E299":
                    mc_CodeS = "暫停交易!";
                    break; 
                // E881 and 00ZI are stacked labels from two different code families that share the
                // market-order refusal text. E880 and 00ZH below are paired the same way for the
                // general no-online-order message.
                case "E881":
                case "00ZI":
                    mc_CodeS = "此商品不提供網路市價單，請洽營業員!";
                    break;
                //E885:盤前不開放選擇權市價單!
                case "E885":
                    mc_CodeS = "盤前不開放選擇權市價單!";
                    break;
                //E298:交易日期非下一營業日
                case "E298":
                    mc_CodeS = "交易日期非下一營業日!";
                    break;
                // The numeric 0001 to 0099 block partly parallels the 9901 to 9943 block with its
                // own wording. For example, 0012 and 9912 return the same broker-id text, while
                // 0021 reports a price beyond the daily limit where 9921 gives a plain price
                // error. The two families are therefore not interchangeable.
                case "0001":
                    mc_CodeS = "交易時間已結束";
                    break;
                case "0002":
                    mc_CodeS = "尚未開始接收委託或不接受此種委託";
                    break;
                case "0003":
                    mc_CodeS = "尚未開始接收報價";
                    break;
                case "0004":
                    mc_CodeS = "該商品處理中,暫時不接受委託";
                    break;
                case "0005":
                    mc_CodeS = "無此委託書編號,[此單作廢]";
                    break;
                case "0006":
                    mc_CodeS = "委託或報價已完全成交";
                    break;
                case "0007":
                    mc_CodeS = "原委託或報價已取銷";
                    break;
                case "0008":
                    mc_CodeS = "本商品已限制下單";
                    break;
                case "0009":
                    mc_CodeS = "本商品僅能下平倉單";
                    break;
                case "0010":
                    mc_CodeS = "此單已不存在,請查是否成交或取銷";
                    break;
                case "0011":
                    mc_CodeS = "FUNCTION-CDDE錯誤";
                    break;
                case "0012":
                    mc_CodeS = "期貨商代號錯誤";
                    break;
                case "0013":
                    mc_CodeS = "分公司代號錯誤";
                    break;
                case "0014":
                    mc_CodeS = "投資人帳號錯誤";
                    break;
                case "0015":
                    mc_CodeS = "投資人身份碼錯誤";
                    break;
                case "0017":
                    mc_CodeS = "委託書或報價單編號重覆";
                    break;
                case "0018":
                    mc_CodeS = "委託書或報價單編號錯誤";
                    break;
                // 0020 and 9920 share the product-code text, and 0030 and 9930 share the
                // expired-product text. The 00 block still covers more cases, such as quotes,
                // order condition and open or close code.
                case "0020":
                    mc_CodeS = "商品代號錯誤";
                    break;
                case "0021":
                    mc_CodeS = "超過該商品漲跌停價";
                    break;
                case "0022":
                    mc_CodeS = "委託數量錯誤";
                    break;
                case "0023":
                    mc_CodeS = "尚未開始接收詢價";
                    break;
                case "0024":
                    mc_CodeS = "買賣別錯誤";
                    break;
                case "0025":
                    mc_CodeS = "委託種類錯誤(ORDER-TYPE)";
                    break;
                case "0026":
                    mc_CodeS = "委託種類與價位不符";
                    break;
                case "0027":
                    mc_CodeS = "委託條件錯誤(ORDER-CONDITION)";
                    break;
                case "0028":
                    mc_CodeS = "開平倉碼錯誤(OC-CODE)";
                    break;
                case "0029":
                    mc_CodeS = "價格與基本跳動價位不符";
                    break;
                case "0030":
                    mc_CodeS = "商品已過期";
                    break;
                case "0031":
                    mc_CodeS = "期貨商代號、報價商品代號、造市者帳號不一致";
                    break;
                case "0032":
                    mc_CodeS = "減量成功,但變更量大於原委託量(視為取銷)";
                    break;
                case "0033":
                    mc_CodeS = "買賣價差超過限制(1/2)";
                    break;
                case "0034":
                    mc_CodeS = "買價超過賣價";
                    break;
                case "0035":
                    mc_CodeS = "雙邊報價減量少於最低數量限制";
                    break;
                case "0036":
                    mc_CodeS = "單邊報價減量少於最低數量限制";
                    break;
                case "0037":
                    mc_CodeS = "詢價已存在不予接受";
                    break;
                case "0038":
                    mc_CodeS = "市價單不允許當日有效委託(ROD)";
                    break;
                case "0040":
                    mc_CodeS = "結算會員錯誤(期貨)";
                    break;
                case "0041":
                    mc_CodeS = "交割年月錯誤";
                    break;
                case "0042":
                    mc_CodeS = "履約價格錯誤";
                    break;
                case "0043":
                    mc_CodeS = "結算會員錯誤(選澤)";
                    break;
                // 0051 to 0053 report FOK and IOC outcomes. 0052 means an IOC order was partly
                // filled, so this reply does not always indicate a total rejection.
                case "0051":
                    mc_CodeS = "FOK單未成交,期交所已取銷";
                    break;
                case "0052":
                    mc_CodeS = "IOC單部份成交";
                    break;
                case "0053":
                    mc_CodeS = "IOC單未成交";
                    break;
                case "0055":
                    mc_CodeS = "本單正處理中,稍後查詢";
                    break;
                case "0061":
                    mc_CodeS = "刪單減量原單買賣不同";
                    break;
                case "0062":
                    mc_CodeS = "刪單減量原單商品不同";
                    break;
                case "0077":
                    mc_CodeS = "無此商品契約(請通知期交所)";
                    break;
                case "0078":
                    mc_CodeS = "本商品已暫停交易";
                    break;
                case "0079":
                    mc_CodeS = "因暫停交易,該筆委託已刪除";
                    break;
                case "0089":
                    mc_CodeS = "錯誤超過次數(請通知期交所)";
                    break;
                case "0097":
                    mc_CodeS = "此交易人未參加比賽";
                    break;
                case "0098":
                    mc_CodeS = "此交易人已出局";
                    break;
                case "0099":
                    mc_CodeS = "重大錯誤(請通知期交所)";
                    break;
                // Codes from 00Q0 onward combine two zeros with a letter and a digit or letter.
                // Many of their texts end with a bracketed tag, which is part of the literal
                // message and is returned as written, with no parsing.
                case "00Q0":
                    mc_CodeS = "超過客戶可委託金額";
                    break;
                case "00Q1":
                    mc_CodeS = "超過客戶可平倉口數";
                    break;
                case "00Q2":
                    mc_CodeS = "超過客戶留倉部位總限制(FTMB)";
                    break;
                case "00Q3":
                    mc_CodeS = "尚有留倉部位,請下平倉單";
                    break;
                case "00S1":
                    mc_CodeS = "商品代號不存在/下市(FTTB)";
                    break;
                case "00S2":
                    mc_CodeS = "交易商品不存在/下市(FTTM)";
                    break;
                case "00S3":
                    mc_CodeS = "商品費用檔未設定(FTMB)";
                    break;
                case "00S4":
                    mc_CodeS = "組合商品不存在/下市(FTP2)";
                    break;
                case "00S5":
                    mc_CodeS = "組合商品(１)不存在/下市(FTTM)";
                    break;
                case "00S6":
                    mc_CodeS = "組合商品(２)不存在/下市(FTTM)";
                    break;
                case "00S7":
                    mc_CodeS = "交易所不存在(FTPB)";
                    break;
                case "00SA":
                    mc_CodeS = "網路單號查無委託單(FHIO)";
                    break;
                case "00SB":
                    mc_CodeS = "網路委託書查無委託單(FTOD)";
                    break;
                case "00SC":
                    mc_CodeS = "網路單刪改單鎖住(FTCD)";
                    break;
                case "00SD":
                    mc_CodeS = "網路單刪改單無界面可用(FTCD)";
                    break;
                case "00SE":
                    mc_CodeS = "網路單刪改檔更新失敗(FTCD)";
                    break;
                case "00SF":
                    mc_CodeS = "網路單刪改檔內容不同步(FTCD)";
                    break;
                // 00Z1 and 00Z2 return the identical broker-id message, so the text cannot tell
                // them apart.
                case "00Z1":
                    mc_CodeS = "期貨商代號錯誤(IBMB)";
                    break;
                case "00Z2":
                    mc_CodeS = "期貨商代號錯誤(IBMB)";
                    break;
                case "00Z3":
                    mc_CodeS = "無期貨帳號(FSCB)";
                    break;
                case "00Z4":
                    mc_CodeS = "期貨帳號未開戶(FSCB)";
                    break;
                case "00Z5":
                    mc_CodeS = "期貨帳號未傳結算(FSCB)";
                    break;
                case "00Z6":
                    mc_CodeS = "期貨帳號已銷戶(FSCB)";
                    break;
                case "00Z7":
                    mc_CodeS = "期貨帳號已凍結(FSCB)";
                    break;
                case "00Z8":
                    mc_CodeS = "本客戶為現貨違約戶(FSCB)";
                    break;
                case "00Z9":
                    mc_CodeS = "本客戶為期貨違約戶(FSCB)";
                    break;
                case "00ZA":
                    mc_CodeS = "客戶帳號(FSCB)與委託單帳號不合";
                    break;
                case "00ZB":
                    mc_CodeS = "期貨網路帳號未開戶(FHCU)";
                    break;
                case "00ZC":
                    mc_CodeS = "期貨網路帳號未核准(FHCU)";
                    break;
                case "00ZD":
                    mc_CodeS = "網路戶已取銷,請洽開戶人員";
                    break;
                case "00ZE":
                    mc_CodeS = "此客戶不可做當沖交易(FSCK)";
                    break;
                case "00ZF":
                    mc_CodeS = "當沖交易時間已過,不可下當沖單";
                    break;
                // 00SG to 00SK restrict market orders and price changes. They sit after 00ZF, but
                // because order does not matter in the switch they match just as if they were
                // grouped with the other 00S codes.
                case "00SG":
                    mc_CodeS = "遠月不得下市價單，次月10日後才可下市價單!";
                    break;
                case "00SH":
                    mc_CodeS = "權利金低於 5 點 不可下市價單";
                    break;
                case "00SI":
                    mc_CodeS = "08:45 前不可下選擇權市價單";
                    break;
                case "00SJ":
                    mc_CodeS = "選擇權非 TXO 不可下市價單";
                    break;
                case "00SK":
                    mc_CodeS = "禁止改價";
                    break;
                // 0063 and 0064 follow the 00 letter codes, out of numeric order. This is harmless
                // for lookup, but a reader scanning the 0051 to 0099 block will not find them
                // there.
                case "0063":
                    mc_CodeS = "IOC委託不允許改價";
                    break;
                case "0064":
                    mc_CodeS = "委託已部分成交，不允許改為市價FOK委託";
                    break;
                // E001, E157, E226, E141, E145 and E002 are placed after the 00 codes rather than
                // in the E block. They are still matched exactly like any other label.
                case "E001":
                    mc_CodeS = "系統日期不符,網路下單暫停使用";
                    break;
                case "E157":
                    mc_CodeS = "此投資人可能留倉數 > 個人未平倉上限數量限制!";
                    break;
                case "E226":
                    mc_CodeS = "此投資人個人分類餘額(PAB)檔資料他人正在使用中";
                    break;
                case "E141":
                    mc_CodeS = "此複式組合兩支腳與期交所編碼原則相反";
                    break;
                case "E145":
                    mc_CodeS = "委託平倉口數大於未平倉口數";
                    break;
                case "E002":
                    mc_CodeS = "開盤前不接受FOK";
                    break;
                // P101 and P102 report a definition error in the function code or the reply code
                // and tell the user to contact the computer centre.
                case "P101":
                    mc_CodeS = "FUNCTION-CODE 定義錯誤,請通知電腦中心處理!";
                    break;
                case "P102":
                    mc_CodeS = "WR-REPLY-CODE 定義錯誤,請通知電腦中心處理!";
                    break;
                case "P103":
                    mc_CodeS = "尚未完成開帳,不可下單!";
                    break;
                //P108:本日尚未開帳,目前不接受網路交易！　
                case "P108":
                    mc_CodeS = "本日尚未開帳,目前不接受網路交易!";
                    break;
                // Five stacked labels, P114, P115, P116, P118 and P120, share one
                // suspended-investor message. P117 and P119 are not among them and fall through to
                // the default.
                case "P114":
                case "P115":
                case "P116":
                case "P118":
                case "P120":
                    mc_CodeS = "此投資人暫停交易, 不可作新倉交易！";
                    break;
                //P122:不可用總帳下單！　
                case "P122":
                    mc_CodeS = "不可用總帳下單！";
                    break; 
                //P127:該商品暫停網路下單收單！　
                case "P127":
                    mc_CodeS = "該商品暫停網路下單收單！";
                    break; 
                //P128:該商品暫停網路下單！　
                case "P128":
                    mc_CodeS = "該商品暫停網路下單！";
                    break; 
                //P131:此商品基本資料尚未建立,請核對！　
                case "P131":
                    mc_CodeS = "此商品基本資料尚未建立,請核對！";
                    break; 
                //P141:此商品期約可交易日未到或已過,請核對！　
                case "P141":
                    mc_CodeS = "此商品期約可交易日未到或已過,請核對！";
                    break; 
                //P142:此商品期約目前暫停交易,請核對！　
                case "P142":
                    mc_CodeS = "此商品期約目前暫停交易,請核對！";
                    break; 
                //P143:此商品期約資料尚未建立,請核對！　
                case "P143":
                    mc_CodeS = "此商品期約資料尚未建立,請核對！";
                    break; 
                //P146:委託價格跳動單位錯誤,請核對！
                case "P146":
                    mc_CodeS = "委託價格跳動單位錯誤,請核對!";
                    break; 
                //P147:觸發價格跳動單位錯誤,請核對！　
                case "P147":
                    mc_CodeS = "觸發價格跳動單位錯誤, 請核對!";
                    break; 
                //P156:委託平倉口數大於未平倉口數！　
                case "P156":
                    mc_CodeS = "委託平倉口數大於未平倉口數!";
                    break; 
                //P158:此商品保證金資料尚未建檔,請核對！　
                case "P158":
                    mc_CodeS = "此商品保證金資料尚未建檔,請核對！";
                    break; 
                //P159:此商品交易時間已過或未到,請檢核！　
                case "P159":
                    mc_CodeS = "此商品交易時間已過或未到,請檢核!";
                    break; 
                //P169:收盤前當沖時間已過,不收當沖委託單！
                case "P169":
                    mc_CodeS = "收盤前當沖時間已過,不收當沖委託單!";
                    break; 
                //P173:此投資人可能留倉數>個人未平倉上限數量限制！　
                case "P173":
                    mc_CodeS = "此投資人可能留倉數>個人未平倉上限數量限制!";
                    break; 
                //P181:此商品不可當沖交易,請核對！　
                case "P181":
                    mc_CodeS = "此商品不可當沖交易,請核對！";
                    break; 
                //P182:人工單不可透過網路取消！　
                case "P182":
                    mc_CodeS = "人工單不可透過網路取消!";
                    break; 
                //P202:減量口數大於委託口數,請核對！　
                case "P202":
                    mc_CodeS = "減量口數大於委託口數,請核對！";
                    break; 
                //P203:此筆委託已取消！　
                case "P203":
                    mc_CodeS = "此筆委託已取消！";
                    break; 
                //P206:商品HSI減量不可以減至0口！　
                case "P206":
                    mc_CodeS = "商品HSI減量不可以減至0口！";
                    break; 
                //P207:此商品交易時間已過或未到,不可改單/刪單！
                case "P207":
                    mc_CodeS = "此商品交易時間已過或未到,不可改單/刪單!";
                    break; 
                //P208:無此筆委託資料(無委託回報)！　
                case "P208":
                    mc_CodeS = "無此筆委託資料(無委託回報)！";
                    break; 
                //P209:此筆委託已完全成交！
                case "P209":
                    mc_CodeS = "此筆委託已完全成交！";
                    break; 
                // P999 returns a generic message that refers the user to the broker's service
                // staff instead of naming a specific cause.
                case "P999":
                    mc_CodeS = "請洽宏遠期貨服務人員!";
                    break;
               
                // The 88 codes return English text, unlike the other messages, and 8822 mixes
                // Chinese and English. Any display built from this method can therefore show both
                // languages.
                case "8825":mc_CodeS="specified order ID not valid";
                    break;
                case "8826":mc_CodeS="order is not in valid state for action";
                    break;
                case "8809":mc_CodeS="trader account not found";
                    break;
                case "8822":mc_CodeS="商品月份不存在(contractname/date unknown)";
                    break;
                //P204:輸入商品資料與原委託書不合！　
                case "P204":
                    mc_CodeS = "輸入商品資料與原委託書不合!";
                    break;
                //P205:委託單狀態不明,不提供LOCAL CHANGE！　
                case "P205":
                    mc_CodeS = "委託單狀態不明,不提供LOCAL CHANGE!";
                    break;
                //P302:未簽署市價風險預告書, 禁止市價委託! 
                //E302:未簽署市價風險預告書, 禁止市價委託! 
                //00ZG:未簽署市價風險預告書, 禁止市價委託!　
                case "P302":
                case "E302":
                case "00ZG":
                    mc_CodeS="未簽署市價風險預告書, 禁止市價委託!";
                    break;
                //E887:預約單不開放複式單
                case "E887":
                    mc_CodeS = "預約單不開放複式單";
                    break;
                //E880:此商品不提供網路單，請洽營業員!　
                case "E880":
                case "00ZH":
                    mc_CodeS="此商品不提供網路單，請洽營業員!";
                    break;
                // E999 is mapped to an empty message, which after the leading space gives the same
                // " " as any code that is not listed.
                case "E999":
                    mc_CodeS="";
                    break;
              

                // Every unlisted code, the empty string and null reach this section, so the result
                // for them is a single space, never the code itself.
                default :mc_CodeS="";
                    break;
            }
            #endregion 
            // The leading space lets the text be appended directly after a code with a gap between
            // them. Because of it the result is never empty, so a caller checking for "no
            // description" should test for " " or trim the result, not compare it with an empty
            // string.
            return " " + mc_CodeS;
        }
	}
}
