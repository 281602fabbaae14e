/*
 * Specializes the generic attachment-tools image converter field for role job steps by fixing its
 * service type, data class and attachment interface. It also tells the converter framework to use
 * the role-job-step image settings class for this field's settings.
 */
using System;
using System.ComponentModel;

using Jalbeno.Core.Attachments;

using Jalbeno.DataClasses.Dispo.Role;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class RoleJobStepAttachmentToolsImageConverterField :
        AttachmentToolsImageConverterField<IRoleJobStepAttachmentToolsService,
                                            ts_DataRoleJobStep,
                                            IRoleJobStepDataClassAttachment>
    {
        /// <summary>
        /// Chains to the two-argument constructor with string.Empty as the description, so a field
        /// built from a name alone has an empty description.
        /// </summary>
        public RoleJobStepAttachmentToolsImageConverterField([Localizable(false)] string name)
                : this(name, string.Empty)
        {
        }

        public RoleJobStepAttachmentToolsImageConverterField([Localizable(false)] string name,
                                                             [Localizable(true)] string description)
                : base(name, description)
        {
        }

        public override Type SettingsType => typeof(RoleJobStepImageAttachmentConverterFieldSettings);
    }
}
