using System;
using System.ComponentModel;
using System.Drawing;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Tours
{
    /// <summary>
    /// A member of a tour: the contract of a person taking part (table ToursContracts). Members travel with the
    /// tour, so their dates are the tour's; in a person's calendar the membership shows as an appointment.
    /// </summary>
    [ts_Table("ToursContractsId", "ToursContracts", "ToursContract")]
    public class ts_DataTourContract : ts_DataBase, IAppointment
    {
        public int ToursContractsId => Get<int>("ToursContractsId");
        public int TourId { get => Get<int>("TourId"); set => Set("TourId", value); }
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public bool GenerateCosts { get => Get<bool>("GenerateCosts"); set => Set("GenerateCosts", value); }

        public ts_DataTour Tour => TourId == 0 ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTour_C, ts_DataTour>(TourId);
        public ts_DataContract Contract => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContract_C, ts_DataContract>(ContractId);
        public ts_DataPerson Person => Contract?.Person;
        public string Note => Tour?.Note;

        public DateTime Start => Tour.DisplayStart;
        public DateTime End => Tour.DisplayEnd;
        public DateTime StartDate => Tour.StartDate;
        public DateTime EndDate => Tour.EndDate;
        public DateTime? StartTime => Tour.StartTime;
        public DateTime? EndTime => Tour.EndTime;
        /// <summary>Whether the member's dates differ from the tour's: never, the membership keeps no dates of its own.</summary>
        public bool HasStartDate => false;
        public bool HasStartTime => false;
        public bool HasEndDate => false;
        public bool HasEndTime => false;
        public Zeitraum Period => new Zeitraum(Start, End);

        #region IAppointment
        public string AppointmentSubject => Tour?.Title;
        public string Description => Tour?.Description;
        public string Location => string.Empty;
        public string Category => nameof(Tour);
        public eAppStatus AppStatus => Tour?.IsCanceled == true ? eAppStatus.Storniert : eAppStatus.OnStreet;
        public string Key => "Tour" + ToursContractsId;
        public BackAndForeColor Colors => new BackAndForeColor();
        public bool Highlight => false;
        public bool AllDay => StartTime == null && EndTime == null;
        public Image AppointmentImage => null;
        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        public string ToString(string format, IFormatProvider formatProvider) => $"{Tour?.Title} ({Tour?.DisplayPeriod})";
        #endregion

        public override string ToString() => $"{Person} - {Tour}";
    }
}
