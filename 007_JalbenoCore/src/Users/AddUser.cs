using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.Users
{
  /// <summary>
  /// Dialog to create a user for a contact.
  /// </summary>
  public class AddUser : IDataClass, INotifyPropertyChanged
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public AddUser(ts_DataPerson person, bool personExists, HashSet<string> names)
    {
      PersonExists = personExists;
      m_existingNames = names;
      Person = person;
      // The proposed login is first name and last name joined with a dot.
      m_userName = StringExtensions.Add(Person.FirstName, Person.LastName, ".");
      // Only the first email entry is used. If there is none, Email is null and a no-email warning
      // is produced.
      EmailObj = Person.ComEntries.FirstOrDefault(n => n.PersKTyp.Medium == ts_DataCommunicationType.KomTyp.Email);
      // The user is preselected for creation only when the initial name produces no warnings.
      Create = string.IsNullOrEmpty(Warnings);
    }

    /// <summary>
    /// The person ist already a user and does not need to be created.
    /// </summary>
    public bool PersonExists { get; }

    /// <summary>
    /// Current person.
    /// </summary>
    public ts_DataPerson Person { get; }

    /// <summary>
    /// Full name of the person.
    /// </summary>
    public string ContactName => Person.Fullname;

    /// <summary>
    /// The email communication type.
    /// </summary>
    private ts_DataKom EmailObj { get; set; }
    
    /// <summary>
    /// Backing field.
    /// </summary>
    private readonly HashSet<string> m_existingNames;

    /// <summary>
    /// True if the user can be created.
    /// </summary>
    public bool Create
    {
      // Create stays false while the login name is taken, whatever value was last set.
      get { return m_create && !Exists; }
      set { m_create = value; }
    }

    /// <summary>
    /// Information why the user can not be created.
    /// </summary>
    public string Warnings
    {
      get
      {
        // Warnings are joined with " / " in a fixed order: missing email, existing login, contact
        // that already has a login.
        string warnings = string.Empty;
        if (string.IsNullOrEmpty(Email))
        {
          warnings = warnings.Add(Properties.Resources.AddUser_Warnings_NoEMail, " / ");
        }

        if (Exists)
        {
          warnings = warnings.Add(string.Format(Properties.Resources.AddUser_Warnings_LoginExists, UserName), " / ");
        }

        if (PersonExists)
        {
          warnings = warnings.Add(string.Format(Properties.Resources.AddUser_Warnings_ContactWithLogin,Person), " / ");
        }

        return warnings;
      }
    }

    /// <summary>
    /// The user with the given login name already exists.
    /// </summary>
    public bool Exists
    {
      // Whether matching ignores case depends on the comparer the caller gave the HashSet.
      get { return m_existingNames.Contains(UserName); }
    }

    /// <summary>
    /// Backing field.
    /// </summary>
    private string m_userName;

    /// <summary>
    /// Login name of the user.
    /// </summary>
    [Required]
    public string UserName
    {
      get
      {
        return m_userName;
      }
      set
      {
        if (value == m_userName)
        {
          return;
        }

        // Warnings and Create are derived from UserName, so bound views are also told to refresh
        // them.
        m_userName = value;
        OnPropertyChanged(nameof(UserName));
        OnPropertyChanged(nameof(Warnings));
        OnPropertyChanged(nameof(Create));
      }
    }

    /// <summary>
    /// Backing field.
    /// </summary>
    private bool m_create;

    /// <summary>
    /// Email communication type.
    /// </summary>
    public string Email
    {
      get { return EmailObj?.DataValue; }
    }

    public bool Save(out string message)
    {
      return Person.Save(out message);
    }

    /// <summary>
    /// IsNew is always false here, and saving is passed on to the existing person record.
    /// </summary>
    public bool IsNew => false;
    public bool IsDirty => Person.IsDirty;
    public bool Delete()
    {
      throw new NotSupportedException();
    }

    public void RejectChanges()
    {
      Person.RejectChanges();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
      if (EqualityComparer<T>.Default.Equals(field, value))
      {
        return false;
      }

      field = value;
      OnPropertyChanged(propertyName);
      return true;
    }
  }
}
