/*
 * Carries the selection used for production and subscription suggestions as bindable properties.
 * Each setter ignores a value equal to the current one; otherwise it stores the value and raises
 * PropertyChanged with the property name, so listeners see only real changes.
 */
namespace Jalbeno.Dispo.Activities
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	using Jalbeno.DataClasses;
	using Jalbeno.DataClasses.Dispo;
	using Jalbeno.Framework.Annotations;

	public class ProductionAndSubscriptionSuggestionParameter : INotifyPropertyChanged
    {
		private ts_DataProduction m_selectedProduction;

		private ts_DataSubscription[] m_selectedSubscriptions;

		private DateTime m_date;

		private IEnumerable<ts_DataGenre> m_genres;

		private ts_DataSubscriptionType.TimeOfDay m_timeOfDay;

		private ts_DataVariant m_variant;

		private ts_DataLocation m_location;

		public event PropertyChangedEventHandler PropertyChanged;

		public ts_DataProduction SelectedProduction
		{
			get
			{
				return m_selectedProduction;
			}

			set
			{
				if (Equals(value, m_selectedProduction))
				{
					return;
				}

				m_selectedProduction = value;
				OnPropertyChanged("SelectedProduction");
			}
		}

		public ts_DataSubscription[] SelectedSubscriptions
		{
			get
			{
				return m_selectedSubscriptions;
			}

			set
			{
				// Arrays compare by reference here, so a new array holding the same subscriptions
				// still counts as a change.
				if (Equals(value, m_selectedSubscriptions))
				{
					return;
				}

				m_selectedSubscriptions = value;
				OnPropertyChanged("SelectedSubscriptions");
			}
		}

		public DateTime Date
		{
			get
			{
				return m_date;
			}

			set
			{
				// DateTime equality compares ticks only, so a value that differs just in Kind is
				// treated as unchanged.
				if (value.Equals(m_date))
				{
					return;
				}

				m_date = value;
				OnPropertyChanged("Date");
			}
		}

		public IEnumerable<ts_DataGenre> Genres
		{
			get
			{
				return m_genres;
			}

			set
			{
				if (Equals(value, m_genres))
				{
					return;
				}

				m_genres = value;
				OnPropertyChanged("Genres");
			}
		}

		public ts_DataSubscriptionType.TimeOfDay TimeOfDay
		{
			get
			{
				return m_timeOfDay;
			}

			set
			{
				if (value == m_timeOfDay)
				{
					return;
				}

				m_timeOfDay = value;
				OnPropertyChanged("TimeOfDay");
			}
		}

		public ts_DataVariant Variant
		{
			get
			{
				return m_variant;
			}

			set
			{
				if (Equals(value, m_variant))
				{
					return;
				}

				m_variant = value;
				OnPropertyChanged("Variant");
			}
		}

		public ts_DataLocation Location
		{
			get
			{
				return m_location;
			}

			set
			{
				if (Equals(value, m_location))
				{
					return;
				}

				m_location = value;
				OnPropertyChanged("Location");
			}
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The handler is copied first, so an unsubscription between the null check and the
			// call cannot leave it null.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
