/*
 * Takes its connection string from CLSSQL_ODBC, asks ClsSQL for the next free reason ID, inserts
 * two reasons into group 1 with consecutive IDs and Ordering 1 and 2, lists group 1, then inserts
 * expense 1 and lists all expenses. Each failed insert prints the error text that ClsSQL wrote
 * into strErr.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ClsSQLForWeb.Example
{
    /// <summary>
    /// Walks one path through ClsSQL on the empty schema; the connection string comes from CLSSQL_ODBC.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            ClsSQL objSQL = new ClsSQL();
            OdbcConnection objCnn = new OdbcConnection(Environment.GetEnvironmentVariable("CLSSQL_ODBC"));
            string strErr = "";

            // The next free ID is the current maximum plus one, or 1 on an empty table, so on an
            // empty schema the two reasons get IDs 1 and 2.
            int intReasonID = objSQL.SelectMaxID(objCnn, "reasontext", "ReasonID");
            if (!objSQL.ReasontextInsert(objCnn, intReasonID, 1, "Damaged goods", 1, ref strErr))
                Console.WriteLine(strErr);
            if (!objSQL.ReasontextInsert(objCnn, intReasonID + 1, 1, "Customer's change of mind", 2, ref strErr))
                Console.WriteLine(strErr);
            foreach (DataRow objRow in objSQL.ReasontextByGroupID(objCnn, 1).Rows)
                Console.WriteLine(objRow["ReasonID"] + " " + objRow["ReasonText"] + " (ordering " + objRow["Ordering"] + ")");

            if (!objSQL.InsertExpense(objCnn, 1, "Electricity", "Monthly bill", 1, 1, ref strErr))
                Console.WriteLine(strErr);
            foreach (DataRow objRow in objSQL.expense(objCnn).Rows)
                Console.WriteLine(objRow["ExpenseID"] + " " + objRow["ExpenseName"] + ": " + objRow["ExpenseDesp"]);
        }
    }
}
