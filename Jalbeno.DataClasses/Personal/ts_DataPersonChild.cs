using System;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A relation of a person (Parent) to another one (ChildPers), e.g. an employee to the employer (table
    /// PersonRelations); the kind is stored by name in TypeOfRelation.
    /// </summary>
    [ts_Table("PersonRelationId", "PersonRelations", "PersonRelation")]
    public class ts_DataPersonChild : ts_DataBase
    {
        public enum PersonRelationType
        {
            IsInAbhangigkeitVon,
            Employee,
            Employer,
            Partner,
            Vertraglich,
            MandateKunde,
            MandateAnsprechpartner,
        }

        private ts_DataPerson m_parent;
        private ts_DataPerson m_child;

        public int PersonRelationId => Get<int>("PersonRelationId");
        public int PersonId { get => Get<int>("PersonId"); set { Set("PersonId", value); m_parent = null; } }
        public int ChildPersonId { get => Get<int>("ChildPersonId"); set { Set("ChildPersonId", value); m_child = null; } }
        public string Function { get => Get<string>("FunctionName"); set => Set("FunctionName", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public DateTime? StartDate { get => Get<DateTime?>("StartDate"); set => Set("StartDate", value?.Date); }
        public DateTime? EndDate { get => Get<DateTime?>("EndDate"); set => Set("EndDate", value?.Date); }

        /// <summary>The kind of relation; null when none (or an unknown one) is stored.</summary>
        public PersonRelationType? ArtOfRelation
        {
            get => Enum.TryParse<PersonRelationType>(Get<string>("TypeOfRelation"), true, out var t) && Enum.IsDefined(typeof(PersonRelationType), t) ? t : null;
            set => Set("TypeOfRelation", value?.ToString());
        }

        /// <summary>Whether the relation is not in force today (before its start or after its end).</summary>
        public bool IsInactive => StartDate > DateTime.Today || EndDate < DateTime.Today;

        public ts_DataPerson Parent
        {
            get => m_parent ??= new ts_DataPerson_C(Connection ?? ts_evt.aktConnection, PersonId).FirstOrDefault();
            internal set => m_parent = value;
        }

        public ts_DataPerson ChildPers => m_child ??= new ts_DataPerson_C(Connection ?? ts_evt.aktConnection, ChildPersonId).FirstOrDefault();

        public string ChildName => ChildPers?.FullName ?? string.Empty;

        /// <summary>The relation to the contact person at the related company (an agency's agent, say) this relation goes through; null when none.</summary>
        public int? ContactPersonConnectionId { get => Get<int?>("ContactPersonConnectionId"); set => Set("ContactPersonConnectionId", value); }
        public ts_DataPersonChild ContactPersonConnection => ContactPersonConnectionId is int id ? new ts_DataPersonChild_C(Connection ?? ts_evt.aktConnection, id).FirstOrDefault() : null;
        public ts_DataPerson ContactPerson => ContactPersonConnection?.ChildPers;
    }
}
