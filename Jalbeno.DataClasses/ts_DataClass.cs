using System;
using System.ComponentModel.DataAnnotations;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The name the older code gives the base of the ts_Data classes (it casts rows to it and describes the change
    /// stamps through it); ts_DataBase is meant to derive from it.
    /// </summary>
    public abstract class ts_DataClass
    {
        private ts_DataBase Row => (object)this as ts_DataBase;

        public bool IsNew => Row?.IsNew ?? true;

        /// <summary>When the row was changed last (LM).</summary>
        public DateTime LastModified => LastModifiedValue ?? default;

        /// <summary>The user who changed the row last (UM); null when unknown.</summary>
        public ts_DataUser UserModified => Row?.GetValue("UM") is { } userId
            ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(Convert.ToInt32(userId)) : null;

        /// <summary>When the row was changed last; null for a row never saved.</summary>
        [Display(Name = "LastModifiedOn")]
        public DateTime? LastModifiedValue => Row?.GetValue("LM") as DateTime?;

        /// <summary>The name of the user who changed the row last; empty when unknown.</summary>
        [Display(Name = "LastModifiedBy")]
        public string UserNameModified => UserModified?.UserName ?? string.Empty;
    }
}
