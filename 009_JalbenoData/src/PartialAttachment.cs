namespace Jalbeno.Data
{
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Jalbeno.DataTypes.Enums;

	/// <summary>
	/// Stellt einen partiellen Anhang dar.
	/// </summary>
	public class PartialAttachment
	{
		/// <summary>
		/// Die ID des Anhang.
		/// </summary>
		public int? AttachmentId
		{
			get;
			set;
		}

		/// <summary>
		/// Der Name des Anhang.
		/// </summary>
		public string AttachmentName
		{
			get;
			set;
		}

		/// <summary>
		/// Der Originaldateiname des Anhang.
		/// </summary>
		public string OriginalFileName
		{
			get;
			set;
		}

		/// <summary>
		/// Die Dateilänge des Anhang.
		/// </summary>
		public int? FileLength
		{
			get;
			set;
		}

		/// <summary>
		/// Der gespeicherte Dateinamen des Anhang.
		/// </summary>
		public string StoredFileName
		{
			get;
			set;
		}

		/// <summary>
		/// Die Kategorie des Anhang.
		/// </summary>
		public string Category
		{
			get;
			set;
		}

		/// <summary>
		/// Die Besitzergruppen-ID des Anhang.
		/// </summary>
		public int? OwnerGroupId
		{
			get;
			set;
		}

		/// <summary>
		/// Die Notiz des Anhang.
		/// </summary>
		public string Note
		{
			get;
			set;
		}

		/// <summary>
		/// Die Sortierung des Anhang.
		/// </summary>
		public short? Sort
		{
			get;
			set;
		}
	}
}
