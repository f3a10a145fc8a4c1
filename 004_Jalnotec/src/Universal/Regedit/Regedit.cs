using System;
using System.Collections;

namespace Universal.Regedit
{
	/// <summary>
	/// 暫存區
	/// </summary>
	public class Regedit
	{
		/// <summary>
		/// This is the single shared instance. The constructor is private, so obtainRegedit is the
		/// only way to reach it.
		/// </summary>
		private static Regedit regedit = new Regedit();

		private System.Collections.ArrayList ArrayListLayout = new System.Collections.ArrayList();
		private System.Collections.ArrayList ArrayListPanel = new System.Collections.ArrayList();

		private System.Collections.ArrayList ArrayListServerSocket = new System.Collections.ArrayList();
		private System.Collections.ArrayList ArrayListClientSocket = new System.Collections.ArrayList();
		private System.Collections.ArrayList ArrayListAcceptSocket = new System.Collections.ArrayList();

		private Regedit()
		{
			
		}
	
		/// <summary>
		/// 註冊 Layout 
		/// </summary>
		/// <param name="obj"></param>
		public void RegeditLayout(Object obj)
		{
			ArrayListLayout.Add(obj);
		}

		/// <summary>
		/// 登出 Layout
		/// </summary>
		/// <param name="obj"></param>
		public void UnRegeditLAyout(Object obj)
		{
			// IndexOf and Remove compare with Equals, and Remove takes out only the first matching
			// entry.
			if(ArrayListLayout.IndexOf(obj) != -1)
			{
				ArrayListLayout.Remove(obj);
			}
		}

		/// <summary>
		/// 取得 ArrayListLayout 的陣列
		/// </summary>
		/// <returns></returns>
		public System.Collections.ArrayList obtainArrayListLayout()
		{
			// This returns null rather than an empty list when nothing is registered, so callers
			// must check for null. A non-null result is the live internal list, so changes to it
			// affect the registry.
			if (ArrayListLayout.Count < 1)
				return null;
			else
				return ArrayListLayout;
		}

		/// <summary>
		/// 註冊 ServerSocket
		/// </summary>
		public void RegeditServerSocket(Object obj)
		{
			// Server sockets are not checked for duplicates, so the same object can be registered
			// twice and then needs two unregistrations.
			if (ArrayListServerSocket != null)
				ArrayListServerSocket.Add(obj);
		}

		/// <summary>
		/// 註冊 ClientSocket
		/// </summary>
		/// <param name="obj"></param>
		public void RegeditClientSocket(Object obj)
		{
			if (ArrayListClientSocket != null)
			{
				// Client sockets are kept unique, so a second registration of the same object is
				// ignored.
				if(ArrayListClientSocket.IndexOf(obj) >= 0)
				{
					return;
				}
				ArrayListClientSocket.Add(obj);
			}
		}

		/// <summary>
		/// 登出 ServerSocket
		/// </summary>
		/// <param name="obj"></param>
		public void UnRegeditServerSocket(Object obj)
		{
			if(ArrayListServerSocket.IndexOf(obj) != -1)
			{
				ArrayListServerSocket.Remove(obj);
			}
		}

		/// <summary>
		/// 登出 ClientSocket
		/// </summary>
		/// <param name="obj"></param>
		public void UnRegeditClientSocket(Object obj)
		{
			if(ArrayListClientSocket.IndexOf(obj) != -1)
			{
				ArrayListClientSocket.Remove(obj);
			}
		}


		/// <summary>
		/// 取得 ClientSocket ArrayList
		/// </summary>
		/// <returns></returns>
		public System.Collections.ArrayList obtainArrayListClientSocket()
		{
			if(ArrayListClientSocket.Count < 1)
				return null;
			else
				return ArrayListClientSocket;
		}
		
		/// <summary>
		/// 取得 ServerSocket ArrayList
		/// </summary>
		/// <returns></returns>
		public System.Collections.ArrayList obtainArrayListServerSocket()
		{
			if (ArrayListServerSocket.Count < 1)
				return null;
			else
				return ArrayListServerSocket;
		}
		
		/// <summary>
		/// 註冊 ServerSocket 物件 AcceptSocket 方法
		/// </summary>
		/// <param name="obj"></param>
		public void RegeditAcceptSocket(Object obj)
		{
			// Accept sockets are not checked for duplicates, the same as server sockets.
			if(ArrayListAcceptSocket !=null)
				ArrayListAcceptSocket.Add(obj);
		}

		/// <summary>
		/// 登出 ServerSocket 物件的 AcceptSocket 方法
		/// </summary>
		/// <param name="obj"></param>
		public void UnRegeditAcceptSocket(Object obj)
		{
			if(ArrayListAcceptSocket.IndexOf(obj) != -1)
			{
				ArrayListAcceptSocket.Remove(obj);
			}
		}

		/// <summary>
		/// 取得 ArrayListAcceptSocket ArrayList
		/// </summary>
		/// <returns></returns>
		public System.Collections.ArrayList obtainArrayListAcceptSocket()
		{
			if (ArrayListAcceptSocket.Count < 1)
				return null;
			else
				return ArrayListAcceptSocket;
		}

		/// <summary>
		/// 取得 Regedit 物件
		/// </summary>
		/// <returns></returns>
		public static Regedit obtainRegedit()
		{
			// The field is set by its initializer, so this branch only recreates the instance if
			// the field is ever null.
			if (regedit == null)
				regedit = new Regedit();
			return regedit;
		}
	}
}
