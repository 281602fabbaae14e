/*
 * Answers cast-rule questions for a pair of activity type and role type. The answers come from a
 * dictionary built from every CastRules row and kept in the shared LazyCache under one fixed key
 * for 180 minutes. Every public query goes through the same cached lookup, so a rule changed in
 * the database only shows up after the entry expires. A pair without a rule gets defaults: not
 * required, zero lead times, and auto-cast allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LazyCache;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.Data
{
    public class CastRuleManager
    {
        private readonly JalbenoContext _context;

        private readonly IAppCache _appCache;


        /// <summary>
        /// Cache key for the whole rule dictionary; every manager instance uses it, so the
        /// dictionary is built once per expiry rather than once per manager.
        /// </summary>
        private const string KEY = "castRules";

        public CastRuleManager(JalbenoContext context, IAppCache memoryCache, ILogger<CastRuleManager> log)
        {
            _context = context;
            _appCache = memoryCache;
        }
        private Dictionary<(int activityTypeId, int roleTypeId), CastRuleSettings> GetCastRuleByActivityTyp()
        {
            // GetOrAdd runs the factory only on a miss. Create contains no await, so .Result
            // returns the finished dictionary synchronously. Expiry is absolute, 180 minutes after
            // the build.
            return _appCache.GetOrAdd(KEY, () => Create().Result, DateTime.UtcNow.AddMinutes(180));
        }

        public bool IsInRoleTypeRequired(int activityTypeId, int roleTypeId)
        {
            // True whenever a rule row exists for the pair; the answer comes from key presence
            // alone, and the rule's flags are not read.
            return GetCastRuleByActivityTyp().ContainsKey((activityTypeId, roleTypeId));
        }

        public int GetLeadTimeMinutes(int activityTypeId, int roleTypeId)
        {

            return GetCastRuleByActivityTyp().TryGetValue((activityTypeId, roleTypeId), out var castRuleSettings)
                ? castRuleSettings.PreparationMinutes
                : 0;

        }
        public int GetPostLeadTimeMinutes(int activityTypeId, int roleTypeId)
        {

            return GetCastRuleByActivityTyp().TryGetValue((activityTypeId, roleTypeId), out var castRuleSettings)
                ? castRuleSettings.PostProcessingMinutes
                : 0;
        }
        public (int ArrivalMinutes, int DepartureMinutes) GetLeadTimesMinutes(int activityTypeId,
            int roleTypeId)
        {
            return GetCastRuleByActivityTyp().TryGetValue((activityTypeId, roleTypeId), out var castRuleSettings)
                ? (castRuleSettings.PreparationMinutes, castRuleSettings.PostProcessingMinutes)
                : (0,0);
        }

        public bool IsRoleTypeAutoCast(int activityTypeId, int roleTypeId)
        {
            // With no rule for the pair, auto-cast counts as allowed; with a rule, its AutoCast
            // flag decides.
            return !GetCastRuleByActivityTyp().TryGetValue((activityTypeId, roleTypeId), out var castRuleSettings) || castRuleSettings.AutoCast;
        }
        private async Task<Dictionary<(int activityTypeId, int roleTypeId), CastRuleSettings>> Create()
        {
            // Loads the entire table untracked, because the result is only read and then cached.
            var rules = _context.CastRules.AsNoTracking().ToList();
            return rules.GroupBy(n => Tuple.Create(n.ActivityTypeId, n.RoleTypeId)).ToDictionary(n => (n.Key.Item1, n.Key.Item2),
                n =>
                {
                    // Single throws when two rows share the same activity type and role type, so
                    // duplicate rows make the cache build fail.
                    var rule = n.Single();
                    return new CastRuleSettings(rule.AutoCast, rule.IsMandatory, rule.PreparationMinutes,
                        rule.PostProcessingMinutes);

                });
        }




    }

    public readonly struct CastRuleSettings
    {
        public CastRuleSettings(bool autoCast, bool isMandatory, int preparationMinutes, int postProcessingMinutes)
        {
            AutoCast = autoCast;
            IsMandatory = isMandatory;
            PreparationMinutes = preparationMinutes;
            PostProcessingMinutes = postProcessingMinutes;
        }

        public bool AutoCast { get; }
        public bool IsMandatory { get; }
        public int PreparationMinutes { get; }
        public int PostProcessingMinutes { get; }


    }
}
