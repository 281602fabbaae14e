using System;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.Dispo.Activities;
    // Comparer pour comparer les créneaux occupés par les activités 
    public class ActivityResourceObjectOverlapComparer : IEqualityComparer<ts_DataActivityResourceObject>
    {
    /// <summary>
    /// Not a true equality: returns true only for two different rows on the same resource object,
    /// from different activities, whose blocking periods overlap. It is neither reflexive nor
    /// transitive, so set or dictionary use keeps only conflict partners.
    /// </summary>
    public bool Equals(ts_DataActivityResourceObject x, ts_DataActivityResourceObject y)
        {
            // Ignore la comparaison d'un objet avec lui-même
            if (x.ActivitiesResourceObjectsId == y.ActivitiesResourceObjectsId) return false;

            // Les créneaux ne sont pas communs si les objets de ressources ne sont pas les mêmes
           if (x.ResourceObjectId != y.ResourceObjectId) return false;

            // Ignore les comparaison entre la même activité
            if (x.Activity.Equals(y.Activity)) return false;

            // Est-ce que les périodes de blocage se chevauchent ?
            return x.BlockingPeriod.OverlapsWith(y.BlockingPeriod, Framework.Tools.PeriodComparisonType.Overlapping);
        }

        /// <summary>
        /// Hashing on ResourceObjectId alone lets every overlapping pair share a bucket, since
        /// Equals never matches across resource objects.
        /// </summary>
        public int GetHashCode(ts_DataActivityResourceObject obj)
        {
            return obj.ResourceObjectId;
        }
    }
