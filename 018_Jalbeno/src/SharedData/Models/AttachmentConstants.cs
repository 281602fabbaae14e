/*
 * Fixed set of attachment category names. Each constant's value is its own identifier through
 * nameof, and AllCategories gathers all seventeen constants, in declaration order, for code that
 * enumerates them.
 */
namespace Jalbeno.SharedData.Models
{
    public static class AttachmentConstants
    {
        public static class Categories
        {
            /// <summary>
            /// nameof yields the identifier's text, so ActivityAttachments holds
            /// "ActivityAttachments". Renaming a constant therefore also changes its string value,
            /// and existing values stored elsewhere would no longer match.
            /// </summary>
            public const string ActivityAttachments = nameof(ActivityAttachments);
            public const string PersonAttachments = nameof(PersonAttachments);
            public const string Production = nameof(Production);
            public const string Resource = nameof(Resource);
            public const string ResourceContainer = nameof(ResourceContainer);
            public const string ResourceObjectAttachments = nameof(ResourceObjectAttachments);
            public const string RoleJobStep = nameof(RoleJobStep);
            public const string StageAttachments = nameof(StageAttachments);
            public const string Template = nameof(Template);
            public const string ContractConfirmation = nameof(ContractConfirmation);
            public const string Orders = nameof(Orders);
            public const string MeasureParticipationAttachments = nameof(MeasureParticipationAttachments);
            public const string MeasureTypeAttachments = nameof(MeasureTypeAttachments);
            public const string DutyRosterPeriodStatus = nameof(DutyRosterPeriodStatus);
            public const string TourAttachments = nameof(TourAttachments);
            public const string TravelAttachments = nameof(TravelAttachments);
            public const string DashboardTileAttachments = nameof(DashboardTileAttachments);

            /// <summary>
            /// Hand-maintained list that mirrors the seventeen constants above in the same order. A
            /// new constant must be added here as well, or code iterating AllCategories will not
            /// see it.
            /// </summary>
            public static string[] AllCategories =
            {
                ActivityAttachments,
                PersonAttachments,
                Production,
                Resource,
                ResourceContainer,
                ResourceObjectAttachments,
                RoleJobStep,
                StageAttachments,
                Template,
                ContractConfirmation,
                Orders,
                MeasureParticipationAttachments,
                MeasureTypeAttachments,
                DutyRosterPeriodStatus,
                TourAttachments,
                TravelAttachments,
                DashboardTileAttachments
            };
        }
        
    }
}
