/*
 * Holds the user's choices for a person report, such as season, period, report, persons, bonuses,
 * sorting and module. Season, Period, Report and Reports raise PropertyChanged so bound views can
 * react. Setting Season also assigns Period through its property, which raises its own event
 * first. SetSeasonWithoutPeriodChangedEvent writes both fields directly and raises only the Season
 * event. LoadData collects the contracts the current user may view for a period and module and
 * adds cast persons who have no such contract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Plan
{
    public class PersonReportConfiguration : INotifyPropertyChanged
    {
        private  Zeitraum                      m_period;
        private     ts_DataSeason                     m_season;
        private     ts_DataPersonReport m_report;
        private IList<ts_DataPersonReport>      m_reports;

        public ts_DataSeason Season
        {
            get => m_season;
            set
            {
                // Reassigning the same season raises no events and leaves Period untouched.
                if (m_season == value) return;
                m_season = value;
                // Goes through the Period property, so listeners get a Period notification before
                // the Season notification.
                Period = m_season.Period;
                OnPropertyChanged(nameof(Season));
            }
        }

        public void SetSeasonWithoutPeriodChangedEvent(ts_DataSeason season) 
        {
            m_season = season;
            // Writes the field directly, so no Period notification is raised even when the period
            // changes.
            m_period = m_season.Period;
            OnPropertyChanged(nameof(Season));
        }

        public ts_DataPersonReport Report
        {
            get => m_report; set
            {
                if (m_report == value) return;
                m_report = value;
                // The event is raised under the name ReportConfiguration, not Report, so listeners
                // must watch for that name.
                OnPropertyChanged("ReportConfiguration");
            }
        }

        public Zeitraum Period
        {
            get => m_period;
            set
            {
                if (m_period == value) return;
                m_period = value;
                OnPropertyChanged(nameof(Period));
            }
        }

        public IList<PersonReportWidgets.PersonSelectorNodeData> Persons { get; set; }

        [CanBeNull]
        public ts_DataProduction Production { get; set; }

        public IList<ts_DataPersonReport> Reports
        {
            get => m_reports;
            set
            {
                if (m_reports == value) return;
                m_reports = value;
                OnPropertyChanged(nameof(Reports));
            }
        }

        public Boolean                      ByBasicCast               { get; set; }
        public EngageCause                  EngageCause               { get; set; }
        public ts_DataPersonReport.SortingBy           Sorting                   { get; set; }
        public IList<ts_DataBonus>          Bonuses                   { get; set; }
        public Boolean?                     PositionsWithoutBonus     { get; set; }
        public ts_Module                    Module                    { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public IList<ts_DataContractDepartment> LoadData(Zeitraum period, ts_Module module)
        {
            Module                               = module;
            // A user group counts only if it belongs to the employee permission area, carries the
            // Viewable contract flag, and its owner group's module bits overlap the requested
            // module.
            IEnumerable<ts_DataOwnerGroup> accessGroups                     = ts_evt.Security.User.UserGroups.Where(ug => ug.PermissionArea == ts_DataPermission.ts_PermissionArea.mitarbeiter && ((ContractDataPermissions)ug.OptionsFlag).HasFlag(ContractDataPermissions.Viewable) && (ug.OwnerGroup.Modul & module) != 0).Select(ug => ug.OwnerGroup);

            ContractFilter filter = new ContractFilter
            {
                Period            = period,
                OwnerGroups       = accessGroups,
                PreLoadingData    = ContractFilter.PreLoading.Medium
            };

            var contractCollection    = new ts_DataContract_C(ts_evt.aktConnection, filter);
            contractCollection.LoadPersonen();

            // Keeps only main work areas whose period overlaps the requested one. They are sorted
            // by SortKey before grouping, so each person's contracts stay in that order and the
            // persons follow the order of their first contract.
            var nodeDatas               = contractCollection.SelectMany(n => n.ContracralviVia.Where(n2 => n2.IsMainWorkArea && n2.WorkAreaPeriod.OverlapsWith(period)))
                                                            .OrderBy(       n2 => n2.SortKey)
                                                            .GroupBy(       c => c.Contract.Person)
                                                            .Select(        g => new PersonReportWidgets.PersonSelectorNodeData { Person = g.Key, Contracts =  g.ToList() })
                                                            .ToList();
      
            ts_DataPerson_C personCollection = new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter { Period = period, CastInPeriod = true, IncludeCoverCasted = true, CastInModule = module });
            // Persons cast in the module during the period, cover casts included, who have no node
            // yet get a node without a contract list.
            IEnumerable<PersonReportWidgets.PersonSelectorNodeData>     otherPersonNodes  = personCollection.Except(nodeDatas.Select(d => d.Person)).Select(p => new PersonReportWidgets.PersonSelectorNodeData { Person = p});

            nodeDatas.AddRange(otherPersonNodes);

            // Only the flattened contract entries are returned; the node list, including the added
            // persons, is not stored on this instance.
            return nodeDatas.SelectMany(d => d.Contracts).ToList();
        }
    }
}
