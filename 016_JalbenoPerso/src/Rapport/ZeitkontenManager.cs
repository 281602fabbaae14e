/*
 * Holds the month, time account, month-value type and contracts used to load and create
 * time-account month values over a TsDBA connection. PeriodMonth has to be set before
 * SetZeitkontenByContracts, because that call builds the month-value collection from the current
 * period, the contracts, the accounts and the types. Arbeitszeit returns that collection, or one
 * created lazily with -1 when none was built, and GetNew makes a month value preset with the first
 * account and the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public class ZeitkontenManager
    {
        PeriodMonth m_period;
        ts_DataTimeAccount m_account;
        ts_DataTimeAccountMonthValue.eZmType m_type;
        ts_DataTimeAccountMonthValue_C m_zMonatDAL;
        IEnumerable<ts_DataContract> m_contracts;


        public ts_DataTimeAccountMonthValue.eZmType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public PeriodMonth PeriodMonth
        {
            get { return m_period; }
            set { m_period = value; }
        }
        public string GetCaption()
        {
            return PeriodMonth.ToString();
        }

        public IEnumerable<ts_DataContract> Contacts
        {
            get { return m_contracts; }
            set { m_contracts = value; }
        }

        /// <summary>
        /// Liefert Liste der Zeitkonti, die zum angegebenen Modul gehören.
        /// </summary>
        public static IList<ts_DataTimeAccount> GetUsedAccounts(ts_Module modul)
        {
            return ts_evt.DataCache.GetMasterDataList<ts_DataTimeAccount_C, ts_DataTimeAccount>()
                .Where(n => n.IsInModule(modul))
                .ToList();
        }

        public ZeitkontenManager(TsDBA con)
        {
            m_con = con;
        }

        public void SetZeitkontenByContracts(IEnumerable<ts_DataContract> contracts, IEnumerable<ts_DataTimeAccount> Arbeitszeit, IEnumerable<ts_DataTimeAccountMonthValue.eZmType> eZmType)
        {
            // Arbeitszeit must not be null, since FirstOrDefault is called on it, and an empty
            // sequence leaves m_account null. A null eZmType keeps the earlier type, while an
            // empty one sets the enum's default value.
            m_account = Arbeitszeit.FirstOrDefault();
            if (eZmType != null)
                m_type = eZmType.FirstOrDefault();
            // With null contracts neither m_contracts nor the collection is replaced, so
            // Arbeitszeit keeps returning the earlier or lazily created collection.
            if (contracts != null)
            {
                m_contracts = contracts;
                m_zMonatDAL = new ts_DataTimeAccountMonthValue_C(m_con, m_period, contracts, Arbeitszeit, eZmType);
            }
        }

        private readonly TsDBA m_con;

        public IList<ts_DataTimeAccountMonthValue> Arbeitszeit
        {
            get { return DAL; }
        }

        ts_DataTimeAccountMonthValue_C DAL
        {
            get { return m_zMonatDAL ?? (m_zMonatDAL = new ts_DataTimeAccountMonthValue_C(m_con, -1)); }
        }

        public ts_DataTimeAccountMonthValue GetNew()
        {
            // GetNew is called on a fresh collection created with -1 rather than on DAL, and the
            // type is set even when no account is stored.
            var zm = new ts_DataTimeAccountMonthValue_C(m_con, -1).GetNew();
            if (m_account != null)
                zm.TimeAccount = m_account;
            zm.ZmType = m_type;
            return zm;
        }
    }

}
