namespace Jalbeno.Perso.Print
{
    using System;
    using Jalbeno.DataClasses.Perso;
    using Jalbeno.Framework.Annotations;
    
    public class ShiftModel
    {
        public System.DateTime Date { get; }

        [CanBeNullAttribute]
        public IDataDienstplanEintrag ActualShift { get; }

        [CanBeNullAttribute]
        public IDataDienstplanEintrag RegularShift { get; }

        public ShiftModel(System.DateTime date, [CanBeNullAttribute] IDataDienstplanEintrag actualShift, [CanBeNullAttribute] IDataDienstplanEintrag regularShift)
        {
            Date = date;
            ActualShift = actualShift;
            RegularShift = regularShift;
        }
    }
}
