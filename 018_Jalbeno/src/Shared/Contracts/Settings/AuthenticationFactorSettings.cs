/*
 * Settings object that keeps an on/off flag for each authentication factor type and carries the
 * Web / Authentication-Factor-Settings SettingsInfo tag. The constructor starts every enum value
 * at false, and the getter fills in any value that an assigned dictionary lacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.Shared.Contracts.Settings
{
    [SettingsInfo("Web", "Authentication-Factor-Settings")]
    public class AuthenticationFactorSettings
    {
        private Dictionary<AuthenticationFactorType, bool> _allowedAuthenticationFactors;

        public Dictionary<AuthenticationFactorType, bool> AllowedAuthenticationFactors
        {
            get
            {
                // Fills in false for any enum value missing from a dictionary assigned through the
                // setter, so readers see a key for each factor. This changes the stored dictionary
                // in place.
                foreach (AuthenticationFactorType authenticationFactor in Enum.GetValues(
                             typeof(AuthenticationFactorType)))
                {
                    if (!_allowedAuthenticationFactors.ContainsKey(authenticationFactor))
                    {
                        _allowedAuthenticationFactors[authenticationFactor] = false;
                    }
                }

                return _allowedAuthenticationFactors;
            }
            set => _allowedAuthenticationFactors = value;
        }

        public AuthenticationFactorSettings()
        {
            // Creates one false entry per enum value, so an enum with three members yields three
            // keys, all false.
            _allowedAuthenticationFactors = Enum.GetValues(typeof(AuthenticationFactorType)).Cast<AuthenticationFactorType>()
                .ToDictionary(e => e, _ => false);
        }
    }
}
