/*
 * Keeps text and binary log files in the process's working directory. Text lists are written whole
 * and replace any earlier file. Raw bytes for a client socket are appended to a "stream" file
 * named by that socket's position in the list taken from Regedit. RestoreLog reads every stream
 * file, cuts it into 15-byte records that Decode turns into text lines in the shared klinelist,
 * and writes numbered restorelog files. Several methods overwrite the public fileName field, so
 * its value depends on the last call.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections;
using Universal.Regedit;

namespace Jalnotec.Common
{
    public class Debugs
    {
       //日志名称
       public String fileName = "debug.txt";
       //当前工作目录
       private String filePath = Directory.GetCurrentDirectory();
       private Regedit reg;
       /// <summary>
       /// 写日志
       /// </summary>
        public void WriteLog(Object obj)
        {
            // Any argument that is not an ArrayList is ignored. Every element must be a string,
            // because the foreach casts each one and throws on anything else.
            if (obj is ArrayList)
            {
               ArrayList list = (ArrayList)obj;
               // The old file is deleted first because FileMode.CreateNew throws if the file
               // exists, so each call replaces the log instead of appending to it.
               if (File.Exists(filePath + "\\" + fileName))
                {
                    File.Delete(filePath + "\\" + fileName);
                }
               FileStream _fileStream = new FileStream(filePath + "\\" + fileName, FileMode.CreateNew, FileAccess.Write);
               StreamWriter sWriter = new StreamWriter(_fileStream);
               foreach (String str in list)
               {
                   sWriter.WriteLine(str);
               }
               sWriter.Flush();
               sWriter.Close();
               _fileStream.Close();
            }
        }
        /// <summary>
        /// Works like the overload above but writes to the given name and never touches the
        /// fileName field. RestoreLog uses this overload.
        /// </summary>
        public void WriteLog(Object obj,String filename)
        {
            if (obj is ArrayList)
            {
                ArrayList list = (ArrayList)obj;
                if (File.Exists(filePath + "\\" + filename))
                {
                    File.Delete(filePath + "\\" + filename);
                }
                FileStream _fileStream = new FileStream(filePath + "\\" + filename, FileMode.CreateNew, FileAccess.Write);
                StreamWriter sWriter = new StreamWriter(_fileStream);
                foreach (String str in list)
                {
                    sWriter.WriteLine(str);
                }
                sWriter.Flush();
                sWriter.Close();
                _fileStream.Close();
            }
        }
        public void deletetlog(Object obj)
        {
            reg = Regedit.obtainRegedit();
            ArrayList clientlist = reg.obtainArrayListClientSocket();
            Socket client = (Socket)obj;
            // ArrayList.IndexOf returns -1 for a socket not in the list, which gives the name
            // "stream-1.txt".
            int index = clientlist.IndexOf(client);
            fileName = "stream" + index+".txt";
            if (File.Exists(filePath + "\\" + fileName))
            {
                File.Delete(filePath + "\\" + fileName);
            }
        }
        public void WriteLog(byte[] tmp,Object objsocket)
        {
            reg = Regedit.obtainRegedit();
            ArrayList clientlist = reg.obtainArrayListClientSocket();
            Socket client = (Socket)objsocket;
            int index = clientlist.IndexOf(client);
            fileName = "stream" + index + ".txt";
            // An existing file is opened for Append, so bytes from repeated calls for one client
            // pile up in arrival order.
            if (File.Exists(filePath + "\\" + fileName))
            {
                FileStream _file = new FileStream(filePath + "\\" + fileName, FileMode.Append, FileAccess.Write);
                BinaryWriter binWriter;
                binWriter = new BinaryWriter(_file);
                binWriter = new BinaryWriter(_file);
                binWriter.Write(tmp);
                binWriter.Flush();
                binWriter.Close();
                _file.Close();
            }
            else
            {
                FileStream _file = new FileStream(filePath + "\\" + fileName, FileMode.CreateNew, FileAccess.Write);
                BinaryWriter binWriter;
                binWriter = new BinaryWriter(_file);
                binWriter = new BinaryWriter(_file);
                binWriter.Write(tmp);
                binWriter.Flush();
                binWriter.Close();
                _file.Close();
            }
        }
        /// <summary>
        /// Decode adds to this list, and RestoreLog clears it after each file so lines never carry
        /// over into the next restorelog file.
        /// </summary>
        private ArrayList klinelist=new ArrayList();
        public void RestoreLog()
        {
            try
            {
               //还原日志
                fileName = "stream*.txt";
                String[] arraypath = Directory.GetFiles(Directory.GetCurrentDirectory(), fileName);
                
                // The output number is the file's position in the GetFiles array, not the number
                // in its stream file name.
                for (int index=0;index<arraypath.Length;index++)
                {
                      fileName = arraypath[index];
                      FileStream _file = new FileStream(arraypath[index], FileMode.Open, FileAccess.Read);
                      BinaryReader binWriter;
                      binWriter = new BinaryReader(_file);
                      byte[] tmp = binWriter.ReadBytes((int)_file.Length);
                      binWriter.Close();
                      _file.Close();
                      int arrayindex = 0;
                      Byte[] context;
                      while (arrayindex + 15 <= tmp.Length)
                      {
                          // Each record is 15 bytes. Only whole records are read; trailing
                          // bytes shorter than a record are skipped.
                          context = new Byte[15];
                          Array.Copy(tmp, arrayindex, context, 0, context.Length);
                          Decode(context);
                          arrayindex = arrayindex + 15;
                      }
                      String _filename = "restorelog" + index + ".txt";
                      WriteLog(klinelist, _filename);
                      klinelist.RemoveRange(0, klinelist.Count);
                }
            }
            catch (Exception e)
            {
                // One failing file ends the loop, so no file after it is restored.
                Console.WriteLine(e.ToString());
            }
        }
        private void Decode(byte[] tmp)
        {
            String time;
            String procentTime;
            String procentValue;
            // Bytes 0, 1, 13 and 14 of a record are not read. The time is printed without padding,
            // so the bytes 9, 5 and 7 give "9:5:7".
            int Hour = tmp[2] & 0xff;
            int Minute = tmp[3] & 0xff;
            int Second = tmp[4] & 0xff;
            time = Hour+":"+Minute+":"+Second;
            // Both counts are little-endian, with the lowest byte first. For example, bytes 9 to
            // 12 holding 0x10, 0, 0, 0 give 16.
            int Value= (tmp[12] & 0xff) << 24 | (tmp[11] & 0xff) << 16 | (tmp[10] & 0xff) << 8 | (tmp[9] & 0xff);
            procentTime = Value.ToString();
            int Value2 = (tmp[8] & 0xff) << 24 | (tmp[7] & 0xff) << 16 | (tmp[6] & 0xff) << 8 | (tmp[5] & 0xff);
            // Value2 is an integer, so "0.0" only adds a zero decimal and 42 becomes "42.0". The
            // line is then "9:5:7,42.0,16": time, bytes 5 to 8, then bytes 9 to 12.
            procentValue = Value2.ToString("0.0");
            klinelist.Add(time+","+procentValue+","+procentTime);
        }
    }
}
