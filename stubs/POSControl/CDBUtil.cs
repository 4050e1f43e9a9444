// Stand-in for CDBUtil of the maker's POS control assembly (POSMySQL.POSControl), which can't be had:
// only the two members that ClsSQL calls, running the SQL for real on the caller's ODBC connection.
using System.Data;
using System.Data.Odbc;

namespace POSMySQL.POSControl
{
    /// <summary>
    /// Class DBUtil (stand-in)
    /// </summary>
    internal class CDBUtil
    {
        /// <summary>
        /// Runs a query and returns its rows.
        /// </summary>
        /// <param name="strSQL">The SQL.</param>
        /// <param name="objCnn">The object CNN.</param>
        /// <returns>DataTable.</returns>
        public DataTable List(string strSQL, OdbcConnection objCnn)
        {
            DataTable objTable = new DataTable();
            using (OdbcDataAdapter objAdapter = new OdbcDataAdapter(strSQL, objCnn))
                objAdapter.Fill(objTable);
            return objTable;
        }

        /// <summary>
        /// Runs a statement, opening the connection for it when it is closed.
        /// </summary>
        /// <param name="strSQL">The SQL.</param>
        /// <param name="objCnn">The object CNN.</param>
        public void sqlExecute(string strSQL, OdbcConnection objCnn)
        {
            using (OdbcCommand objCmd = new OdbcCommand(strSQL, objCnn))
            {
                bool blnOpened = false;
                if (objCnn.State == ConnectionState.Closed)
                {
                    objCnn.Open();
                    blnOpened = true;
                }
                try
                {
                    objCmd.ExecuteNonQuery();
                }
                finally
                {
                    if (blnOpened)
                        objCnn.Close();
                }
            }
        }
    }
}
