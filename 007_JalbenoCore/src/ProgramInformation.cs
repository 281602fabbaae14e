/*
 * Reads the entry assembly's version and parses its AssemblyDescription text into a build type, a
 * build date and a build number for display. The build type is the text before the first '_'. The
 * date is an eight-digit yyyyMMdd run after that '_'. The build number sits between the first '.'
 * and the first '@'. Every parser falls back to a default rather than throwing on text that does
 * not match.
 */
using System;
using System.Linq;
using System.Reflection;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core
{
	/// <summary>
	/// Klasse um Informationen über das Programm und seine Version beziehen zu können.
	/// </summary>
	public class ProgramInformation
	{
		#region -----[ Constants ]-----
		private const string NotAvailable = "N/A";

		private const string VersionFormat = "{0}.{1}.{2}.{3:0} ({4})";
		private const string BuildFormat = "{0} (Build #{1})";
		#endregion

		#region -----[ Constructor ]-----

		/// <summary>
		/// The private constructor means instances come only from FromEntryAssembly.
		/// </summary>
		private ProgramInformation() { }
		#endregion

		#region -----[ Properties ]-----
		public Version ProgramVersion
		{
			get;
			private set;
		}

		public string BuildType
		{
			get;
			private set;
		}

		public DateTime? BuildDate
		{
			get;
			private set;
		}

		public int BuildNumber
		{
			get;
			private set;
		}

		#endregion

		#region -----[ Public Methods ]-----

		public string GetVersionString()
		{
			return String.Format(VersionFormat, ProgramVersion.Major, ProgramVersion.Minor, ProgramVersion.Build, ProgramVersion.Revision, BuildType);
		}

		public string GetDateString()
		{
			if (BuildDate == null)
			{
				return ProgramInformation.NotAvailable;
			}
			// A BuildNumber of 0 means none was parsed, so only the short date is shown. Otherwise
			// the result reads like "date (Build #57)", with the date in the current culture's
			// short format.
			return BuildNumber > 0
					   ? String.Format(BuildFormat, BuildDate.Value.ToShortDateString(), BuildNumber)
					   : BuildDate.Value.ToShortDateString();
		}

		[CanBeNull]
		public static ProgramInformation FromEntryAssembly()
		{
			// GetEntryAssembly can return null, for example when managed code is hosted by an
			// unmanaged process; the caller then gets null.
			var assembly = Assembly.GetEntryAssembly();
			if (assembly == null)
			{
				return null;
			}

			var assemblyDescription = GetAssemblyDescription(assembly);

			return new ProgramInformation
			{
				ProgramVersion = assembly.GetName().Version,
				BuildType = GetBuildType(assemblyDescription),
				BuildDate = GetBuildDate(assemblyDescription),
				BuildNumber = GetBuildNumber(assemblyDescription)
			};
		}


		public static int GetBuildNumber(string assemblyDescription)
		{
			if (String.IsNullOrEmpty(assemblyDescription))
			{
				return 0;
			}

			// IndexOf finds the first occurrence of each character, so a '.' appearing earlier in
			// the text would move the start of the number.
			int startIndex = assemblyDescription.IndexOf('.');
			int stopIndex = assemblyDescription.IndexOf('@');

			if (startIndex < 0 || stopIndex < 0)
			{
				return 0;
			}

			// This skips past the '.' itself, and at least one character must remain before '@'.
			// For example, "Beta_yyyyMMdd.57@x" yields "57" and so 57, while non-numeric text
			// yields 0.
			++startIndex;

			if (startIndex >= stopIndex)
			{
				return 0;
			}

			int buildNumber;
			if (int.TryParse(assemblyDescription.Substring(startIndex, stopIndex - startIndex), out buildNumber))
			{
				return buildNumber;
			}

			return 0;
		}

		public static DateTime? GetBuildDate(string assemblyDescription)
		{
			if (String.IsNullOrEmpty(assemblyDescription))
			{
				return null;
			}

			// The date runs from just after the first '_' to the first '.' if there is one, and
			// otherwise to the first '@'.
			int startIndex = assemblyDescription.IndexOf('_');
			int stopIndexDay = assemblyDescription.IndexOf('@');
			int stopIndexBuild = assemblyDescription.IndexOf('.');

			if (startIndex < 0 || (stopIndexDay < 0 && stopIndexBuild < 0))
			{
				return null;
			}
			// A '.' that appears at or after the '@' makes the text unusable as a date, and null
			// is returned.
			if (stopIndexBuild >= 0 && stopIndexDay >= 0 && stopIndexBuild >= stopIndexDay)
			{
				return null;
			}

			++startIndex;

			var stopIndex = stopIndexBuild >= 0 ? stopIndexBuild : stopIndexDay;

			if (startIndex >= stopIndex)
			{
				return null;
			}
			DateTime date;
			// The parse is exact, so anything but eight digits forming a valid yyyyMMdd day gives
			// null. Both "…_yyyyMMdd.57@" and "…_yyyyMMdd@" parse.
			if (DateTime.TryParseExact(assemblyDescription.Substring(startIndex, stopIndex - startIndex), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat, System.Globalization.DateTimeStyles.None, out date))
			{
				return date;
			}
			return null;
		}

		public static string GetBuildType(string assemblyDescription)
		{
			// The build type is everything before the first '_'. The empty string and text without
			// '_' both give "N/A".
			int stopIndex = assemblyDescription.IndexOf('_');
			if (stopIndex < 0)
			{
				return ProgramInformation.NotAvailable;
			}
			return assemblyDescription.Substring(0, stopIndex);
		}

		public static string GetAssemblyDescription(Assembly assembly)
		{
			// Only the first description attribute is read, without inherited ones. A missing
			// attribute gives an empty string, which the parsers turn into 0, null and "N/A".
			object att = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false).FirstOrDefault();
			if (att == null)
			{
				return string.Empty;
			}
            return ((AssemblyDescriptionAttribute)att).Description;
        }
        #endregion
    }
}
