/*
 * Wraps one cast position (an optional cast, its activity, basic cast and optional contract) for
 * display. It derives a short status text with a colour, a longer multi-line status text and a
 * display name. Each is computed on first access and cached in a field. Saving the cast raises
 * afterDataSave, which clears the status caches so the next read recomputes them; the display name
 * cache is not cleared. When showFees is set, the short status shows summed fees instead of cast
 * status. Many members fall back to the contract or to neutral values when Cast is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Cast
{
    public class CastInformation
    {
        [CanBeNull]
        public ts_DataCast Cast { get; }
        public DisplayedFeeType FeeType { get; }
        [NotNull] public ts_DataActivity Activity { get; }
        [NotNull] public BasicCastPositionData BasicCast { get; }
        [CanBeNull] public ts_DataContractEngagement ContractRole { get; set; }
        [CanBeNull] public ts_DataContract Contract { get; }
        /// <summary>
        /// Written as a side effect of MakeStatusShort and MakeInfoTextFees, so it is only
        /// meaningful after StatusInformationShort or CastStatusColor has run.
        /// </summary>
        public bool ImportantInformation { get; set; }

        [CanBeNull]
        IList<IFeePerCast> m_castFee;

        [CanBeNull]
        readonly bool m_showFees;

        string m_statusInformation;
        string m_statusInformationText;
        string m_displayName;
        /// <summary>
        /// Color.Empty means not yet computed; it is reset to Color.Empty on save.
        /// </summary>
        Color m_statusColor = Color.Empty;

        /// <summary>
        /// Subscribing to afterDataSave ties cache invalidation to saves of this cast; without a
        /// cast there is nothing to subscribe to.
        /// </summary>
        public CastInformation([CanBeNull] ts_DataCast cast, [NotNull] ts_DataActivity activity, [NotNull] BasicCastPositionData basicCast, [CanBeNull] ts_DataContract contract, [CanBeNull] IList<IFeePerCast> fees, DisplayedFeeType feeType, DisplayedNameType name, bool showFees)
        {
            Cast = cast;
            m_castFee = fees;
            Activity = activity;
            BasicCast = basicCast;
            Contract = contract;
            FeeType = feeType;
            NameType = name;
            m_showFees = showFees;

            if (Cast != null)
            {
                Cast.afterDataSave += m_cast_afterDataSave;
            }
        }

        /// <summary>
        /// The cache check uses the text field only. If CastStatusID is 0 and no contract-date
        /// branch sets a text, the text stays null, so this returns null and the next call runs
        /// MakeStatusShort again.
        /// </summary>
        public string StatusInformationShort()
        {
            if (m_statusInformation == null)
            {
                MakeStatusShort();
            }

            return m_statusInformation;
        }

        /// <summary>
        /// The colour is produced by the same computation as the short text, so the check on
        /// m_statusInformation decides whether both need rebuilding.
        /// </summary>
        public Color CastStatusColor()
        {
            if (m_statusInformation == null)
            {
                MakeStatusShort();
            }

            return m_statusColor;
        }

        public string StatusInformationText
        {
            get
            {
                if (m_statusInformationText == null)
                {
                    MakeStatusText();
                }

                return m_statusInformationText;
            }
        }

        /// <summary>
        /// A missing cast yields int.MaxValue, which is larger than any real cast ID.
        /// </summary>
        public int CastIdOrMax
        {
            get { return Cast != null ? Cast.CastId : int.MaxValue; }
        }

        public bool IsCanceled
        {
            get { return Cast != null && Cast.IsCanceled; }
        }

        public bool IsCover
        {
            get { return Cast != null && Cast.IsCover; }
        }

        public bool IsSecret
        {
            get { return Cast != null && Cast.IsSecret; }
        }

        /// <summary>
        /// Falls back from the cast's person to the contract's person, and to int.MaxValue when
        /// neither exists.
        /// </summary>
        public int PersonId => Cast != null ? Cast.PersonId : Contract != null ? Contract.PersonId : int.MaxValue;
        public ts_DataContractDate ContractDate => Cast != null ? Cast.ContractDate : null;
        public ts_DataPerson Person => Cast != null ? Cast.Person : Contract != null ? Contract.Person : null;

        public Color CastBackColor
        {
            get { return Cast != null ? Cast.CastBackColor : Color.Empty; }
        }

        public bool ShowNoContract
        {
            // True only for an existing cast with no contract whose status is neither
            // ContractSigned nor Canceled and whose person is not in a collective contact
            // category.
            get { return Cast != null && Cast.Contract == null && Cast.CastStatus.CastStatus != ts_DataCastStatus.CastStatusTyp.ContractSigned && Cast.CastStatus.CastStatus != ts_DataCastStatus.CastStatusTyp.Canceled && !Cast.Person.ContactCategory.IsCollectiv; }
        }

        public string DisplayedName
        {
            get
            {
                // Computed once per instance. A DisplayedNameType value with no case leaves the
                // field null, so the name is recomputed and returned as null.
                if (m_displayName == null)
                {
                    switch (NameType)
                    {
                        case DisplayedNameType.Unknown: m_displayName = string.Empty; break;
                        case DisplayedNameType.CastPerson: m_displayName = Cast == null ? string.Empty : Cast.Person.KeyName; break;
                        case DisplayedNameType.ContractPerson: m_displayName = Contract == null ? string.Empty : Contract.Person.KeyName; break;
                        // Joins the KeyName of every basic-cast entry with ", "; null entries or
                        // persons go through the selector as null.
                        case DisplayedNameType.BasicCast: m_displayName = BasicCast?.BasicCast?.JoinToString(", ", n => n?.Person?.KeyName); break;
                        case DisplayedNameType.EnsembleNn: m_displayName = Properties.Resources.CastInformation_DisplayedName_EnsembleNotNominated; break;
                        case DisplayedNameType.GuestNn: m_displayName = Properties.Resources.CastInformation_DisplayedName_GuestNotNominated; break;
                    }
                }

                return m_displayName;
            }
        }

        public DisplayedNameType NameType { get; }

        /// <summary>
        /// Each access creates a new SolidBrush, which the caller must dispose. It is gray when
        /// there is no cast or the cast is a cover, blue for internal-use-only printing, and black
        /// otherwise.
        /// </summary>
        public Brush Brush => Cast == null ? new SolidBrush(Color.Gray) : new SolidBrush(Cast.IsCover ? Color.Gray : Cast.PrintInternalEffective == ts_CastPrint.OnlyForInternalUse ? Color.Blue : Color.Black);
        [CanBeNull] public IList<IFeePerCast> CastFee { get => m_castFee; set => m_castFee = value; }

        /// <summary>
        /// Later steps overwrite earlier ones. The cast status sets the base text and colour, a
        /// contract date may replace both, and a cancelled cast always ends red.
        /// </summary>
        void MakeStatusShort()
        {
            if (m_showFees)
            {
                MakeInfoTextFees();
                return;
            }

            if (Cast == null)
            {
                ImportantInformation = false;
                m_statusInformation = string.Empty;
                return;
            }

            m_statusColor = Cast.CastStatus.ForeColor;
            ImportantInformation = false;
            // A status ID of 0 leaves the short text unset, possibly null, unless a contract-date
            // branch fills it.
            if (Cast.CastStatusID != 0)
            {
                m_statusInformation = Cast.CastStatus.NameShort;
            }

            // Reset to false first, then raised when the secret state differs from the status
            // default or a note exists; the contract-date checks below can raise it further.
            ImportantInformation = !IsLockStateDefault() || Cast.Note != string.Empty;
            if (Cast.ContractDate != null)
            {
                if (Cast.ContractDate.IsCanceled)
                {
                    m_statusInformation = Properties.Resources.CastInformation_ContractDateCanceledSign;
                    m_statusColor = Color.Red;
                    ImportantInformation = true;
                }
                else if (Cast.ContractDate.Status.StatusTyp >= ts_DataPersContractDateStatus.CDStatusTyp.Tentative)
                {
                    // Links the contract date back to this cast before its data status is read, as
                    // MakeStatusText also does.
                    Cast.ContractDate.Cast = Cast;
                    if (Cast.ContractDate.GetDataStatus(out _, ts_evt.ConsiderStartTimeOfContractDatesOnToDoChecking) != ts_DataContractDate.DataStatus.Updated)
                    {
                        ImportantInformation = true;
                        m_statusColor = Color.Red;
                    }
                    else
                    {
                        m_statusColor = Cast.ContractDate.Status.ForeColor;
                    }

                    // Example: a cast below ContractSigned whose contract date is past Proposed is
                    // flagged as important even when its data is up to date.
                    if (Cast.CastStatus.CastStatus < ts_DataCastStatus.CastStatusTyp.ContractSigned && Cast.ContractDate.Status.StatusTyp > ts_DataPersContractDateStatus.CDStatusTyp.Proposed)
                    {
                        ImportantInformation = true;
                    }

                    // For any contract date at or above Tentative, its short status name replaces
                    // the cast status text.
                    m_statusInformation = Cast.ContractDate.Status.NameShort;
                }
            }
            else if (Cast.CastStatus.CastStatus == ts_DataCastStatus.CastStatusTyp.ContractSigned && Cast.Contract?.ContractType?.ContractTypesCategory == ts_DataContractType.ts_ContractTypesCategory.Ton)
            {
                m_statusColor = Color.Green;
            }

            // Applied last so that a cancelled cast is red whatever colour the branches above
            // chose.
            if (Cast.IsCanceled)
            {
                m_statusColor = Color.Red;
            }
        }

        /// <summary>
        /// Sums Fee over the list and formats it with "N0", which gives group separators and no
        /// decimals in the current culture. For example, 1200.4 and 300 give "1,500" under en-US. A
        /// null list gives an empty string. Role and uncast-contract fees are shown in gray, and
        /// fee mode never marks information as important.
        /// </summary>
        void MakeInfoTextFees()
        {
            m_statusColor = Color.Black;
            switch (FeeType)
            {
                case DisplayedFeeType.NoFee: m_statusInformation = string.Empty; break;
                case DisplayedFeeType.ContractFee: m_statusInformation = m_castFee?.Sum(n => n.Fee).ToString("N0") ?? string.Empty; break;
                case DisplayedFeeType.RoleFee:
                case DisplayedFeeType.ContractUncastedFee:
                    m_statusInformation = m_castFee?.Sum(n => n.Fee).ToString("N0") ?? string.Empty;
                    m_statusColor = Color.Gray;
                    break;

                default: m_statusInformation = string.Empty; break;
            }

            ImportantInformation = false;
        }

        /// <summary>
        /// Requires a non-null Cast. The result is false only when the cast status defaults to
        /// secret and the cast is not secret; every other combination, including cover or cancelled
        /// casts, returns true.
        /// </summary>
        bool IsLockStateDefault()
        {
            if (Cast.IsCover || Cast.IsCanceled)
            {
                if (Cast.IsSecret)
                {
                    return true;
                }
            }

            return !Cast.CastStatus.DefaultSecretState || Cast.IsSecret;
        }

        /// <summary>
        /// A position without a cast gets an empty text. Lines are joined with
        /// Environment.NewLine.
        /// </summary>
        void MakeStatusText()
        {
            m_statusInformationText = string.Empty;
            if (Cast == null)
            {
                return;
            }

            // Lines are appended in a fixed order: cover, note, cancellation, approval or lock
            // notes, cast status, then contract-date details.
            if (Cast.IsCover)
            {
                m_statusInformationText = m_statusInformationText.Add(Properties.Resources.CastInformation_CoverText, Environment.NewLine);
            }

            if (Cast.Note != string.Empty)
            {
                // The note carries an extra trailing NewLine in addition to the separator.
                m_statusInformationText = m_statusInformationText.Add(Cast.Note + Environment.NewLine, Environment.NewLine);
            }

            if (Cast.IsCanceled)
            {
                m_statusInformationText = m_statusInformationText.Add(Properties.Resources.CastInformation_CanceledText, Environment.NewLine);
            }

            if (Cast.IsSecret == false && Cast.IsCover)
            {
                m_statusInformationText = m_statusInformationText.Add(Properties.Resources.CastInformation_CoverCastIsApproved, Environment.NewLine);
            }

            if (!IsLockStateDefault())
            {
                m_statusInformationText = m_statusInformationText.Add(Cast.IsSecret ? Properties.Resources.CastInformation_ConfirmedCastIsLocked : Properties.Resources.CastInformation_UnconfirmedCastIsApproved, Environment.NewLine);
            }

            m_statusInformationText = m_statusInformationText.Add(string.Format(Properties.Resources.CastInformation_CastStatus, Cast.CastStatus.Name), Environment.NewLine);
            if (Cast.ContractDate != null)
            {
                // These two checks end the text early, so no contract-date status line is added
                // when cancellation states disagree.
                if (Cast.ContractDate.IsCanceled && Cast.IsCanceled == false)
                {
                    m_statusInformationText = m_statusInformationText.Add(Properties.Resources.CastInformation_ContractDateCanceledButCastNotCanceled, Environment.NewLine);
                    return;
                }

                // Because the check above already returned when only the contract date is
                // cancelled, the second clause is reached only when both are cancelled and the
                // contract date is Proposed.
                if (Cast.IsCanceled && Cast.ContractDate.IsCanceled == false || Cast.ContractDate.IsCanceled && Cast.ContractDate.Status.StatusTyp == ts_DataPersContractDateStatus.CDStatusTyp.Proposed)
                {
                    m_statusInformationText = m_statusInformationText.Add(Properties.Resources.CastInformation_CastIsCanceledButContractDateIsUnconfirmed, Environment.NewLine);
                    return;
                }

                m_statusInformationText = m_statusInformationText.Add(string.Format(Properties.Resources.CastInformation_ContractDateStatus, Cast.ContractDate.Status.Name), Environment.NewLine);
                // The data-status comparison runs only past Proposed; the out string describes the
                // differences and is inserted into the unconfirmed-changes message.
                if (Cast.ContractDate.Status.StatusTyp > ts_DataPersContractDateStatus.CDStatusTyp.Proposed)
                {
                    Cast.ContractDate.Cast = Cast;
                    if (Cast.ContractDate.GetDataStatus(out string Comparison, ts_evt.ConsiderStartTimeOfContractDatesOnToDoChecking) != ts_DataContractDate.DataStatus.Updated)
                    {
                        m_statusInformationText = m_statusInformationText.Add(string.Format(Properties.Resources.CastInformation_UnconfirmedChanges, Comparison), Environment.NewLine);
                    }
                }

                // This is the same condition that sets ImportantInformation in MakeStatusShort, so
                // both texts agree on when the cast needs confirming.
                if (Cast.CastStatus.CastStatus < ts_DataCastStatus.CastStatusTyp.ContractSigned && Cast.ContractDate.Status.StatusTyp > ts_DataPersContractDateStatus.CDStatusTyp.Proposed)
                {
                    m_statusInformationText = m_statusInformationText.Add(Properties.Resources.CastInformation_ConfirmCast, Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Setting both texts back to null makes the next StatusInformationShort, CastStatusColor
        /// or StatusInformationText call rebuild from the saved cast.
        /// </summary>
        void m_cast_afterDataSave(object sender, EventArgs e)
        {
            m_statusInformation = null;
            m_statusColor = Color.Empty;
            m_statusInformationText = null;
        }
    }
}
