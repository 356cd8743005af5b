/*
 * Keeps a five-part clock (year, day of year, hour, minute, second) in time, seeded from the
 * system clock and advanced one second per accumulated second of frame time. Awake also reads the
 * clock saved by SaveDate from PlayerPrefs and, if it parses, puts the elapsed time in diff and
 * diffInSeconds.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeCont : MonoBehaviour
{
	public int[] diff;
	public int diffInSeconds;

	[NonSerialized]
	public static TimeCont use;

	public int[] oldTime;

	public int[] time;

	public float timer;

	public virtual void Awake()
	{
		use = this;
		LoadDate(time);
		LoadSaveDate();
	}

	public virtual void LoadDate(int[] v)
	{
		DateTime dateTime = DateTime.Now;
		v[0] = dateTime.Year;
		v[1] = dateTime.DayOfYear;
		v[2] = dateTime.Hour;
		v[3] = dateTime.Minute;
		v[4] = dateTime.Second;
	}

	public virtual void Update()
	{
		timer += Time.deltaTime;
		if (timer >= 1)
		{
			// Resetting to 0 drops any excess, so a frame longer than a second still adds one
			// second.
			timer = 0;
			time[4] += 1;
			if (time[4] >= 60)
			{
				time[4] = 0;
				time[3] += 1;
				if (time[3] >= 60)
				{
					time[3] = 0;
					time[2] += 1;
					if (time[2] >= 24)
					{
						time[2] = 0;
						time[1] += 1;
						// Past the year's last day (365, or 366 in a leap year) comes day 1 of the next.
						if (time[1] > (DateTime.IsLeapYear(time[0]) ? 366 : 365))
						{
							time[1] = 1;
							time[0] += 1;
						}
					}
				}
			}
		}
	}

	public virtual void LoadSaveDate()
	{
		oldTime = new int[5];
		string[] array = PlayerPrefs.GetString("date").Split(';');
		// SaveDate ends every value with ';', so five values split into six parts; any other count
		// skips parsing and DateDiff.
		for (int i = 0; i < oldTime.Length && array.Length - 1 == oldTime.Length; i++)
		{
			oldTime[i] = Convert.ToInt32(array[i]);
		}
		if (array.Length - 1 == oldTime.Length)
		{
			DateDiff();
		}
	}

	public virtual void SaveDate()
	{
		string text = null;
		for (int i = 0; i < time.Length; i++)
		{
			text = text + time[i] + ";";
		}
		PlayerPrefs.SetString("date", text);
	}

	public virtual void DateDiff()
	{
		diff = new int[5];
		for (int i = 0; i < time.Length; i++)
		{
			diff[i] = time[i];
		}
		// Subtracts from seconds upward, borrowing when a field goes negative: 5 s minus 58 s
		// gives 7 and takes one minute.
		diff[4] -= oldTime[4];
		if (diff[4] < 0)
		{
			diff[4] += 60;
			diff[3]--;
		}
		diff[3] -= oldTime[3];
		if (diff[3] < 0)
		{
			diff[3] += 60;
			diff[2]--;
		}
		diff[2] -= oldTime[2];
		if (diff[2] < 0)
		{
			diff[2] += 24;
			diff[1]--;
		}
		diff[1] -= oldTime[1];
		if (diff[1] < 0)
		{
			diff[1] += DateTime.IsLeapYear(oldTime[0]) ? 366 : 365;
			diff[0]--;
		}
		diff[0] -= oldTime[0];
		diffInSeconds = diff[4] + diff[3] * 60 + diff[2] * 3600 + diff[1] * 86400;
		if (diff[0] % 4 == 0)
		{
			diffInSeconds += diff[0] * 31536000;
		}
		else
		{
			diffInSeconds += diff[0] * 31622400;
		}
		// A saved clock later than now gives 0.
		if (diffInSeconds < 0)
		{
			diffInSeconds = 0;
		}
	}
}
