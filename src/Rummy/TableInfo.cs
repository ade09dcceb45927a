/*
 * Plain data holder for one table: its id, boot and prize amounts, type, seated users, theme, name
 * and raise limits.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

namespace Rummy
{
    public class TableInfo 
    {
        public string TableId;
        public double BootValue;
        public double PrizeValue;
        public TableType _tableType;

        public List<UserData> TableUsers;
        public string TableTheme;
        public string TableName;
        public double _poolRummyPrizeValue;

        public float RaiseMaxValue;
        public float RaiseNextValue;
        public float RaiseIncrementValue;

        /// <summary>
        /// Defaults are empty strings, zero amounts, TableType.None and an empty user list; the
        /// three raise values stay at zero.
        /// </summary>
        public TableInfo()
        {
            TableId = "";
            BootValue = 0;
            PrizeValue = 0;
            _poolRummyPrizeValue = 0;
            TableTheme = "";
            _tableType = TableType.None;
            TableUsers = new List<UserData>();
            TableName = "";

        }
    }

}
