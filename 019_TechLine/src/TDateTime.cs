/*
 * Wraps one System.DateTime and exposes it as packed integers (HHMM time, YYYYMMDD date, YYYYMM)
 * and as single fields, plus a week number and week and order comparisons. Each setter checks its
 * value's range, then rebuilds the whole DateTime from the kept fields with the one changed, so
 * sub-second parts are dropped. Bad input raises ArgumentException, including errors from the
 * DateTime constructor, which are caught and rethrown. Weeks start on Sunday, and week 1 is the
 * week holding January 1.
 */
using System;

namespace TechLine
{
  public class TDateTime
  {
    /// <summary>
    /// Holds the default DateTime (year 1) until a setter or the copy constructor assigns it.
    /// </summary>
    private System.DateTime m_DateTime;

    public System.DateTime DateTime
    { get { return this.m_DateTime; } }
    public short Time
    {
      get { return (short)((m_DateTime.Hour * 100) + m_DateTime.Minute); }
      // Splits HHMM, e.g. 1430 gives hour 14 and minute 30; 1275 fails on minute 75.
      set 
			{
				short hh = (short)(value / 100);					
				short mm = (short)(value % 100);
				if(hh < 0 || hh > 23)
				{
					throw new System.ArgumentException("時資訊不合法:" + hh.ToString());
				}
				if(mm < 0 || mm > 59)
				{
					throw new System.ArgumentException("分鐘資訊不合法:" + mm.ToString());
				}
				this.m_DateTime = new System.DateTime(this.m_DateTime.Year,this.m_DateTime.Month,this.m_DateTime.Day,(int)hh,(int)mm,this.m_DateTime.Second);
			}
    }
    public short Hour
    {
      get { return (short) this.m_DateTime.Hour; }
			set
			{
				if(value < 0 || value > 23)
				{
					throw new System.ArgumentException("時資訊不合法:" + value.ToString());
				}
				this.m_DateTime = new System.DateTime(this.m_DateTime.Year,this.m_DateTime.Month,this.m_DateTime.Day,(int)value,this.m_DateTime.Minute,this.m_DateTime.Second);
			}
    }
    public short Minute
    {
      get { return (short) this.m_DateTime.Minute; }
			set
			{
				if(value < 0 || value > 59)
				{
					throw new System.ArgumentException("分資訊不合法:" + value.ToString());
				}
				this.m_DateTime = new System.DateTime(this.m_DateTime.Year,this.m_DateTime.Month,this.m_DateTime.Day,this.m_DateTime.Hour,(int)value,this.m_DateTime.Second);
			}
    }
    public short Second
    {
      get { return (short) this.m_DateTime.Second; }
			set
			{
				if(value < 0 || value > 59)
				{
					throw new System.ArgumentException("秒資訊不合法:" + value.ToString());
				}
				this.m_DateTime = new System.DateTime(this.m_DateTime.Year,this.m_DateTime.Month,this.m_DateTime.Day,this.m_DateTime.Hour,this.m_DateTime.Minute,(int)value);
			}
    }
    /// <summary>
    /// Packs as YYYYMMDD, e.g. 2024-03-15 gives 20240315.
    /// </summary>
    public int Date
    {
      get { return ((this.m_DateTime.Year * 10000) +
						(this.m_DateTime.Month * 100) + this.m_DateTime.Day); }
			set
			{
				short YYYY = (short)(value / 10000);
				short MM = (short)((value % 10000) / 100);
				short DD = (short)(value % 100);
				if(YYYY < 1000 || YYYY > 9999)
				{
					throw new System.ArgumentException("年份資訊不合法:" + YYYY.ToString());
				}
				if(MM < 1 || MM > 12)
				{
					throw new System.ArgumentException("月份資訊不合法:" + MM.ToString());
				}
				// The 1..31 check ignores month length, so 20240231 passes here and fails in the
				// constructor below.
				if(DD < 1 || DD > 31)
				{
					throw new System.ArgumentException("日資訊不合法:" + DD.ToString());
				}
				// A wrong day for the month makes the DateTime constructor throw, so it is
				// rethrown as ArgumentException with the packed value.
				try
				{
					this.m_DateTime = new System.DateTime(YYYY,MM,DD,this.m_DateTime.Hour,this.m_DateTime.Minute,this.m_DateTime.Second);
				}
				catch (Exception ex)
				{
					throw new System.ArgumentException("日期資訊不合法:" + value.ToString() + " " + ex.ToString());
				}
			}
    }
    public int YYYYMM
    {
      // Packs as YYYYMM, e.g. 2024 and 3 give 202403.
      get { return ((this.m_DateTime.Year * 100) +
                                                   this.m_DateTime.Month); }
    }
    public short Year
    {
      get { return (short) this.m_DateTime.Year; }
			set
			{
				if(value < 1000 || value > 9999)
				{
					throw new System.ArgumentException("年份資訊不合法:" + value.ToString());
				}
				try
				{
					this.m_DateTime = new System.DateTime(value,this.m_DateTime.Month,this.m_DateTime.Day,this.m_DateTime.Hour,this.m_DateTime.Minute,this.m_DateTime.Second);
				}
				catch(Exception ex)
				{
					throw new System.ArgumentException("日期資訊不合法:" + ex.ToString());
				}
			}
    }
    public short Month
    {
      get { return (short) this.m_DateTime.Month; }
			// The current day is kept, so moving from day 31 to a 30-day month throws; set Day
			// first in that case.
			set
			{
				if(value < 1 || value > 12)
				{
					throw new System.ArgumentException("月份資訊不合法:" + value.ToString());
				}
				try
				{
					this.m_DateTime = new System.DateTime(this.m_DateTime.Year,value,this.m_DateTime.Day,this.m_DateTime.Hour,this.m_DateTime.Minute,this.m_DateTime.Second);
				}
				catch(Exception ex)
				{
					throw new System.ArgumentException("日期資訊不合法:" + ex.ToString());
				}
			}
    }
    public short Day
    {
      get { return (short) this.m_DateTime.Day; }
			set
			{
				if(value < 1 || value > 31)
				{
					throw new System.ArgumentException("日資訊不合法:" + value.ToString());
				}
				try
				{
					this.m_DateTime = new System.DateTime(this.m_DateTime.Year,this.m_DateTime.Month,value,this.m_DateTime.Hour,this.m_DateTime.Minute,this.m_DateTime.Second);
				}
				catch(Exception ex)
				{
					throw new System.ArgumentException("日期資訊不合法:" + ex.ToString());
				}
			}
    }
    /// <summary>
    /// Uses the WeekOfYear rule, so the number resets to 1 each January.
    /// </summary>
    public short Week
    {
      get { return WeekOfYear(m_DateTime); }
    }
   
		
		public TDateTime()
    { }
	/// <summary>
	/// Copies only down to the second, and milliseconds are dropped.
	/// </summary>
	public TDateTime(TDateTime org)
	{
		this.m_DateTime = new System.DateTime(org.m_DateTime.Year,org.m_DateTime.Month,org.m_DateTime.Day,org.m_DateTime.Hour,org.m_DateTime.Minute,org.m_DateTime.Second);

	}

		/// <summary>
		/// With FirstDay and Sunday, if January 1 is a Wednesday, January 1 to 4 are week 1 and
		/// Sunday January 5 starts week 2.
		/// </summary>
		private short WeekOfYear(System.DateTime target)
		{
			return (short) System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(target,
                                  System.Globalization.CalendarWeekRule.FirstDay,
                                  System.DayOfWeek.Sunday);
		} 
		/// <summary>
		/// Only a strictly later time gives true, and an equal time gives false.
		/// </summary>
		public bool After(System.DateTime TempDateTime)
		{
			return (this.m_DateTime.CompareTo(TempDateTime) > 0);
		}
    /// <summary>
    /// 該時間是否與目前時間在同一週
    /// </summary>
    /// <param name="TempDateTime">時間</param>
    /// <returns>同一週為True</returns>
		public bool TheSameWeek(System.DateTime TempDateTime)
		{
			if(this.m_DateTime.Year != TempDateTime.Year)
			{
				//若不同年份但在同一週，其中一個時間需為第一週(WeekOfYear為1)，且另一個時間的週日需與該天在同一個禮拜內，亦即另一個時間的週日與1/1同週內
				if(Math.Abs(this.m_DateTime.Year - TempDateTime.Year) == 1)
				{   
					if(this.m_DateTime.Year > TempDateTime.Year)
					{  
						if(this.WeekOfYear(this.m_DateTime) != 1)
						{
							return(false);
						}
						// The earlier date must be in the same week as December 31 of its year,
						// the year's last partial week.
						System.DateTime dt1 = new System.DateTime(TempDateTime.Year,12,31);
						if(this.WeekOfYear(dt1) != this.WeekOfYear(TempDateTime))
						{
							return(false);
						}
						//若另一個時間的週日是在下一年的禮拜內，則兩個時間一定不在同一週
						if(System.Globalization.CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(dt1) == System.DayOfWeek.Saturday)
						{
							return(false);
						}

					}
					else
					{
						if(this.WeekOfYear(TempDateTime) != 1)
						{
							return(false);
						}
						// The same checks as the branch above, with the two dates' roles swapped.
						System.DateTime dt1 = new System.DateTime(this.m_DateTime.Year,12,31);
						if(this.WeekOfYear(dt1) != this.WeekOfYear(this.m_DateTime))
						{
							return(false);
						}
						//若另一個時間的週日是在下一年的禮拜內，則兩個時間一定不在同一週
						if(System.Globalization.CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(dt1) == System.DayOfWeek.Saturday)
						{
							return(false);
						}
					}
					return(true);
				}
				else
				{
					return(false);
				}
			}
			else
			{
				// In the same year the week numbers share one numbering, so equality alone
				// decides.
				return(this.WeekOfYear(this.m_DateTime) == this.WeekOfYear(TempDateTime));
			}
		}
  }
}
