/*
 * Declares the cash-command service. It builds new commands for a person and period under a
 * CreateCashCommandMergeOption, adds positions from contract dates, produces remark text from
 * casts and a department, and exposes saveable CashCommandsSettings.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.Management.Options;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// GetNewCashCommand returns a named tuple of the main command and further commands. Its
    /// existing command and person arguments must be non-null, while productions may be null.
    /// </summary>
    public interface ICashCommandService
    {
        (ts_DataCashCommand CashCommand, IEnumerable<ts_DataCashCommand> AddtionalCashCommand) GetNewCashCommand([NotNull] ts_DataCashCommand_C existing,
            IEnumerable<ts_DataCashCommand> personCashCommands, [NotNull] ts_DataPerson person, Zeitraum period,
            [CanBeNull] IEnumerable<ts_DataProduction> productions,
            CreateCashCommandMergeOption merge, DateTime cashDate);


        /// <summary>
        /// Returns a bool. All three arguments must be non-null.
        /// </summary>
        bool AddCashCommandPositions([NotNull] IEnumerable<ts_DataContractDate> contractDates,
            [NotNull] ts_DataCashCommand command, [NotNull] CashCommandInformation information);

        void SaveSettings();

        CashCommandsSettings CashCommandsSettings { get; }

        /// <summary>
        /// The department may be null. One overload takes a single cast and the other a sequence of
        /// casts.
        /// </summary>
        string GetRemarksValue([NotNull] IEnumerable<ts_DataCast> cast, [CanBeNull] ts_DataDepartment department);

        string GetRemarksValue([NotNull] ts_DataCast cast, [CanBeNull] ts_DataDepartment department);

        /// <summary>
        /// The caller supplies the sort position and the remark text for the new position.
        /// </summary>
        ts_DataCashCommandPos CreateNewPosition(ts_DataCashCommand command, CashCommandInformation information,
            int sort, string remark);
    }


    /// <summary>
    /// LocalizedEnumConverter is attached through TypeConverter, so these values are turned into
    /// strings through it.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(LocalizedEnumConverter))]
    public enum CreateCashCommandMergeOption
    {
        OnlyOne,

        AutoMergePerProduction,

        AutoMergePerAllocationGroup,

        AlwaysCreateNew,

        AutoMergeAll,

        /// <summary>
        /// No merging: a cleared command of exactly the period stops creating a new one.
        /// </summary>
        Disable,

        /// <summary>
        /// No merge option chosen (the month closing): the creator makes a new command.
        /// </summary>
        None
    }
}
