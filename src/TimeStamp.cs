/*
 * Static helpers that each read one part of the local clock.
 */
using UnityEngine;
using System;

public class TimeStamp : MonoBehaviour { // get parts of the local time
	

	public TimeStamp(){

	}
	
	public static int getYear(){
		return DateTime.Now.Year;
	}
	
	public static int getMonth(){
		return DateTime.Now.Month;
	}
	
	
	public static int getDay(){
		return DateTime.Now.Day;
	}

	public static int getHour(){
		return DateTime.Now.Hour;
	}	
	
	public static int getSecond(){
		return DateTime.Now.Second;
	}
	
	/// <summary>
	/// The day of the year runs from 1 to 365, or to 366 in leap years.
	/// </summary>
	public static int getDayOfYear(){
		return DateTime.Now.DayOfYear;
	}
}
