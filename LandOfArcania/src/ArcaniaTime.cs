/*
 * Turns a count of game minutes into a day label and a daytime test, at 1440 minutes per day, and
 * measures milliseconds elapsed since Start using Environment.TickCount.
 */
using System;
using System.Drawing.Imaging;
using System.Resources;

public class ArcaniaTime
	{

	static int StartTime;
	static int EndTime;
	static public bool bStarted = false;

	public ArcaniaTime()
		{
		
		}

	public static string ReturnDateTimeFormat(int minutes)
		{
		
		int DayCount = minutes / 1440;

		return "Day: " + DayCount;
		}

	public static bool IsDayTime(int minutes)
		{
		int DayCount = minutes / 1440;
		// Hours 8 through 20 count as day: 2000 minutes is 560 minutes into day 1, which is hour
		// 9, so it is daytime.
		int CalcHour = (minutes % 1440) / 60;
		if(CalcHour >= 8 && CalcHour <= 20)
			{
			return true;
			}
		return false;
		}
	
	public static void Start()
		{
		ArcaniaTime.bStarted = true;
		ArcaniaTime.StartTime = System.Environment.TickCount;
		}

	public static int returnElapsedTimeFromStartCall()
		{
		ArcaniaTime.EndTime = System.Environment.TickCount;
		return ArcaniaTime.EndTime - ArcaniaTime.StartTime;
		}
	}
