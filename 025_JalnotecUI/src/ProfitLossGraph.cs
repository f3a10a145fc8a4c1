/*
 * Plots a profit-and-loss curve over evenly spaced prices as a custom-drawn Windows Forms control,
 * shading gain and loss areas and marking the prices where the curve crosses zero. ProcessData
 * stores the rows. InitializeObject trims them to the range worth showing and turns them into
 * pixel points, grid labels and a zero line, then CreateBreakBlock splits the curve into colored
 * polygon vertices, baseline dividers and breakeven points. OnPaint runs drawGraph, which paints
 * from those shared fields, caches the result as LastBitmap and adds a spot-price overlay through
 * SetSpotPrice. The mouse handlers redraw from the cached bitmaps to highlight breakeven markers
 * and let one be dragged onto a candidate, raising ChangePloyEvent with that candidate's id.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalnotec.UI
{
	/// <summary>
	/// ProfitLossGraph 的摘要描述。
	/// </summary>
	public class ProfitLossGraph : System.Windows.Forms.Control
	{
		#region Private Member

		private Pen SpotPricePen = new  Pen(Color.White,0.5f);
		private Pen BackFramePen = new  Pen(Color.White,2f);
		/// <summary>
		/// Both arrow pens get ArrowAnchor caps on each end in InitializeObject, so the spans drawn
		/// between baseline dividers show as double-headed arrows.
		/// </summary>
		private Pen arrawWinPen = new Pen(Color.FromArgb(254,13,0),1f );
		private Pen arrawLossPen = new  Pen(Color.FromArgb(1,0,252),1f );
		private Pen VerticalPen = new  Pen(Color.FromArgb(200,72,72,72),0.5f);
		private Pen HorizontalPen = new  Pen(Color.FromArgb(200,72,72,72),0.5f);
		private Pen BreakPointPen = new  Pen(Color.Gray,0.5f );
		private Pen BreakPointPenHighlight = new  Pen(Color.White,0.5f );
		private Pen PriceWavePen = new  Pen(Color.FromArgb(255,242,0),1f );

		private SolidBrush ContentBursh = new  SolidBrush(Color.White);
		private SolidBrush SpotPriceBursh = new  SolidBrush(Color.White);
		private SolidBrush HorizontalLineTextBursh = new  SolidBrush(Color.White);
		private SolidBrush BreakPointBursh = new  SolidBrush(Color.Gray);
		private SolidBrush BreakPointBurshHighlight = new  SolidBrush(Color.White);
		private SolidBrush arrawWinBursh = new  SolidBrush(Color.Red);
		private SolidBrush arrawLossBursh = new  SolidBrush(Color.White);
		/// <summary>
		/// The area brushes have alpha 178, and drawGraph fills after drawing the grid, so grid
		/// lines stay visible through the shading.
		/// </summary>
		private SolidBrush WinAreaBrush = new  SolidBrush(Color.FromArgb(178,255,28,0));
		private SolidBrush LossAreaBrush = new  SolidBrush(Color.FromArgb(178,1,0,78));
		private SolidBrush BrushPricePoint= new  SolidBrush(Color.FromArgb(255,242,0));
		private SolidBrush BrushWinPrice= new  SolidBrush(Color.FromArgb(249,153,157));
		private SolidBrush BrushLossPrice= new  SolidBrush(Color.FromArgb(196,223,155));

		/// <summary>
		/// Default layout in pixels. OnSizeChanged recomputes width, height and row step, but only
		/// InitializeObject turns them into points, so a resize takes effect at the next
		/// ProcessData.
		/// </summary>
		private int GraphLeft =50;
		private int GraphTop =10;
		private int GraphWidth =400;
		private int GraphHeight=200;
		/// <summary>
		/// Ten horizontal grid rows, HorizonalStep pixels apart; InitializeObject places the zero
		/// line on one of rows 3 to 8.
		/// </summary>
		private int HorizonalCount=10;
		private int HorizonalStep =20;
		private int VerticalStep = 20;
		private Font smallFont = new  Font("新細明體",9);
		private Font smallFont2 = new  Font("新細明體",10);
		private Font smallFont3 = new Font("新細明體",11);
		private Font smallFont4 = new Font("新細明體",14);
		/// <summary>
		/// Each row is [price, P&amp;L value], and prices are assumed to rise by a constant gap,
		/// because indices are later derived as (price - first price) / gap. InitializeObject
		/// replaces this with a trimmed copy.
		/// </summary>
		private float[,] arrayPrice ;
		/// <summary>
		/// Pixel position of each row on the curve, in row order.
		/// </summary>
		private Point[]  LinePoints ;
		/// <summary>
		/// Same rows in unscaled units: X is i * gap + GraphLeft and Y is Origin.Y minus the
		/// truncated P&amp;L, so crossings interpolated from them come out in price units rather
		/// than pixels.
		/// </summary>
		private RealPoint[] RealLinePoints;
		private Point[,] VericalPoints ;
		private Point[,] HorizontalPoints;
		private float[] arrayContractPrice;
		/// <summary>
		/// Axis label for each grid row: (zero-row index - row) * HorizonalPriceStep, so the zero
		/// row reads 0, rows above are positive and rows below negative.
		/// </summary>
		private int[] arrayOwnPrice;
		private float OrderContractPrice;
	
		/// <summary>
		/// Largest and smallest P&amp;L in the trimmed rows and the price where each occurs; reset
		/// at the start of each analysis.
		/// </summary>
		private float maxContract = float.MinValue;
		private float maxPrice = float.MinValue;
		private float minContract = float.MaxValue;
		private float minPrice = float.MaxValue;

		private GraphStyle graphStyle ;
		private int HorizonalPriceStep;
		/// <summary>
		/// P&amp;L units per vertical pixel; a row's pixel Y is Origin.Y - P&amp;L /
		/// EachYPointPrice.
		/// </summary>
		private float EachYPointPrice ;
		/// <summary>
		/// Left end of the zero P&amp;L line; everything with a smaller Y is gain (red) and a
		/// larger Y is loss (blue).
		/// </summary>
		private Point Origin;
		private int MaxPriceRange;
		private Point MaxPricePoint ;
		private Point MinPricePoint ;
		/// <summary>
		/// Screen capture of the fully drawn graph without the spot marker; the mouse handlers
		/// restore from it, and they do nothing while it is null.
		/// </summary>
		private Bitmap LastBitmap;
		/// <summary>
		/// Capture taken after the spot marker is drawn; when present, ReflashBackImage prefers it
		/// over LastBitmap.
		/// </summary>
		private Bitmap BitmapWithSpotPrice; 
		private float mSpotPrice;
		private Point SpotPricePoint;
		/// <summary>
		/// Price difference between the first two rows, used as the constant spacing for every
		/// price-to-pixel conversion.
		/// </summary>
		private float mStrikePriceGap;
		private string mFloatFormat;
		/// <summary>
		/// Markers on the baseline (Height - 30) at the first price, each breakeven and the last
		/// price; drawGraph draws an arrow between each consecutive pair, labeled with their price
		/// difference.
		/// </summary>
		private ArrayList Divides=new ArrayList();
		/// <summary>
		/// Polygon vertices in drawing order, each tagged Red for gain or Blue for loss; drawGraph
		/// fills each run of one color as one polygon.
		/// </summary>
		private ArrayList ArrayBlock = new ArrayList();

		/// <summary>
		/// One entry per zero crossing, holding the interpolated breakeven price; rebuilt by every
		/// CreateBreakBlock call.
		/// </summary>
		public ArrayList ArrayBreakeven = new ArrayList();

		/// <summary>
		/// Hit rectangles of the "B" markers along the top edge, appended by drawGraph and the
		/// top-strip hover, and searched by OnMouseDown.
		/// </summary>
		private ArrayList ArrayBreakevenLandmark= new ArrayList();
		/// <summary>
		/// ShowBreakEven is true while the markers are highlighted by hovering in the top strip;
		/// the two Moving flags record which marker a left-button drag started on.
		/// </summary>
		private bool ShowBreakEven=false;
		private bool MovingWinBreakeven=false;
		private bool MovingLossBreakeven=false;
		/// <summary>
		/// Candidate rows of [id, price]; InitializeObject converts them to 10x10 rectangles on the
		/// zero line, which mouse-up hit-tests to choose an id.
		/// </summary>
		private float[,] OtherWinBreakeven=null;
		private float[,] OtherLossBreakeven=null;
		private Rectangle[] OtherWinBreakevenPoint=null;
		private Rectangle[] OtherLossBreakevenPoint=null;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Receives the id from column 0 of the candidate row the dragged marker was dropped on.
		/// </summary>
		public delegate void ChangePloyHandler(int Namelist);

		public event ChangePloyHandler ChangePloyEvent;


		#endregion

		#region Move BreakEven
		/// <summary>
		/// Only updates layout numbers; curve, grid and breakeven points keep their old pixels
		/// until InitializeObject runs again through ProcessData.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			GraphWidth=Width-GraphLeft;
			GraphHeight=Height-30;
			HorizonalStep =GraphHeight/HorizonalCount;
		}

		#endregion

		#region Public Property

		/// <summary>
		/// 標準價
		/// </summary>
		public float SpotPrice 
		{
			get 
			{
				return mSpotPrice;
			}
			// Only stores the value; positioning and drawing the marker happen in SetSpotPrice,
			// which drawGraph calls on every paint while the value is positive.
			set 
			{
				mSpotPrice =value;
			}
		}
		/// <summary>
		/// 獲利區顏色
		/// </summary>
		public Color WinAreaColor 
		{
			set 
			{
				WinAreaBrush.Color = value;
			}
		}
		/// <summary>
		/// Like the other color setters here, this changes a shared pen or brush in place, and
		/// nothing is redrawn until the next paint.
		/// </summary>
		public Color LossAreaColor 
		{
			set 
			{ 
	
				LossAreaBrush.Color=value;
			}
		}
		public Color EachPricePointColor 
		{
			set 
			{
				BrushPricePoint.Color  = value;
			}
		}
		public Color WinPriceTextColor 
		{
			set 
			{
				BrushWinPrice.Color  = value;
			}
		}
		public Color LossPriceTextColor 
		{
			set 
			{
				BrushLossPrice.Color = value;
			}
		}
		public Color HorizontalLineTextColor 
		{
			set 
			{
				HorizontalLineTextBursh.Color = value;
			}
		}
		public Color BackFrameLineColor 
		{
			set 
			{
				BackFramePen.Color = value;
			}
		}
		public Color PriceWaveLineColor 
		{
			set 
			{
				PriceWavePen.Color = value;
			}
		}

		public Color BreakPointLineColor 
		{
			set 
			{
				BreakPointPen.Color = value;
			}
		}

		public Color BreakPointTextColor 
		{
			set 
			{
				BreakPointBursh.Color = value;
			}
		}
		public Color SpotPriceLineColor 
		{
			set 
			{
				SpotPricePen.Color = value;
			}
		}
	
		public Color SpotPriceTextColor 
		{
			set 
			{
				SpotPriceBursh.Color = value;
			}
		}
		public Color ContentColor 
		{
			set 
			{
				ContentBursh.Color = value;
			}
		}
		public Color VerticalBackLineColor 
		{
			set
			{
				VerticalPen.Color=value;
			}
		}
		public Color HorizontalBackLineColor 
		{
			set 
			{
				HorizontalPen.Color = value;
			}
		}
		public Color ArrawWinLineColor 
		{
			set 
			{
				arrawWinPen.Color = value;
			}
		}
		public Color ArrawWinTextColor 
		{
			set 
			{
				arrawWinBursh.Color = value;
			}
		}
		public Color ArrawLossLineColor 
		{
			set 
			{
				arrawLossPen.Color = value;
			}
		}
		public Color ArrawLossTextColor 
		{
			set 
			{
				arrawLossBursh.Color = value;
			}
		}
	
		#endregion

		#region Initialize

		/// <summary>
		/// Initializes a new instance of the <see cref="ProfitLossGraph"/> class.
		/// </summary>
		public ProfitLossGraph()
		{
			// Creates the component container that Dispose releases.
			InitializeComponent();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ProfitLossGraph"/> class.
		/// </summary>
		/// <param name="priceArray">The price array.</param>
		/// <param name="orderContractPrice">The order contract price.</param>
		/// <param name="style">The style.</param>
		public ProfitLossGraph(float[,] priceArray,float orderContractPrice,GraphStyle style):this()
		{
			// Geometry is computed here with the default layout sizes, since the control has not
			// been sized yet; mFloatFormat is set only by ProcessData and stays null on this path.
			arrayPrice = priceArray;
			OrderContractPrice =orderContractPrice;
			graphStyle = style;
			InitializeObject();
		}

		/// <summary>
		/// Initializes the object.
		/// </summary>
		private void InitializeObject() 
		{

			// Needs at least two rows (Length counts both columns) and a nonzero first price;
			// otherwise all derived fields keep their previous values.
			if(arrayPrice.Length<=2) return;
			if(arrayPrice[0,0]==0) return;

			#region Cut Area
			// Sign state for crossing detection: 1 when the P&L is zero or positive, 2 when it is
			// negative.
			int start=0;
			if(arrayPrice[0,1]>=0) 
			{
			start=1;
			}else 
			{
			start =2;
			}
			
			// Example: prices 7000, 7100, 7200 give a gap of 100.
			mStrikePriceGap = arrayPrice[1,0]-arrayPrice[0,0];
			ArrayList Gobackward = new ArrayList();
			// Records the price of each row where the sign flips relative to the row before, so
			// Gobackward holds the first row after every crossing, in order.
			for(int i=1;i<arrayPrice.GetLength(0);i++) 
			{
				if(arrayPrice[i,1]>=0) 
				{
					if(start==2) 
					{
						Gobackward.Add(arrayPrice[i,0]);
						start =1;
					}
				}else {
					if(start==1) 
					{
						Gobackward.Add(arrayPrice[i,0]);
						start =2;
					}
				}
			}


			ArrayList CutArray=new ArrayList();
			// With crossings, keeps rows from seven gaps below the first crossing to seven gaps
			// above the last; with gap 100 and crossings at 7300 and 7800, rows 6600 to 8500
			// survive.
			if(Gobackward.Count>0)
			{
				float minIndex = Convert.ToSingle(Gobackward[0]);
				float maxIndex = Convert.ToSingle(Gobackward[Gobackward.Count-1]);
				if(Gobackward.Count==1) 
				{
					minIndex -= 7*mStrikePriceGap;
					maxIndex += 7*mStrikePriceGap;

				}else {
					minIndex -= 7*mStrikePriceGap;
					maxIndex += 7*mStrikePriceGap;
				}
				for(int i=0;i<arrayPrice.GetLength(0);i++) 
				{
					if(arrayPrice[i,0]>=minIndex&&arrayPrice[i,0]<=maxIndex)
					{
						CutArray.Add(arrayPrice[i,0]);
						CutArray.Add(arrayPrice[i,1]);
					}
				}
			}else {
				// No crossing: pmax becomes the price of the first nonzero row, and pmin/tmin
				// follow the row whose value is closest to zero (lowest when the first value is
				// positive, highest when negative, the later row winning ties).
				float pmax=0;
				float pmin=0;
				float tmax=0;
				float tmin=0;

				for(int i=0;i<arrayPrice.Length/2;i++) 
				{
					if(arrayPrice[i,1]!=0&&tmax==0)
					{
						pmax=arrayPrice[i,0];
						pmin=arrayPrice[i,0];
						tmax=arrayPrice[i,1];
						tmin=arrayPrice[i,1];
					}
					else if(arrayPrice[i,1]!=0&&tmax>0) 
					{
						if(tmin>=arrayPrice[i,1]) 
						{
							pmin=arrayPrice[i,0];
							tmin=arrayPrice[i,1];
						}
							
					}else if(arrayPrice[i,1]!=0&&tmax<0) 
					{
						if(tmin<=arrayPrice[i,1])
						{
							pmin=arrayPrice[i,0];
							tmin=arrayPrice[i,1];
						}
					}
				}

				// No usable nonzero row. Length/4 is the middle row index; with 20 rows it is 10,
				// so rows 7 to 12 are kept, and with fewer than 12 rows every row is kept.
				if(pmax==0) 
				{
					int index = arrayPrice.Length/4;

					if(index>=3&&arrayPrice.Length/4>=6) 
					{
						for(int i=index-3;i<index+3;i++) 
						{
							CutArray.Add(arrayPrice[i,0]);
							CutArray.Add(arrayPrice[i,1]);
						}
					}else {
						for(int i=0;i<arrayPrice.Length/2;i++) 
						{
							CutArray.Add(arrayPrice[i,0]);
							CutArray.Add(arrayPrice[i,1]);
						}
					}
				}else {
					// Keeps the span from two gaps before the first nonzero row to two gaps after
					// the row closest to zero; if pmin is below pmax the window is empty.
					float minIndex =pmax - 2*mStrikePriceGap;
					float maxIndex =pmin + 2*mStrikePriceGap;
				
					for(int i=0;i<arrayPrice.Length/2;i++ ) 
					{
						if(arrayPrice[i,0]>=minIndex && arrayPrice[i,0] <=maxIndex)
						{
							CutArray.Add(arrayPrice[i,0]);
							CutArray.Add(arrayPrice[i,1]);
						}
					}
				}


			}
			
			
			// The ArrayList holds boxed floats in price, value pairs; they are unboxed back into a
			// new two-column array that replaces arrayPrice.
			float[,] cutPrice = new float[CutArray.Count/2,2];
			for(int i= 0 ;i<CutArray.Count/2 ;i++ ) 
			{
				cutPrice[i,0] = (float)CutArray[i*2] ;
				cutPrice[i,1] = (float)CutArray[i*2+1] ;
			}
			arrayPrice =new float[ cutPrice.Length/2,2];
			for(int i= 0 ;i<cutPrice.Length/2 ;i++ ) 
			{
				arrayPrice[i,0] =  cutPrice[i,0];
				arrayPrice[i,1] =  cutPrice[i,1];
			}

			#endregion

			#region Initial analyze
			// Reset so results from the previous data set cannot win the comparisons.
			maxContract = float.MinValue;
			maxPrice = float.MinValue;
			minContract = float.MaxValue;
			minPrice = float.MaxValue;

			for(int i=0;i<arrayPrice.Length/2;i++ ) 
			{

				if(arrayPrice[i,1]>maxPrice) 
				{
					maxContract = arrayPrice[i,0];
					maxPrice =  arrayPrice[i,1];
				}else if(arrayPrice[i,1]==maxPrice) 
				{
					// On a tie, an interior row takes over only when the row before has the same
					// value and the row after differs, so a flat top or bottom is labeled at the
					// last row of the plateau.
					if(i!=0&&i!=arrayPrice.Length/2-1&&arrayPrice[i-1,1]==maxPrice&&arrayPrice[i+1,1]!=maxPrice)
					{
						maxContract = arrayPrice[i,0];
						maxPrice =  arrayPrice[i,1];
					}
				}


					if(arrayPrice[i,1]<minPrice) 
					{
						minContract = arrayPrice[i,0];
						minPrice =  arrayPrice[i,1];
					}else if(arrayPrice[i,1]==minPrice)
					{
						if(i!=0&&i!=arrayPrice.Length/2-1&&arrayPrice[i-1,1]==minPrice&&arrayPrice[i+1,1]!=minPrice)
						{
							minContract = arrayPrice[i,0];
							minPrice =  arrayPrice[i,1];
						}
					}

			}
			arrayOwnPrice = new int[HorizonalCount];

			// Picks the grid row for the zero line from the share of range above zero, clamped to
			// 3..8. Example: max 3000, min -1000 gives 27000/4000 = 6.75, rounded to 7, minus 1 =
			// 6. If max and min are both zero the division yields NaN and Convert.ToInt32 throws.
			int value = Convert.ToInt32(9*maxPrice/( Math.Abs(maxPrice)+Math.Abs(minPrice)))-1;
			if(value>=9) value =8;
			if(value<=3) value = 3;

			// With the default GraphTop 10 and step 20, row 6 puts the zero line at Y 130.
			Origin = new Point(GraphLeft,value*HorizonalStep+GraphTop);
			#endregion

			// One grid row covers a fifth of the P&L range; above 1000 it is rounded down to a
			// multiple of 500. Example: range 7300 gives 1460, rounded to 1000; range 2000 gives
			// 400.
			MaxPriceRange = Convert.ToInt32(maxPrice - minPrice);
			HorizonalPriceStep = MaxPriceRange/(HorizonalCount-5);
			if(HorizonalPriceStep >1000) HorizonalPriceStep = HorizonalPriceStep/500*500;
			
			// Floating-point division, so EachYPointPrice keeps fractional P&L units per pixel
			// when HorizonalPriceStep is smaller than HorizonalStep.
			EachYPointPrice = (float)HorizonalPriceStep/HorizonalStep ;

			HorizontalPoints = new  Point[HorizonalCount,2];
			arrayOwnPrice = new int[HorizonalCount];
			// Example: zero row 3 and step 400 label the rows 1200, 800, 400, 0, -400, down to
			// -2400.
			for(int i=0;i<HorizonalCount ;i++ ) 
			{
				HorizontalPoints[i,0] = new Point(GraphLeft,i*HorizonalStep+GraphTop);
				HorizontalPoints[i,1]= new Point(GraphLeft+GraphWidth,i*HorizonalStep+GraphTop);
				arrayOwnPrice[i] = (value-i)*HorizonalPriceStep;
			}

			VericalPoints  = new Point [arrayPrice.Length/2,2];
			arrayContractPrice = new float[arrayPrice.Length/2];
			// Integer division spreads the rows across the width; with 400 pixels and 30 rows the
			// step is 13 and the last 10 pixels stay empty.
			VerticalStep = GraphWidth/(arrayPrice.Length/2) ;

			float[] tempReal = new float[arrayPrice.Length/2];;
			for(int i=0;i<VericalPoints.Length/2;i++ ) 
			{
				VericalPoints[i,0] = new Point(i*VerticalStep+GraphLeft,GraphTop );
				VericalPoints[i,1] = new Point(i*VerticalStep+GraphLeft,GraphTop +GraphHeight);
				arrayContractPrice[i] = arrayPrice[i,0] ;
				// Row position in price units, offset by GraphLeft so RealLinePoints X values line
				// up with the same offset.
				tempReal[i] = i* mStrikePriceGap+GraphLeft ;
			}

			LinePoints= new  Point[arrayPrice.Length/2];
			RealLinePoints = new RealPoint[arrayPrice.Length/2];
			for(int i=0;i<LinePoints.Length ;i ++ ) 
			{
				// A value within one pixel of the zero line is pushed to exactly one pixel off it.
				// With Origin.Y 70, 70.4 becomes 71 instead of truncating to 70, so a small loss
				// is not treated as zero by CreateBreakBlock.
				float num = Origin.Y - (float)arrayPrice[i,1]/(float)EachYPointPrice ;
				if(num>Origin.Y&&num<Origin.Y+1) 
				{
					num=Origin.Y+1;
				}else if(num<Origin.Y&&num>Origin.Y-1) 
				{
					num = Origin.Y-1;
				}
				LinePoints[i] = new Point(VericalPoints[i,0].X, (int)num);
				// The Y keeps the P&L unscaled, so only differences from Origin.Y matter when
				// interpolating breakevens.
				RealLinePoints[i]=new RealPoint(tempReal[i],Origin.Y - (int)arrayPrice[i,1]);
			}

			// Labels the extreme only when it lies inside the range, not on the first or last row.
			// The index comes from the price offset over the gap, and the label sits 2 pixels
			// right of and 13 above the point; the minimum label sits 2 below.
			if(maxContract!=arrayContractPrice[0] && maxContract!=arrayContractPrice[arrayContractPrice.Length-1])
			{
				int i = (int)((maxContract-arrayContractPrice[0])/mStrikePriceGap);
				MaxPricePoint = new Point(VericalPoints[i,0].X+2, Origin.Y - (int)(arrayPrice[i,1]/EachYPointPrice ) -13  );
			}else
			{
				// X of 0 tells drawGraph to skip this label.
				MaxPricePoint = new Point(0,0);
			}
			if(minContract!=arrayContractPrice[0] && minContract!=arrayContractPrice[arrayContractPrice.Length-1])
			{
				int i = (int) ((minContract-arrayContractPrice[0])/mStrikePriceGap);
				MinPricePoint =  new Point(VericalPoints[i,0].X+2, Origin.Y - (int)(arrayPrice[i,1]/EachYPointPrice )+2  );
			}else 
			{
				MinPricePoint = new Point(0,0);
			}
			


			arrawWinPen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
			arrawWinPen.EndCap =System.Drawing.Drawing2D.LineCap.ArrowAnchor ;
			arrawLossPen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
			arrawLossPen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
			
			// Must run after LinePoints and RealLinePoints are filled, since it reads both.
			CreateBreakBlock();
			// Candidates are converted only when InputOtherWinBreakeven or InputOtherLossBreakeven
			// was called before this run. Rows with id 0, or that fall left of the axis, keep
			// empty default rectangles, which Rectangle.Contains never matches.
			if(OtherWinBreakeven!=null) 
			{
				OtherWinBreakevenPoint =new Rectangle[OtherWinBreakeven.Length/2];
				for(int i=0;i<OtherWinBreakevenPoint.Length;i++ ) 
				{
					if(OtherWinBreakeven[i,0]!=0)
					{
						// Maps a price to a pixel X. Example: first price 7000, gap 100 and
						// VerticalStep 20 map 7250 to 250 / 5 + 50 = 100.
						int x = (int)((OtherWinBreakeven[i,1]-arrayPrice[0,0])/(mStrikePriceGap/VerticalStep)+GraphLeft);
						if(x>Origin.X)  OtherWinBreakevenPoint[i]=new Rectangle(x-5,Origin.Y-5,10,10);
					}
				}
			}
			if(OtherLossBreakeven!=null) 
			{
				OtherLossBreakevenPoint =new Rectangle[OtherLossBreakeven.Length/2];
				for(int i=0;i<OtherLossBreakevenPoint.Length;i++ ) 
				{
					if(OtherLossBreakeven[i,0]!=0)
					{
						int x = (int)((OtherLossBreakeven[i,1]-arrayPrice[0,0])/(mStrikePriceGap/VerticalStep)+GraphLeft);
						if(x>Origin.X)  OtherLossBreakevenPoint[i]=new Rectangle(x-5,Origin.Y-5,10,10);
					}
				}
			}

		}
		/// <summary>
		/// Creates the break block.
		/// </summary>
		private void CreateBreakBlock () 
		{
			// All three lists are rebuilt from scratch from LinePoints and RealLinePoints.
			Divides.Clear();
			ArrayBlock.Clear();
			ArrayBreakeven.Clear();

			// Start of the current shaded region on the zero line; each polygon is closed back to
			// it, and it moves to every crossing.
			Point prePoint = Origin ;
			DivideObject aDivide ;
			aDivide = new DivideObject();
			aDivide.DividePoint =new Point(Origin.X,Origin.Y);
			// Opens the first region with the origin and the point above or below it at the first
			// row, colored by the first value's side; blue when below the zero line.
			if(LinePoints[0].Y>Origin.Y)
			{
				aDivide.LineColor = Color.Blue;
			}else 
			{
				aDivide.LineColor = Color.Red;
			}
			ArrayBlock.Add(aDivide);

			aDivide = new DivideObject();
			aDivide.DividePoint = new Point(Origin.X,LinePoints[0].Y);
			if(LinePoints[0].Y>Origin.Y)
			{
				aDivide.LineColor = Color.Blue;
			}else 
			{
				aDivide.LineColor = Color.Red;
			}
			ArrayBlock.Add(aDivide);

			// First baseline divider carries the first price, so the first arrow measures from
			// there to the first breakeven.
			aDivide = new DivideObject();
			aDivide.DividePoint =new Point(Origin.X,Height-30);
			aDivide.DivideString = arrayPrice[0,0];
			if(LinePoints[0].Y>Origin.Y)
			{
				aDivide.LineColor = Color.Blue;
			}else 
			{
				aDivide.LineColor = Color.Red;
			}
			Divides.Add(aDivide);
			// Each row either extends the current region or crosses the zero line. A crossing
			// closes the old polygon (previous point, crossing, prePoint), opens the new one
			// (crossing, current point), adds a baseline divider and records a breakeven.
			for(int i=1;i<LinePoints.Length;i++ ) 
			{
				if(LinePoints[i].Y<Origin.Y) 
				{
					if(LinePoints[i-1].Y>Origin.Y) 
					{
						// Linear interpolation: |prevY - Origin.Y| divided by the slope |dy|/|dx|
						// is the horizontal distance from the previous point to where the segment
						// meets the zero line.
						int X = (int)(Math.Abs(LinePoints[i-1].Y-Origin.Y)/Math.Tan(Math.Atan2(Math.Abs(LinePoints[i-1].Y-LinePoints[i].Y),Math.Abs(LinePoints[i-1].X-LinePoints[i].X))))+LinePoints[i-1].X;
						// Same interpolation on the unscaled points, giving the crossing in price
						// units.
						float XXX = (float)(Math.Abs(RealLinePoints[i-1].Y-Origin.Y)/Math.Tan(Math.Atan2(Math.Abs(RealLinePoints[i-1].Y-RealLinePoints[i].Y),Math.Abs(RealLinePoints[i-1].X-RealLinePoints[i].X))))+RealLinePoints[i-1].X;
						aDivide = new DivideObject();
						aDivide.DividePoint = LinePoints[i-1];
						aDivide.LineColor = Color.Blue;
						ArrayBlock.Add(aDivide);

						aDivide = new DivideObject();
						aDivide.DividePoint =new  Point(X,Origin.Y);
						aDivide.LineColor = Color.Blue;
						ArrayBlock.Add(aDivide);

						aDivide = new DivideObject();
						aDivide.DividePoint = prePoint;
						aDivide.LineColor = Color.Blue;
						ArrayBlock.Add(aDivide);

						aDivide = new DivideObject();
						aDivide.DividePoint = new Point(X,Origin.Y);
						aDivide.LineColor = Color.Red;
						ArrayBlock.Add(aDivide);

						aDivide = new DivideObject();
						aDivide.DividePoint = LinePoints[i];
						aDivide.LineColor = Color.Red;
						ArrayBlock.Add(aDivide);

						// Breakeven = previous price + offset, truncated to two decimals. Example:
						// values -300 at 7000 and +200 at 7100 give offset 300 * 100 / 500 = 60,
						// so 7060.
						float meterXY =GiveupFloatPoints(XXX - (float)RealLinePoints[i-1].X +(float)arrayContractPrice[i-1],2) ;
						aDivide = new DivideObject();
						aDivide.DividePoint =new Point(X,Height-30) ;
						aDivide.DivideString = meterXY;
						aDivide.LineColor = Color.Blue;
						Divides.Add(aDivide);

						DivideObject DataPointOnR = new DivideObject();
						// Breakeven from a loss to a gain is anchored 10 pixels below the zero
						// line; a gain-to-loss one sits 15 above.
						DataPointOnR.DividePoint = new Point(X,Origin.Y+10);
						DataPointOnR.DivideString = meterXY;
						ArrayBreakeven.Add(DataPointOnR);

						prePoint = new Point(X,Origin.Y);
					}else 
					{
						aDivide = new DivideObject();
						aDivide.DividePoint = LinePoints[i];
						aDivide.LineColor =Color.Red ;
						ArrayBlock.Add(aDivide);
					}
				}else if(LinePoints[i].Y>Origin.Y) 
				{
					if(LinePoints[i-1].Y<Origin.Y) 
					{
						// Mirror of the branch above, for a gain turning into a loss: red closes
						// and blue opens.
						int X = (int)(Math.Abs(LinePoints[i-1].Y-Origin.Y)/Math.Tan(Math.Atan2(Math.Abs(LinePoints[i-1].Y-LinePoints[i].Y),Math.Abs(LinePoints[i-1].X-LinePoints[i].X))))+LinePoints[i-1].X;
						float XXX = (float)(Math.Abs(RealLinePoints[i-1].Y-Origin.Y)/Math.Tan(Math.Atan2(Math.Abs(RealLinePoints[i-1].Y-RealLinePoints[i].Y),Math.Abs(RealLinePoints[i-1].X-RealLinePoints[i].X))))+RealLinePoints[i-1].X;
						aDivide = new DivideObject();
						aDivide.DividePoint = LinePoints[i-1];
						aDivide.LineColor = Color.Red;
						ArrayBlock.Add(aDivide);

						aDivide = new DivideObject();
						aDivide.DividePoint = new Point(X,Origin.Y);
						aDivide.LineColor = Color.Red;
						ArrayBlock.Add(aDivide);
				
						aDivide = new DivideObject();
						aDivide.DividePoint =prePoint;
						aDivide.LineColor = Color.Red;
						ArrayBlock.Add(aDivide);

						aDivide = new DivideObject();
						aDivide.DividePoint = new Point(X,Origin.Y);
						aDivide.LineColor = Color.Blue;
						ArrayBlock.Add(aDivide);

						aDivide = new DivideObject();
						aDivide.DividePoint = LinePoints[i];
						aDivide.LineColor = Color.Blue;
						ArrayBlock.Add(aDivide);


						float meterXY = GiveupFloatPoints(XXX - (float)RealLinePoints[i-1].X +(float)arrayContractPrice[i-1],2);
						aDivide = new DivideObject();
						aDivide.DividePoint =new Point(X,Height-30) ;
						aDivide.DivideString = meterXY;
						aDivide.LineColor =Color.Red ;
						Divides.Add(aDivide);

						DivideObject DataPointOnR = new DivideObject();
						DataPointOnR.DividePoint = new Point(X,Origin.Y-15);
						DataPointOnR.DivideString = meterXY;
						ArrayBreakeven.Add(DataPointOnR);

						prePoint = new Point(X,Origin.Y);
					}else 
					{
						aDivide = new DivideObject();
						aDivide.DividePoint = LinePoints[i];
						aDivide.LineColor = Color.Blue;
						ArrayBlock.Add(aDivide);
					}
					
				}else {
					// Current point lies exactly on the zero line. If the previous point was off
					// it, the interpolated X equals the current X, the region on the previous side
					// is closed there, and the breakeven is recorded at the current point.
					if(LinePoints[i-1].Y!=LinePoints[i].Y) 
					{
						int X = (int)(Math.Abs(LinePoints[i-1].Y-Origin.Y)/Math.Tan(Math.Atan2(Math.Abs(LinePoints[i-1].Y-LinePoints[i].Y),Math.Abs(LinePoints[i-1].X-LinePoints[i].X))))+LinePoints[i-1].X;
						float XXX = (float)(Math.Abs(RealLinePoints[i-1].Y-Origin.Y)/Math.Tan(Math.Atan2(Math.Abs(RealLinePoints[i-1].Y-RealLinePoints[i].Y),Math.Abs(RealLinePoints[i-1].X-RealLinePoints[i].X))))+RealLinePoints[i-1].X;
						float meterXY = GiveupFloatPoints(XXX - (float)RealLinePoints[i-1].X +(float)arrayContractPrice[i-1],2);

						if(LinePoints[i-1].Y<Origin.Y) 
						{
							aDivide = new DivideObject();
							aDivide.DividePoint = LinePoints[i-1];
							aDivide.LineColor =Color.Red;
							ArrayBlock.Add(aDivide);

							aDivide = new DivideObject();
							aDivide.DividePoint = LinePoints[i];
							aDivide.LineColor = Color.Red;
							ArrayBlock.Add(aDivide);

							aDivide=new DivideObject();
							aDivide.DividePoint = prePoint;
							aDivide.LineColor = Color.Red;
							ArrayBlock.Add(aDivide);

							aDivide = new DivideObject();
							aDivide.DividePoint =LinePoints[i];
							aDivide.LineColor = Color.Blue;
							ArrayBlock.Add(aDivide);

							DivideObject DataPointOnR = new DivideObject();
							DataPointOnR.DividePoint = new Point(LinePoints[i].X,Origin.Y-15);
							DataPointOnR.DivideString = meterXY;
							ArrayBreakeven.Add(DataPointOnR);
						}else 
						{
							aDivide = new DivideObject();
							aDivide.DividePoint = LinePoints[i-1];
							aDivide.LineColor = Color.Blue;
							ArrayBlock.Add(aDivide);

							aDivide = new DivideObject();
							aDivide.DividePoint = LinePoints[i];
							aDivide.LineColor = Color.Blue;
							ArrayBlock.Add(aDivide);

							aDivide = new DivideObject();
							aDivide.DividePoint = prePoint;
							aDivide.LineColor = Color.Blue;
							ArrayBlock.Add(aDivide);

							aDivide = new DivideObject();
							aDivide.DividePoint =  LinePoints[i];
							aDivide.LineColor = Color.Red;
							ArrayBlock.Add(aDivide);

							DivideObject DataPointOnR = new DivideObject();
							DataPointOnR.DividePoint = new Point(LinePoints[i].X,Origin.Y+10);
							DataPointOnR.DivideString = meterXY;
							ArrayBreakeven.Add(DataPointOnR);
						}

						aDivide = new DivideObject();
						aDivide.DividePoint =new Point( X,Height-30) ;
						aDivide.DivideString = meterXY;
						if(LinePoints[i-1].Y<Origin.Y)
						{
							aDivide.LineColor = Color.Red;
						}else 
						{
							aDivide.LineColor = Color.Blue;
						}
						Divides.Add(aDivide);

						prePoint = new Point(X,Origin.Y);

					}else 
					{
						// Both points on the zero line: the point is added as red with nothing
						// recorded.
						aDivide = new DivideObject();
						aDivide.DividePoint = LinePoints[i];
						aDivide.LineColor = Color.Red;
						ArrayBlock.Add(aDivide);
					}
				}
			}

			// Closes the last region back down to the zero line at the last row.
			DivideObject aPoint ;
			aPoint = new DivideObject();
			aPoint.DividePoint =new  Point(LinePoints[LinePoints.Length-1].X,Origin.Y);
			if(LinePoints[LinePoints.Length-1].Y<Origin.Y)
			{
				aPoint.LineColor = Color.Red;
			}else 
			{
				aPoint.LineColor = Color.Blue;
			}
			ArrayBlock.Add(aPoint);

			// Last divider carries the last price; its color follows the sign of the last value,
			// with zero counting as blue.
			aPoint = new DivideObject();
			aPoint.DividePoint = new Point(LinePoints[LinePoints.Length-1].X,Height-30);
			aPoint.DivideString = arrayPrice[arrayPrice.Length/2-1,0] ;
			if(arrayPrice[arrayPrice.Length/2-1,1]>0)
			{
				aPoint.LineColor = Color.Red;
			}else 
			{
				aPoint.LineColor = Color.Blue;
			}
			Divides.Add(aPoint);

		}
		/// <summary>
		/// DivideString carries the price shown at that point as a float, not as text.
		/// </summary>
		public struct DivideObject 
		{
			public Point DividePoint ;
			public Color LineColor;
			public float DivideString;
		}
		/// <summary>
		/// Float point used for breakeven interpolation in price units.
		/// </summary>
		private struct RealPoint 
		{
			public float X;
			public float Y;
			public RealPoint(float x,float y) 
			{
				X =x;
				Y =y ;
			}

		}
		private float GiveupFloatPoints (float num,int point) 
		{
			// Truncates toward zero, not rounding: 7060.567 with 2 gives 706056 / 100 = 7060.56,
			// and -1.239 gives -1.23.
			return (float)(int)(num* Math.Pow(10.0,point))/(float)Math.Pow(10.0,point);
		}

		/// <summary>
		/// 選擇另外繪出的對象
		/// </summary>
		/// <param name="price"></param>
		public void InputOtherWinBreakeven(float[,] price) 
		{
			// Stores rows of [id, price]; they are converted to rectangles only by the next
			// InitializeObject, so this must be called before ProcessData.
			OtherWinBreakeven=price;
		}
		/// <param name="price"></param>
		public void InputOtherLossBreakeven(float[,] price )
		{
			OtherLossBreakeven=price;
		}
		#endregion

		#region Resets
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region Process and draw graph
		
		/// <summary>
		/// Processes the data.
		/// </summary>
		/// <param name="priceArray">The price array.</param>
		/// <param name="orderContractPrice">The order contract price.</param>
		/// <param name="style">The style.</param>
		public void ProcessData(float[,] priceArray,float orderContractPrice,GraphStyle style)
		{

			// Any drag or highlight from the old data is dropped before the new geometry replaces
			// it.
			ClearBreakevenMovingState();

			arrayPrice = priceArray;
			// Label decimals follow the first price: above 1000 none, above 100 one, otherwise
			// two; 7000 uses "F0".
			if(arrayPrice[0,0]>1000)
			{
				mFloatFormat = "F0";
			}else if (arrayPrice[0,0]>100)
			{
				mFloatFormat = "F1";
			}else 
			{
				mFloatFormat = "F2";
			}

			OrderContractPrice =orderContractPrice;
			graphStyle = style;
			InitializeObject();
			// Refresh repaints the control, which reaches drawGraph through OnPaint.
			Refresh();

		}

		/// <summary>
		/// Sets the spot price.
		/// </summary>
		/// <param name="price">The price.</param>
		/// <param name="g">G.</param>
		public void SetSpotPrice (float price,Graphics g)
		{
			// Non-positive prices are ignored without changing the stored value. A price that maps
			// outside the plot also returns early, but only after being stored, so later paints
			// try it again.
			if(price<=0) 
			{
				return;
			}
			if(g==null) g = CreateGraphics();
			mSpotPrice = price;
			if(arrayPrice==null) return;

			if(arrayPrice.Length>2&&VerticalStep>0)
			{
				// Same price-to-pixel mapping as the candidate markers; with 1 or fewer rows or a
				// zero step, the previous SpotPricePoint is kept.
				int x = (int)((mSpotPrice-arrayPrice[0,0])/(mStrikePriceGap/VerticalStep)+GraphLeft);
				if(x>Origin.X && x<Width)
				{
					SpotPricePoint=new Point(x,Origin.Y-5);
				}else 
				{
					return;
				}
			}
			
			if(LastBitmap ==null) return ;

			// Redrawing the clean capture first erases any earlier spot marker before the new one
			// is drawn.
			g.DrawImage(LastBitmap,0,0);

			g.DrawRectangle(SpotPricePen,SpotPricePoint.X-5,0,10,10);
			g.DrawString("S",smallFont,SpotPriceBursh,SpotPricePoint.X-4,0);
			g.DrawLine(SpotPricePen,new Point(SpotPricePoint.X,GraphTop),new Point(SpotPricePoint.X,GraphHeight));
			Point[] tri = new Point[3];

			tri[0] = new Point(SpotPricePoint.X,Origin.Y);
			tri[1] = new Point(SpotPricePoint.X-4,Origin.Y-5);
			tri[2] = new Point(SpotPricePoint.X+4,Origin.Y-5);
			g.FillPolygon( SpotPriceBursh,tri);

			// Captured again so hover and drag redraws restore the graph with the spot marker.
			BitmapWithSpotPrice = (Bitmap)ScreenImage.GetScreenshot(this.Handle,new Point(0,0),this.Size);
		
			

		}
		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear() 
		{
			// Blanks the control and drops both captures, which turns the mouse handlers into
			// no-ops until the next successful draw.
			Graphics g = CreateGraphics();
			g.FillRectangle(new SolidBrush(BackColor),0,0,Width,Height);
			LastBitmap = null;
			BitmapWithSpotPrice=null;
		}
		/// <summary>
		/// Raises the paint event.
		/// </summary>
		/// <param name="pe">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
			// Every repaint redraws the whole graph from the fields computed in InitializeObject.
			drawGraph(pe.Graphics);
		}

		/// <summary>
		/// Draws the graph.
		/// </summary>
		/// <param name="g">G.</param>
		/// <returns></returns>
		private Graphics drawGraph(Graphics g) 
		{
			// No data, an empty array, a zero first price or no curve points all blank the control
			// and return null instead of drawing.
			if(arrayPrice==null) 
			{
				Clear();
				return null;
			}

			if(arrayPrice.Length<=0) 
			{
				Clear();
				return null;
			}else if(arrayPrice[0,0]==0)
			{
				Clear();
				return null;
			}

			if(LinePoints==null||LinePoints.Length<=0) 
			{
				Clear();
				return null;
			}

		
			// Grid rows are labeled at the left edge, with gain labels in the win brush and loss
			// labels in the loss brush.
			for(int i=0;i<HorizonalCount;i++)
			{
				g.DrawLine(VerticalPen,HorizontalPoints[i,0],HorizontalPoints[i,1]);
				if(arrayOwnPrice[i]>=0)
				{
					g.DrawString(arrayOwnPrice[i].ToString(),smallFont,BrushWinPrice,5,HorizontalPoints[i,0].Y-4);
				}else if(arrayOwnPrice[i]<0)
				{
					g.DrawString(arrayOwnPrice[i].ToString(),smallFont,BrushLossPrice,5 ,HorizontalPoints[i,0].Y-4);
				}
			}

			for(int i =0;i<VericalPoints.Length/2;i++ )
			{
				g.DrawLine(HorizontalPen,VericalPoints[i,0],VericalPoints[i,1]);
				// Only odd-indexed prices are labeled under the vertical lines.
				if(i%2==1) 
				{
					g.DrawString(arrayContractPrice[i].ToString(),smallFont,HorizontalLineTextBursh,VericalPoints[i,1].X-10,VericalPoints[i,1].Y+5);
				}
			}

			#region drawWinLossColor

			// Walks ArrayBlock collecting runs of one color. When the color changes, the collected
			// run is filled as one polygon and the next breakeven price is printed. The changing
			// vertex starts the new run, and a run that reaches the last vertex is filled there.
			int n = 0;
			ArrayList PointLimit= new ArrayList();
			Color TempColor = Color.Black;

			for(int i=0;i<ArrayBlock.Count;i++ ) 
			{
				DivideObject poi = (DivideObject)ArrayBlock[i];
				// Black is never used as a vertex color, so it marks the first iteration.
				if(TempColor ==Color.Black) 
				{
					PointLimit.Add(poi);
				}else 
				{
					if(TempColor == poi.LineColor) 
					{
						PointLimit.Add(poi);
						if(i== ArrayBlock.Count-1&&PointLimit.Count>0) 
						{
							Point[] pro5 = new Point[PointLimit.Count];
							for(int j=0;j<PointLimit.Count;j++ ) 
							{
								pro5[j]=((DivideObject)PointLimit[j]).DividePoint;
							}
							if(TempColor == Color.Red)
							{
								g.FillPolygon(WinAreaBrush,pro5);
							}else 
							{
								g.FillPolygon(LossAreaBrush,pro5);
							}
							PointLimit.Clear();
						}
					}else 
					{
						if(PointLimit.Count>0)
						{
							Point[] pro6 = new Point[PointLimit.Count];
							for(int j=0;j<PointLimit.Count;j++ ) 
							{
								pro6[j]=((DivideObject)PointLimit[j]).DividePoint;
							}
										

							if(TempColor == Color.Red)
							{
								g.FillPolygon(WinAreaBrush,pro6);
							}else 
							{
								g.FillPolygon(LossAreaBrush,pro6);
							}

							// Each color change normally matches one recorded breakeven, in order;
							// a zero-line touch without a crossing can add changes without one,
							// which this bound check covers.
							if(n<ArrayBreakeven.Count)
							{
								DivideObject aObject = (DivideObject)ArrayBreakeven[n];
								g.DrawString(aObject.DivideString.ToString(mFloatFormat)+"點",Font,ContentBursh,aObject.DividePoint.X,GraphHeight-15);
							}
							
							n++;
							PointLimit.Clear();
							PointLimit.Add(poi);
						}
					}
					
				}
			
				TempColor =poi.LineColor ;
			}

			// Each arrow takes the color of the later divider, so it shows whether the span up to
			// that divider was gain or loss, and is labeled with the price width of that span.
			for(int i=0;i<Divides.Count-1 ;i++ ) 
			{
				DivideObject preDivide = (DivideObject)Divides[i];
				DivideObject aDivide = (DivideObject)Divides[i+1];
				float DifferenceValue = aDivide.DivideString-preDivide.DivideString;
				if(aDivide.LineColor == Color.Red) 
				{
					g.DrawLine(arrawWinPen,preDivide.DividePoint,aDivide.DividePoint);
					g.DrawString(DifferenceValue.ToString(mFloatFormat),smallFont,arrawWinBursh,(aDivide.DividePoint.X-preDivide.DividePoint.X)/2+preDivide.DividePoint.X,preDivide.DividePoint.Y+1);
				
				}else if(aDivide.LineColor == Color.Blue) 
				{
					g.DrawLine(arrawLossPen,preDivide.DividePoint,aDivide.DividePoint);
					g.DrawString(DifferenceValue.ToString(mFloatFormat),smallFont,arrawLossBursh,(aDivide.DividePoint.X-preDivide.DividePoint.X)/2+preDivide.DividePoint.X,preDivide.DividePoint.Y+1);
				}
			}

			#endregion

			#region Draw Backline


			// Vertical axis at GraphLeft and the zero line, which starts 5 pixels left of the
			// axis.
			g.DrawLine(BackFramePen,GraphLeft,10, GraphLeft,GraphTop+GraphHeight);
			g.DrawLine(BackFramePen,GraphLeft-5,Origin.Y,GraphLeft+GraphWidth,Origin.Y);

			g.DrawLines(PriceWavePen,LinePoints);

			if(MaxPricePoint.X!=0)g.DrawString(maxPrice.ToString("N0"),Font,ContentBursh,MaxPricePoint);
			if(MinPricePoint.X!=0)g.DrawString(minPrice.ToString("N0"),Font,ContentBursh,MinPricePoint);

			for(int i=0;i<LinePoints.Length;i++) 
			{
				g.FillEllipse(BrushPricePoint,LinePoints[i].X-3,LinePoints[i].Y-3,6,6) ;

			}
			// Draws a "B" box at the top, a guide line and a triangle on the zero line for each
			// breakeven, and appends the box to the hit list used by OnMouseDown.
			for(int i=0;i<ArrayBreakeven.Count;i++ ) 
			{
				DivideObject dao = (DivideObject)ArrayBreakeven[i];
				Point poi = dao.DividePoint ;
				Rectangle r = new Rectangle(poi.X-8,0,16,16);
				ArrayBreakevenLandmark.Add(r);
				g.DrawRectangle(BreakPointPen,poi.X-8,0,16,16);
				g.DrawString("B",smallFont,BreakPointBursh,poi.X-5,0);
				g.DrawLine(BreakPointPen,new Point(poi.X , GraphTop+7), new Point(poi.X,GraphHeight));
				Point[] pp = new Point[3];
				pp[0] = new Point(poi.X,Origin.Y);
				pp[1] = new Point(poi.X-4,Origin.Y-5);
				pp[2] = new Point(poi.X+4,Origin.Y-5);
				g.FillPolygon(SpotPriceBursh,pp);
			}
			

			#endregion

			// Capture of the finished graph that the mouse handlers restore; the spot overlay is
			// drawn on top afterwards and captured separately.
			LastBitmap = (Bitmap)ScreenImage.GetScreenshot(Handle,new Point(0,0),this.Size);
			if(mSpotPrice>0) 
			{
				SetSpotPrice(mSpotPrice,g);
			}
			return g;
		
		}
		/// <summary>
		/// Gets the graphics.
		/// </summary>
		/// <param name="g">G.</param>
		/// <returns></returns>
		public Graphics GetGraphics(Graphics g) 
		{
			// Draws onto the caller's Graphics and returns it, or null when there is nothing to
			// draw.
			return drawGraph(g);
		}
		
		#endregion

		#region Mouse event

		/// <summary>
		/// Raises the mouse move event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Exceptions in this handler are swallowed, so a failed redraw leaves the screen as it
			// was.
			try 
			{
				base.OnMouseMove (e);
				if(LastBitmap==null) return;
			}catch (Exception) 
			{
			}

			try 
			{
				Graphics g = CreateGraphics();

				// While dragging, the marker follows the cursor but never left of the axis, and
				// the candidate rectangles are shown as filled circles; empty entries draw
				// nothing.
				if(e.Button == MouseButtons.Left && MovingWinBreakeven)
				{
					if(e.X < Origin.X)
					{
						return ;
					}
					ReflashBackImage(g);
					g.DrawRectangle(BreakPointPenHighlight,e.X-8,0,16,16);
					g.DrawString("B",smallFont4,BreakPointBurshHighlight,e.X-5,0);
					g.DrawLine(BreakPointPenHighlight,new Point(e.X , GraphTop+7), new Point(e.X,GraphHeight));
					
					if(OtherWinBreakevenPoint!=null) 
					{
						for(int i=0;i<OtherWinBreakevenPoint.Length;i++ )
						{

							g.FillEllipse(WinAreaBrush,OtherWinBreakevenPoint[i]);
						}
					}
				}
				else if(e.Button == MouseButtons.Left && MovingLossBreakeven) 
				{
					if( e.X < Origin.X)
					{
						return ;
					}
					ReflashBackImage(g);
					g.DrawRectangle(BreakPointPenHighlight,e.X-8,0,16,16);
					g.DrawString("B",smallFont,BreakPointBurshHighlight,e.X-5,0);
					g.DrawLine(BreakPointPenHighlight,new Point(e.X , GraphTop+7), new Point(e.X,GraphHeight));

					if(OtherLossBreakevenPoint!=null) 
					{
						for(int i=0;i<OtherLossBreakevenPoint.Length;i++ )
						{
							g.FillEllipse(WinAreaBrush,OtherLossBreakevenPoint[i]);
						}
					}

				}
				else if( e.Y<GraphTop )
				{
					// Entering the strip above the plot highlights every breakeven once and
					// rebuilds the hit list, so OnMouseDown tests against the current markers.
					if(ShowBreakEven==false) 
					{
						ShowBreakEven=true;
						ArrayBreakevenLandmark.Clear();
						ReflashBackImage(g);
						foreach(DivideObject dao in ArrayBreakeven) 
						{
							Point poi = dao.DividePoint ;
							Rectangle r = new Rectangle(poi.X-8,0,16,16);
							ArrayBreakevenLandmark.Add(r);
							g.DrawRectangle(BreakPointPenHighlight,poi.X-8,0,16,16);
							g.DrawString("B",smallFont3,BreakPointBurshHighlight,poi.X-5,0);
							g.DrawLine(BreakPointPenHighlight,new Point(poi.X , GraphTop+7), new Point(poi.X,GraphHeight));
						}
					}
	
				}else 
				{
					// Leaving the strip restores the captured image once.
					if(ShowBreakEven==true) 
					{	
						ShowBreakEven=false;
						ReflashBackImage(g);
					}
	
				}
			}catch(Exception) 
			{
			}
		}

		/// <summary>
		/// Raises the mouse down event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The first landmark hit decides the drag. Index 0 with more than one landmark starts
			// a loss-side drag, any later index or a single landmark starts a win-side drag.
			if(LastBitmap==null) return;

			for(int i=0;i<ArrayBreakevenLandmark.Count;i++) 
			{
				Rectangle aRectangle=(Rectangle)ArrayBreakevenLandmark[i];
				if( aRectangle.Contains ( e.X,e.Y ))
				{
					Graphics g = CreateGraphics();
					g.DrawString("B",smallFont,BreakPointBursh,aRectangle);

					if(i>0)
					{
						MovingWinBreakeven=true;
						MovingLossBreakeven=false;
						break;
					}else if(ArrayBreakevenLandmark.Count==1) 
					{
						MovingWinBreakeven = true;
						MovingLossBreakeven=false;
						break;
					}else 
					{
						MovingWinBreakeven=false;
						MovingLossBreakeven=true;
						break;
					}
				}
			}
			base.OnMouseDown (e);
		}

		/// <summary>
		/// Raises the mouse up event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The captured image is restored before the drop is tested, which removes the dragged
			// marker and candidate circles.
			if(LastBitmap==null) return;
					ReflashBackImage(CreateGraphics());
			if(MovingWinBreakeven)
			{
				
				if(OtherWinBreakevenPoint!=null) 
				{
					for(int i=0 ;i<OtherWinBreakevenPoint.Length;i++ ) 
					{
						// The test point's Y is forced inside each rectangle, so only the
						// horizontal drop position decides the hit.
						if(OtherWinBreakevenPoint[i].Contains(e.X,OtherWinBreakevenPoint[i].Y+1)) 
						{
							if(ChangePloyEvent!=null) ChangePloyEvent((int)OtherWinBreakeven[i,0]);
							break;
						}
					}
				}
			}
			else if(MovingLossBreakeven) 
			{
				if(OtherLossBreakevenPoint!=null) 
				{
					for(int i=0;i<OtherLossBreakevenPoint.Length;i++ ) 
					{
						if(OtherLossBreakevenPoint[i].Contains(e.X,OtherLossBreakevenPoint[i].Y+1))
						{
							if(ChangePloyEvent!=null)ChangePloyEvent((int)OtherLossBreakeven[i,0]);
							break;
						}
					}
				}
			}
			// Ends the drag whether or not a candidate was hit.
			ClearBreakevenMovingState();
			base.OnMouseUp (e);
		}

		/// <summary>
		/// Raises the mouse leave event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			try 
			{
				// Restores the image only if the top-strip highlight was showing.
				if(ShowBreakEven && LastBitmap !=null) 
				{
					Graphics g = CreateGraphics();

					ReflashBackImage(g);
					ClearBreakevenMovingState();
				}
			}catch(Exception) 
			{
			}
			base.OnMouseLeave (e);
		}
		/// <summary>
		/// Clears the breakeven moving state.
		/// </summary>
		private void ClearBreakevenMovingState() 
		{
			ShowBreakEven=false;
			MovingWinBreakeven=false;
			MovingLossBreakeven=false;
			// Landmarks are cleared too, so a stale hit list cannot start a drag after new data or
			// a leave.
			ArrayBreakevenLandmark.Clear();
		}
		/// <summary>
		/// Reflashes the back image.
		/// </summary>
		/// <param name="g">G.</param>
		private void ReflashBackImage(Graphics g) 
		{
			try 
			{
				// The spot-price capture wins when present; exceptions while drawing are
				// swallowed.
				if(BitmapWithSpotPrice==null) 
				{
					g.DrawImage(LastBitmap,0,0);
				}else 
				{
					g.DrawImage(BitmapWithSpotPrice,0,0);
				}
			}catch(Exception) 
			{
			}
		}
		#endregion

		#region Graph Optimize

		/// <summary>
		/// Inputs the effect.
		/// </summary>
		private void InputEffect() 
		{
		}

		#endregion




		#region enum

		public enum GraphStyle 
		{
			BuyCall=0,
			BuyPut =1,
			SellCall=2,
			SellPut=3,
			Order=4
		}


		#endregion
	}
}
