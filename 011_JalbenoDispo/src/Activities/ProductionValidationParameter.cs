/*
 * Holds the inputs for a production validation as an object that can be data-bound: subscriptions,
 * date, genres, time of day, variant and location. Each setter returns early when the new value
 * equals the stored one. Otherwise it stores the value and raises PropertyChanged with that
 * property's name. Listeners therefore see one notification per real change, and they read the
 * current value back through the getter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using static Jalbeno.DataClasses.Dispo.ts_DataSubscriptionType;

namespace Jalbeno.Dispo.Activities;

public class ProductionValidationParameter : INotifyPropertyChanged
{
    private ts_DataSubscription[] m_subscriptions;
    private DateTime m_date;
    private IEnumerable<ts_DataGenre> m_genres;
    private TimeOfDay m_timeOfDay;
    private ts_DataVariant m_variant;

    public ts_DataSubscription[] Subscriptions { 
        get => m_subscriptions;
        set
        {
            // Equals(object, object) compares arrays by reference, so assigning a new array with
            // the same elements still notifies, while changing elements of the current array in
            // place does not.
            if (Equals(value, m_subscriptions))
            {
                return;
            }

            m_subscriptions = value;
            OnPropertyChanged();
        }
    }

    public DateTime Date
    {
        get => m_date;
        set
        {
            // DateTime.Equals compares ticks only, so two values that differ only in Kind count as
            // equal and raise no notification.
            if (value.Equals(m_date))
            {
                return;
            }

            m_date = value;
            OnPropertyChanged();
        }
    }

    public IEnumerable<ts_DataGenre> Genres
    {
        get => m_genres;
        set
        {
            // Setting null while the stored value is already null returns here without notifying.
            if (Equals(value, m_genres))
            {
                return;
            }
            m_genres = value;
            OnPropertyChanged();
        }
    }

    public TimeOfDay TimeOfDay
    {
        get => m_timeOfDay;
        set
        {
            if (value == m_timeOfDay)
            {
                return;
            }

            m_timeOfDay = value;
            OnPropertyChanged();
        }
    }

    public ts_DataVariant Variant
    {
        get => m_variant;
        set
        {
            if (Equals(value, m_variant))
            {
                return;
            }

            m_variant = value;
            OnPropertyChanged();
        }
    }


    private ts_DataLocation m_location;

    public ts_DataLocation Location
    {
        get => m_location;
        set
        {
            if (Equals(value, m_location))
            {
                return;
            }

            m_location = value;
            OnPropertyChanged();
        }
    }


    /// <summary>
    /// Raised only after a setter has stored a value that differs from the previous one.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // The null-conditional call makes raising with no subscribers a no-op; CallerMemberName
        // fills propertyName with the calling setter's property, e.g. "Genres" from the Genres
        // setter.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
