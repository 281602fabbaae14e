/*
 * Describes a work area inside a department, with an optional qualification category, salary level
 * and default measure group, and the values Sort, BlockNo and PageBreakBefore. It lists the
 * contract departments, production task templates, project tasks, role types and group memberships
 * that use it.
 */
namespace Jalbeno.Data.Models
{
    public partial class WorkArea
    {
        public int WorkAreaId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Non-nullable, so each work area carries one department id, while the three optional
        /// links use nullable ids.
        /// </summary>
        public int DepartmentId { get; set; }
        public int Sort { get; set; }
        public DateTime Lm { get; set; }
        public int? Um { get; set; }
        public DateTime Lc { get; set; }
        public int? Uc { get; set; }
        public int BlockNo { get; set; }
        public string Note { get; set; }
        public int? QualificationCategoryId { get; set; }
        public int? SalaryLevelId { get; set; }
        public string ExternalId { get; set; }
        public int? NumberOfPositions { get; set; }
        public bool PageBreakBefore { get; set; }
        public bool IsInactive { get; set; }
        public int? DefaultMeasureGroupId { get; set; }

        public virtual MeasureGroup DefaultMeasureGroup { get; set; }
        public virtual Department Department { get; set; }
        public virtual QualificationCategory QualificationCategory { get; set; }
        public virtual SalaryLevel SalaryLevel { get; set; }
        /// <summary>
        /// All five collections start as empty lists, so a new work area can be enumerated without
        /// null checks.
        /// </summary>
        public virtual ICollection<ContractDepartment> ContractDepartments { get; set; } = new List<ContractDepartment>();
        public virtual ICollection<ProductionTaskTemplate> ProductionTaskTemplates { get; set; } = new List<ProductionTaskTemplate>();
        public virtual ICollection<ProjectTask> ProjectTasks { get; set; } = new List<ProjectTask>();
        public virtual ICollection<RoleType> RoleTypes { get; set; } = new List<RoleType>();
        public virtual ICollection<WorkAreaGroupMember> WorkAreaGroupMembers { get; set; } = new List<WorkAreaGroupMember>();
    }
}
