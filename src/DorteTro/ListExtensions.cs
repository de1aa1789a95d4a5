/*
 * Adds an in-place Fisher-Yates shuffle to any IList, drawing indexes from Unity's Random.
 */
using System.Collections.Generic;

namespace DorteTro.Shared.Extensions
{
	public static class ListExtensions
	{
		/// Shuffles the list in place (Fisher-Yates).
		public static void Shuffle<T>(this IList<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				// The upper bound of Range(int, int) is exclusive, so i + 1 lets an element stay
				// where it is.
				int j = UnityEngine.Random.Range(0, i + 1);
				T item = list[i];
				list[i] = list[j];
				list[j] = item;
			}
		}
	}
}
