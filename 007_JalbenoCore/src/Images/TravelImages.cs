/*
 * Builds, once per process, a lookup from a travel step type and booking status to the icon for
 * that step, plus fixed check-in and check-out icons. Callers read Images with a key built exactly
 * like the keys here: the text of both values joined by string.Concat. A type and status pair not
 * added here has no entry, so an indexer lookup for it throws KeyNotFoundException, while
 * TryGetValue returns false instead.
 */
using System.Collections.Generic;
using System.Drawing;
using Jalbeno.DataClasses;

namespace Jalbeno.Core.Images
{
	/// <summary>
	/// Enthält die Bilder zu den TravelSteps.
	/// </summary>
	public static class TravelImages
	{
		#region Konstruktor

		/// <summary>
		/// The static constructor runs before the first access to any member, so all three
		/// properties are set by the time a caller reads them. Each entry in the collection
		/// initializer is added with Add, so a repeated key would throw there, and every later
		/// access to the class would then fail with TypeInitializationException.
		/// </summary>
		static TravelImages()
		{
			//Dictionary zur Findung des richtigen Bildes anhand der 
			//TravelStepsType verkettet mit dem Status.
			Images = new Dictionary<string, Image>()
			{
				{string.Concat(TravelStepTypes.Taxi, TravelBookingStatus.Booked),ImageResources.GreenTaxi},
				{string.Concat(TravelStepTypes.Taxi, TravelBookingStatus.Canceled),ImageResources.GreenTaxiCanceled},
				{string.Concat(TravelStepTypes.Taxi, TravelBookingStatus.InUse),ImageResources.GreenTaxiWithMan},
				{string.Concat(TravelStepTypes.Taxi, TravelBookingStatus.ReviewRequired),ImageResources.RedTaxi},
				{string.Concat(TravelStepTypes.Taxi, TravelBookingStatus.Created),ImageResources.RedTaxiQuestion},
				{string.Concat(TravelStepTypes.Taxi, TravelBookingStatus.Billed),ImageResources.GreenTaxiDollar},

				{string.Concat(TravelStepTypes.Flight, TravelBookingStatus.Booked),ImageResources.GreenAeroplane},
				{string.Concat(TravelStepTypes.Flight, TravelBookingStatus.Canceled),ImageResources.GreenAeroplaneCanceled},
				{string.Concat(TravelStepTypes.Flight, TravelBookingStatus.InUse),ImageResources.GreenAeroplaneWithMan},
				{string.Concat(TravelStepTypes.Flight, TravelBookingStatus.ReviewRequired),ImageResources.RedAeroplane},
				{string.Concat(TravelStepTypes.Flight, TravelBookingStatus.Created),ImageResources.RedAeroplaneQuestion},
				{string.Concat(TravelStepTypes.Flight, TravelBookingStatus.Billed),ImageResources.GreenAeroplaneDollar},

				{string.Concat(TravelStepTypes.Train, TravelBookingStatus.Booked),ImageResources.GreenTrain},
				{string.Concat(TravelStepTypes.Train, TravelBookingStatus.Canceled),ImageResources.GreenTrainCanceled},
				{string.Concat(TravelStepTypes.Train, TravelBookingStatus.InUse),ImageResources.GreenTrainWithMan},
				{string.Concat(TravelStepTypes.Train, TravelBookingStatus.ReviewRequired),ImageResources.RedTrain},
				{string.Concat(TravelStepTypes.Train, TravelBookingStatus.Created),ImageResources.RedTrainQuestion},
				{string.Concat(TravelStepTypes.Train, TravelBookingStatus.Billed),ImageResources.GreenTrainDollar},

				{string.Concat(TravelStepTypes.Hotel, TravelBookingStatus.Booked),ImageResources.GreenBed},
				{string.Concat(TravelStepTypes.Hotel, TravelBookingStatus.Canceled),ImageResources.GreenBedCanceled},
				{string.Concat(TravelStepTypes.Hotel, TravelBookingStatus.InUse),ImageResources.GreenBedwithMan},
				{string.Concat(TravelStepTypes.Hotel, TravelBookingStatus.ReviewRequired),ImageResources.RedBed},
				{string.Concat(TravelStepTypes.Hotel, TravelBookingStatus.Created),ImageResources.RedBedQuestionmark},
				{string.Concat(TravelStepTypes.Hotel, TravelBookingStatus.Billed),ImageResources.GreenBedDollar},
			};

			// These two icons do not depend on type or status; the getters hand every caller the
			// same Image instances, assigned once here.
			CheckInImage = ImageResources.Key_15x9;
			CheckOutImage = ImageResources.Validate_13x12;
		}
		#endregion

		/// <summary>
		/// Liefert das Bild für einen TravelStep anhand seines TravelStepType und Status.
		/// Schlüssel im Dictionary ist die Verkettung der Namen der beiden Enumwerte
		/// </summary>
		public static Dictionary<string, Image> Images { get; }

		/// <summary>
		/// Liefert das Bild für einen Checkin
		/// </summary>
		public static Image CheckInImage { get; }

		/// <summary>
		/// Liefert das Bild für einen Checkout
		/// </summary>
		public static Image CheckOutImage { get; }
	}
}
