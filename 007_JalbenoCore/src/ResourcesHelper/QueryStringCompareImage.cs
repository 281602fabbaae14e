/*
 * Maps each QueryStringComparer value to its icon in ImageResources, 16x16 when highResolution is
 * set and 8x8 otherwise.
 */
using System;
using System.Drawing;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.Core.ResourcesHelper
{
	/// <summary>
	/// Helfer Klasse für die grafische Darstellung der QueryStringComparer Enumeration.
	/// </summary>
	public static class QueryStringCompareImage
	{
		/// <summary>
		/// Covers five values, and each returns an image. Any other value, such as an integer cast
		/// to the enum, throws ApplicationException rather than returning null, so callers never
		/// have to handle a missing image.
		/// </summary>
		public static Image GetComparerImage(QueryStringComparer value, bool highResolution = false)
		{
			switch (value)
			{
				case QueryStringComparer.Like:
					return highResolution ? ImageResources.Like_16x16 : ImageResources.Like_8x8;

				case QueryStringComparer.Equals:
					return highResolution ? ImageResources.Equals_16x16 : ImageResources.Equals_8x8;

				case QueryStringComparer.Soundex:
					return highResolution ? ImageResources.Soundex_16x16 : ImageResources.Soundex_8x8;

				case QueryStringComparer.NotEquals:
					return highResolution ? ImageResources.NotEquals_16x16 : ImageResources.NotEquals_8x8;

				case QueryStringComparer.LikeWordStart:
					return highResolution ? ImageResources.LikeWordStart_16x16 : ImageResources.LikeWordStart_8x8;

				default:
					throw new ApplicationException("Unknown Value in Personfilter.Comparer.");
			}
		}
	}
}
