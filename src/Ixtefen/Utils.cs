using System;

namespace Ixtefen
{
	public static class Utils
	{
		public static T[] CopyArray<T>(ref T[] array)
		{
			return (T[])array.Clone();
		}

		/// <summary>
		/// Unix seconds of the given moment.
		/// </summary>
		public static long GetTimeStampInSeconds(DateTime date)
		{
			return new DateTimeOffset(date).ToUnixTimeSeconds();
		}

		/// <summary>
		/// Now, in Unix seconds (UTC).
		/// </summary>
		public static long GetGMTInSeconds()
		{
			return GetTimeStampInSeconds(DateTime.UtcNow);
		}
	}
}
