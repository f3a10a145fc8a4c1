/*
 * Builds the F2 request that carries a list of product keys. It writes one transaction-code byte,
 * then each FutureKey's 22-byte SendFutureKey in list order, passes the buffer to CompletePacket
 * and stores the result in SendUser_Keep_List.
 */
namespace PacketFormat.Define.Request
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Reflection;

    public sealed class User_Keep_List : PacketBase
    {
        private FutureKey[] fkey;
        private byte btranscode = (byte)0xf2;                   //交易代碼F2H
        private byte[] senduser_keep_list;                      //傳送封包
        private AssemblyName assemblyname;                      //組件名稱

        //將SendUser_Keep_List的取值改為可外部存取。
        public byte[] SendUser_Keep_List
        {
            get { return senduser_keep_list; }
            set { senduser_keep_list = value; }
        }

        /**
         * 傳送格式為交易代碼加上每22 byte 一組的特定商品買賣權，
         * 商品別檔案為 allid.? 檔
         */
        /// <summary>
        /// 建構子
        /// </summary>
        /// 
        /// <param name="list">Arraylist由FutureKey所組成</param>
        /// 
        public User_Keep_List(ArrayList list)
        {
            fkey = new FutureKey[list.Count];
            // list must hold only FutureKey objects, since CopyTo writes them into a FutureKey[].
            list.CopyTo(fkey);

            //
            //計算出傳送byte陣列的大小
            //
            byte[] tempBuffer = new byte[(22*list.Count) + 1];

            // For 3 keys the buffer is 22 × 3 + 1 = 67 bytes; an empty list gives a 1-byte buffer
            // holding only 0xF2.
            tempBuffer[0] = btranscode;

            int j = 1;
            try
            {
                //有多少個自選的項目就有幾組byte[]，寫入後組成成相當大的陣列byte[]
                foreach (FutureKey item in fkey)
                {
                    // j starts at 1 to skip the code byte and advances 22 per key, so key n (from
                    // 0) lands at 1 + 22n.
                    Array.Copy(item.SendFutureKey, 0, tempBuffer, j, 22);
                    j = j + 22;
                }

                SendUser_Keep_List = CompletePacket(tempBuffer);
            }catch(IndexOutOfRangeException){
                // ignore
            }

        }
    }
}
