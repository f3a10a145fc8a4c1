/*
 * Holds the period settings for each chart indicator as short arrays and saves the whole object to
 * a binary file with BinaryFormatter. save writes the given instance and replaces any existing
 * file. load reads the file back and returns null when it is missing or cannot be read, so callers
 * need their own fallback. Every instance field is part of the serialized form, including the
 * three drawing flags at the end.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;

namespace TechLine
{
	[Serializable]
	public class TechLineParameter
	{
		/// <summary>
		/// The path is relative, so it resolves against the process's current directory. If the
		/// Data folder does not exist, the FileStream constructor throws and save returns false.
		/// </summary>
		private static string filename = @"Data\techLineParameter.bin";

		#region default

		/// <summary>
		/// These are the values a new instance starts with. No property checks the length or range
		/// of an array that replaces one of these.
		/// </summary>
		internal short[] m_TechLineParameterAvgPrice	 = new short[]{6, 12, 24, 0,0};
		internal short[] m_TechLineParameterAvgVolumn	 = new short[]{6, 12, 24, 0,0};
		internal short[] m_TechLineParameterRSI			 = new short[]{6, 12, 0, 0,0};
		internal short[] m_TechLineParameterRSI2		 = new short[]{6, 12, 0, 0,0};
		internal short[] m_TechLineParameterKD			 = new short[]{9, 9};
		internal short[] m_TechLineParameterMACD		 = new short[]{12, 26, 9};
		internal short[] m_TechLineParameterWilliam		 = new short[]{14};
		internal short[] m_TechLineParameterPSY			 = new short[]{12};
		internal short[] m_TechLineParameterBias		 = new short[]{10};
		internal short[] m_TechLineParameterMTM			 = new short[]{10};
		internal short[] m_TechLineParameterOBV			 = new short[]{10};
		internal short[] m_TechLineParameterAR			 = new short[]{10};
		internal short[] m_TechLineParameterBR			 = new short[]{10};
		internal short[] m_TechLineParameterVR			 = new short[]{10};
		internal short[] m_TechLineParameterDMI			 = new short[]{10};
		internal short[] m_TechLineParameterRSV			 = new short[]{6, 12, 0, 0,0};
		internal short[] m_TechLineParameterBias3_6		 = new short[]{1};

		/// <summary>
		/// These four arrays have no public property, so only code in the same assembly can read or
		/// change them.
		/// </summary>
		internal short[] m_TechLineParameterLon			 = new short[]{1};
		internal short[] m_TechLineParameterStock		 = new short[]{1};
		internal short[] m_TechLineParameterTwf			 = new short[]{1};
		internal short[] m_TechLineParameterPt			 = new short[]{1};

		internal short[] m_TechLineParameterIchimokuKinko = new short[]{9,26,52};
		//boilinger
		internal short[] m_TechLineParameterBollingerBands = new short[]{20,2,2};
		internal short[] m_TechLineParameterBBPercent = new short[]{20};

		#endregion default

		#region property

		/// <summary>
		/// The Category and Description attributes group these properties under one captioned
		/// heading when they are shown in a PropertyGrid. Getters return the stored array itself,
		/// so editing an element changes this object, and setters take whatever array is passed,
		/// null included.
		/// </summary>
		[Category("指標參數")]
		[Description("均價線指標參數")]
		public short[] AvgPrice
		{
			set{ m_TechLineParameterAvgPrice = value;}
			get	 {return m_TechLineParameterAvgPrice;}
		}
		[Category("指標參數")]
		[Description("均量線指標參數") ]
		public short[] AvgVolumn 
		{
			set{ m_TechLineParameterAvgVolumn = value;}
			get  {return m_TechLineParameterAvgVolumn;}
		}
		[Category("指標參數")]
		[Description("RSI指標參數")]
		public short[] RSI
		{
			set{ m_TechLineParameterRSI = value;}
			get  {return m_TechLineParameterRSI;}
		}
		[Category("指標參數")]
		[Description("RSI平滑指標參數") ]
		public short[] RSI2
		{
			set{ m_TechLineParameterRSI2 = value;}
			get{ return m_TechLineParameterRSI2;}
		}
		[Category("指標參數")]
		[Description("KD指標參數")]
		public short[] KD 
		{
			set{ m_TechLineParameterKD = value;}
			get {return m_TechLineParameterKD;}
		}
		[Category("指標參數")]
		[Description("MACD指標參數")]
		public short[] MACD
		{
			set{m_TechLineParameterMACD = value;}
			get {return m_TechLineParameterMACD;}
		}
		[Category("指標參數")]
		[Description("威廉指標參數")]
		public short[] William
		{
			set{m_TechLineParameterWilliam = value;}
			get {return m_TechLineParameterWilliam;}
		}
		[Category("指標參數")]
		[Description("心理線指標參數")]
		public short[] PSY
		{
			set{ m_TechLineParameterPSY = value;}
			get {return m_TechLineParameterPSY;}
		}
		[Category("指標參數")]
		[Description("乖離率指標參數")]
		public short[] Bias
		{
			set{m_TechLineParameterBias = value;}
			get {return m_TechLineParameterBias;}
		}
		[Category("指標參數")]
		[Description("動量指標參數")]
		public short[] MTM
		{
			set{m_TechLineParameterMTM = value;}
			get {return m_TechLineParameterMTM;}
		}
		[Category("指標參數")]
		[Description("OBV指標參數")]
		public short[] OBV
		{
			set{ m_TechLineParameterOBV = value;}
			get {return m_TechLineParameterOBV;}
		}
		[Category("指標參數")]
		[Description("AR指標參數")]
		public short[] AR
		{
			set{ m_TechLineParameterAR = value;}
			get {return m_TechLineParameterAR;}
		}
		[Category("指標參數")]
		[Description("BR指標參數")]
		public short[] BR
		{
			set{m_TechLineParameterBR = value;}
			get {return m_TechLineParameterBR;}
		}
		[Category("指標參數")]
		[Description("VR指標參數")]
		public short[] VR
		{
			set{ m_TechLineParameterVR = value;}
			get {return m_TechLineParameterVR;}
		}
		[Category("指標參數")]
		[Description("DMI指標參數")]
		public short[] DMI
		{
			set{m_TechLineParameterDMI = value;}
			get {return m_TechLineParameterDMI;}
		}
		[Category("指標參數")]
		[Description("RSV指標參數")]
		public short[] RSV
		{
			set{ m_TechLineParameterRSV = value;}
			get {return m_TechLineParameterRSV;}
		}
		[Category("指標參數")]
		[Description("一目均衡指標參數")]
		public short[] IchimokuKinko
		{
			set{m_TechLineParameterIchimokuKinko = value;}
			get {return m_TechLineParameterIchimokuKinko;}
		}
		[Category("指標參數")]
		[Description("Bollinger Bands指標參數")]
		public short[] BollingerBands
		{
			set{m_TechLineParameterBollingerBands = value;}
			get {return m_TechLineParameterBollingerBands;}
		}
		[Category("指標參數")]
		[Description("%BB指標參數")]
		public short[] BBPercents
		{
			set{m_TechLineParameterBBPercent = value;}
			get {return m_TechLineParameterBBPercent;}
		}

		#endregion

		/// <summary>
		/// Restricts deserialization to this one type. Any other type name in the stream raises
		/// SerializationException, which load catches and turns into a null result.
		/// </summary>
		private sealed class TechLineParameterBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Only the full type name is compared and assemblyName is ignored, so a stream
				// that names a different assembly version still binds.
				if (typeName == typeof(TechLineParameter).FullName)
					return typeof(TechLineParameter);
				throw new SerializationException("Unexpected type : " + typeName);
			}
		}

		/// <summary>
		/// Serializes techParam to filename with FileMode.Create, which truncates an existing file.
		/// It returns true on success; on any exception it writes the error to the console and
		/// returns false.
		/// </summary>
		public static bool save(TechLineParameter techParam)
		{
			try
			{
				Stream stream = new FileStream (filename, FileMode.Create);
				BinaryFormatter s = new BinaryFormatter();
				s.Serialize(stream,techParam);
				stream.Close();
				return true;
			}
			catch(Exception e)
			{
				System.Console.WriteLine("techLineParameter.save() Exception : " + e.ToString());
			}
			return false;
		}

		public static TechLineParameter load()
		{
			BinaryFormatter formatter = null;
			FileStream fs = null;
			TechLineParameter techLinePrm = null;

			try{
				fs = new FileStream (filename, FileMode.Open);
				formatter = new BinaryFormatter();
				// The binder must be set before Deserialize so that every type lookup goes through
				// it.
				formatter.Binder = new TechLineParameterBinder();
				techLinePrm = (TechLineParameter)formatter.Deserialize(fs);
				return techLinePrm;
			}
			catch(Exception e){
				System.Console.WriteLine( "TechLineParameter.load() Exception : \t" + e.ToString());
			}
			finally{
				if(fs != null)
					fs.Close();
			}
			// This line is reached only after an exception, because the try block returns on
			// success; the finally block has already closed the file.
			return null;
		}


		/// <summary>
		/// ToolBarControl writes these checkbox states on each toggle. When one is false,
		/// LoadParamter falls back to the shared TechLineControl flag instead.
		/// </summary>
		public bool isAvgLineDraw = false;
		public bool isIchimokuKinkoHyoDraw = false;
		public bool isBollingerBandsDraw = false;
	}
}
