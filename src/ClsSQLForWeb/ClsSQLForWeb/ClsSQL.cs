/*
 * Reads and writes reason texts, expenses with their document-type-group links, and expense groups
 * with their material-group and product-group links, all through an ODBC connection that the
 * caller passes into every method. Most methods build SQL text with numeric IDs spliced in and
 * hand it to the single CDBUtil instance, using List for queries and sqlExecute for changes.
 * Statements that carry free text go through two private helpers that bind positional parameters
 * instead. New rows need IDs that the caller works out first, usually with SearchMaxID or
 * SelectMaxID, and then passes to the insert methods. Most write methods catch every exception,
 * return false and copy the exception text into strErr.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using POSMySQL.POSControl;
using System;
using System.Data;
using System.Data.Odbc;

namespace ClsSQLForWeb
{
    /// <summary>
    /// Class SQL
    /// </summary>
    public class ClsSQL
    {

        /// <summary>
        /// The object database
        /// </summary>
        private CDBUtil objDB;


        /// <summary>
        /// ClsSQLs this instance.
        /// </summary>
        public ClsSQL()
        {
            // Every statement built as text in this class goes through this one CDBUtil instance.
            // Only the two parameterized helpers create OdbcCommand objects themselves.
            this.objDB = new CDBUtil();
        }



        /// <summary>
        /// Class Max(Function return maximun record)
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="StrTable">The string table.</param>
        /// <param name="StrField">The string field.</param>
        /// <param name="SelectType">Type of the select.</param>
        /// <param name="ReasonGroupID">The reason group identifier.</param>
        /// <returns>The maximum value plus one, or 1 when there is none.</returns>
        public int SearchMaxID(OdbcConnection objCnn, string StrTable, string StrField, SelectMax SelectType, int ReasonGroupID)
        {
            DataTable objTable;
            // StrTable and StrField are placed into the statement text as written, so they must be
            // a valid table name and a valid column name for the query to run.
            string strSQL = " SELECT MAX(" + StrField + ") AS maxID FROM " + StrTable;
            // selectMaxID leaves the statement without a filter and ignores ReasonGroupID.
            // selectMaxOrdering limits it to one group. Example: (cnn, "reasontext", "Ordering",
            // selectMaxOrdering, 3) runs SELECT MAX(Ordering) AS maxID FROM reasontext where
            // ReasonGroupID = 3. Deleted rows are not filtered out, so they still count toward the
            // maximum.
            switch (SelectType)
            {
                case SelectMax.selectMaxID:
                    break;
                case SelectMax.selectMaxOrdering:
                    strSQL = strSQL + " where ReasonGroupID = " + Conversions.ToString(ReasonGroupID);
                    break;
            }
            // An aggregate without GROUP BY always returns exactly one row, so Rows[0] exists even
            // when no row matches.
            objTable = this.objDB.List(strSQL, objCnn);

            // MAX over no rows is NULL, which arrives as DBNull, so an empty table or an empty
            // group yields 1. Otherwise AddObject does Visual Basic late-bound addition on
            // whatever numeric type the driver returned, and the sum is converted to int. Example:
            // a stored maximum of 41 returns 42.
            if (!Information.IsDBNull(objTable.Rows[0][0]))
                return Conversions.ToInteger(Operators.AddObject(objTable.Rows[0][0], 1));
            return 1;
        }

        /// <summary>
        /// Kind of maximum searched by SearchMaxID.
        /// </summary>
        public enum SelectMax
        {
            /// <summary>
            /// The select maximum identifier
            /// </summary>
            selectMaxID,
            /// <summary>
            /// The select maximum ordering
            /// </summary>
            selectMaxOrdering
        }

        /// <summary>
        /// Class Txt(Input data transfer to system)
        /// </summary>
        /// <param name="Str">The string.</param>
        /// <returns>System.String.</returns>
        public string Check_For_Insert(string Str)
        {
            // Doubling each single quote keeps it as a literal character inside a quoted SQL
            // string, so O'Neil becomes O''Neil. A null Str throws NullReferenceException here.
            Str = Str.Replace("'", "''"); //transfer text(') insert database.
            return Str;
        }

        /// <summary>
        /// Executes a statement with positional (?) parameters.
        /// </summary>
        private void ExecuteWithParameters(string strSQL, OdbcConnection objCnn, params object[] values)
        {
            // ODBC binds parameters by position and ignores their names. The values must therefore
            // come in the same order as the ? markers in strSQL, and there must be one value per
            // marker.
            using (OdbcCommand objCmd = new OdbcCommand(strSQL, objCnn))
            {
                // AddWithValue infers the ODBC type of each parameter from the runtime type of its
                // value. An int binds as an integer and a string binds as text.
                foreach (object value in values)
                    objCmd.Parameters.AddWithValue("?", value);
                bool blnOpened = false;
                // The connection is opened only when it is closed, and blnOpened records that this
                // method did it. A connection the caller already opened stays open, so the caller
                // can run several statements on it.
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
                    // The finally block closes the connection only if this method opened it. It
                    // runs even when ExecuteNonQuery throws, and the exception still reaches the
                    // caller.
                    if (blnOpened)
                        objCnn.Close();
                }
            }
        }

        /// <summary>
        /// Runs a query with positional (?) parameters and returns its rows.
        /// </summary>
        private DataTable ListWithParameters(string strSQL, OdbcConnection objCnn, params object[] values)
        {
            DataTable objTable = new DataTable();
            using (OdbcCommand objCmd = new OdbcCommand(strSQL, objCnn))
            {
                foreach (object value in values)
                    objCmd.Parameters.AddWithValue("?", value);
                // Fill opens a closed connection for the call and closes it again afterwards, so
                // this helper has no open and close logic of its own, unlike
                // ExecuteWithParameters. A query with no matches returns an empty table, not null.
                using (OdbcDataAdapter objAdapter = new OdbcDataAdapter(objCmd))
                    objAdapter.Fill(objTable);
            }
            return objTable;
        }









        /// <summary>
        /// Class ReasontextGroup
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <returns>DataTable.</returns>
        public DataTable ReasontextGroup(OdbcConnection objCnn)
        {
            // Only groups with Enabled=1 are returned. Disabled groups never reach the caller
            // through this method.
            string strSQL = "select * from reasontextgroup where Enabled=1";
            return this.objDB.List(strSQL, objCnn);
        }

        /// <summary>
        /// Class Reasontext(List all)
        /// </summary>
        /// <param name="objcnn">The objcnn.</param>
        /// <returns>DataTable.</returns>
        public DataTable Reasontext(OdbcConnection objcnn)
        {
            // Rows marked Deleted=1 are hidden, and the rest come back in their stored Ordering.
            string strSQL = "select * from reasontext where Deleted =0 order by Ordering";
            return this.objDB.List(strSQL, objcnn);

        }

        /// <summary>
        /// Class ReasontextByID(List By ID)
        /// </summary>
        /// <param name="objcnn">The objcnn.</param>
        /// <param name="ReasonID">The reason identifier.</param>
        /// <returns>DataTable.</returns>
        public DataTable ReasontextByID(OdbcConnection objcnn, int ReasonID)
        {
            // The Deleted=0 filter also applies here, so a soft-deleted ReasonID returns an empty
            // table rather than its old row.
            string strSQL = "select * from reasontext where Deleted =0 and ReasonID=" + Conversions.ToString(ReasonID) + " order by Ordering";
            return this.objDB.List(strSQL, objcnn);
        }

        /// <summary>
        /// Class ReasontextByGroupID(List By GroupID)
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ReasonGroupID">The reason group identifier.</param>
        /// <returns>DataTable.</returns>
        public DataTable ReasontextByGroupID(OdbcConnection objCnn, int ReasonGroupID)
        {
            // This is the same filter and sort as Reasontext, narrowed to one group.
            string strSQL = "select * from reasontext where Deleted=0 and ReasonGroupID=" + Conversions.ToString(ReasonGroupID) + " order by ordering";
            return this.objDB.List(strSQL, objCnn);
        }

        /// <summary>
        /// Class ReasontextInsert(Function insert)
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ReasonID">The reason identifier.</param>
        /// <param name="ReasonGroupID">The reason group identifier.</param>
        /// <param name="Reasontext">The reasontext.</param>
        /// <param name="Ordering">The ordering.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool ReasontextInsert(OdbcConnection objCnn, int ReasonID, int ReasonGroupID, string Reasontext, int Ordering, ref string strErr)
        {
            // The result starts as false and becomes true only after the statement runs without
            // throwing. The same pattern is used in every write method below that has a try block.
            bool functionReturnValue = false;
            string strSQL;
            try
            {
                // Deleted is fixed at 0, so the new row shows up at once in the list queries.
                // ReasonID is not generated here and must come from the caller, for example from
                // SelectMaxID.
                strSQL = "insert into reasontext(ReasonID,ReasonGroupID,ReasonText,Ordering,Deleted)values(?,?,?,?,0)";

                // The values follow the marker order ReasonID, ReasonGroupID, ReasonText,
                // Ordering. Reasontext is bound as a parameter, so quotes in it need no escaping
                // through Check_For_Insert.
                this.ExecuteWithParameters(strSQL, objCnn, ReasonID, ReasonGroupID, Reasontext, Ordering);

                functionReturnValue = true;

            }
            catch (Exception ex)
            {
                // SetProjectError records the exception in the Visual Basic Err state, and
                // ClearProjectError resets that state before return. The caller sees the failure
                // only through the false result and the full exception text in strErr.
                ProjectData.SetProjectError(ex);

                strErr = ex.ToString();
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Class ReasontextUpdate(Function update)
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ReasonID">The reason identifier.</param>
        /// <param name="ReasonGroupID">The reason group identifier.</param>
        /// <param name="Reasontext">The reasontext.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool ReasontextUpdate(OdbcConnection objCnn, int ReasonID, int ReasonGroupID, string Reasontext, ref string strErr)
        {
            bool functionReturnValue = false;
            string strSQL;
            try
            {
                // Setting Deleted=0 also brings back a row that ReasontextDelete marked deleted.
                // Ordering is left unchanged and is managed only by UpdateOrdering.
                strSQL = "update reasontext set ReasonGroupID =?, ReasonText=? , Deleted =0 where ReasonID =?";
                // The marker order puts ReasonID last, to match its position in the WHERE clause.
                this.ExecuteWithParameters(strSQL, objCnn, ReasonGroupID, Reasontext, ReasonID);

                functionReturnValue = true;

            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);

                strErr = ex.ToString();
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;

        }

        /// <summary>
        /// Class ReasontextDelete(Function delete)
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ReasonID">The reason identifier.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool ReasontextDelete(OdbcConnection objCnn, int ReasonID, ref string strErr)
        {
            bool functionReturnValue = false;
            try
            {
                // This is a soft delete. The row stays in the table with Deleted=1 and the list
                // queries hide it. The ID still counts in SearchMaxID, so it is never reused.
                string strSQL = " update reasontext set Deleted =1 where ReasonID= " + Conversions.ToString(ReasonID);
                this.objDB.sqlExecute(strSQL, objCnn);

                functionReturnValue = true;

            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                strErr = ex.ToString();
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Class Max(Function return maximun record)
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ReasonGroupID">The reason group identifier.</param>
        /// <returns>System.Int32.</returns>
        public int SelectMaxReasonTextByGroupID(OdbcConnection objCnn, int ReasonGroupID)
        {
            DataTable objTable;
            // This returns the highest live ReasonID itself, not plus one. It returns 0 when the
            // group has no rows with Deleted=0. Example: live IDs 4, 7 and 9 in the group give 9.
            string strSQL = "select max(ReasonID)as MaxReasonID from reasontext where Deleted=0 and ReasonGroupID =" + Conversions.ToString(ReasonGroupID);
            objTable = this.objDB.List(strSQL, objCnn);
            if (!Information.IsDBNull(objTable.Rows[0][0]))
                return Conversions.ToInteger(objTable.Rows[0][0]);
            return 0;

        }

        /// <summary>
        /// Class Min(Function return minimun record)
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ReasonGroupID">The reason group identifier.</param>
        /// <returns>System.Int32.</returns>
        public int SelectMinReasonTextByGroupID(OdbcConnection objCnn, int ReasonGroupID)
        {
            DataTable objTable;
            // This mirrors the maximum query. Example: live IDs 4, 7 and 9 give 4, and a group
            // with no live rows gives 0.
            string strSQL = "select min(ReasonID)as MinReasonID from reasontext where Deleted=0 and ReasonGroupID =" + Conversions.ToString(ReasonGroupID);
            objTable = this.objDB.List(strSQL, objCnn);
            if (!Information.IsDBNull(objTable.Rows[0][0]))
                return Conversions.ToInteger(objTable.Rows[0][0]);
            return 0;
        }

        /// <summary>
        /// Class count(Function count)
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ReasonGroupID">The reason group identifier.</param>
        /// <returns>System.Int32.</returns>
        public int CountReasonTextByGroupID(OdbcConnection objCnn, int ReasonGroupID)
        {
            DataTable objTable;
            // With GROUP BY, no matching rows yields no result row at all rather than a NULL. That
            // is why this method checks Rows.Count instead of DBNull. Example: a group with three
            // live rows returns 3, and an empty group returns 0.
            string strSQL = "select count(ReasonID)as CountReasonID from reasontext where Deleted=0 and ReasonGroupID=" + Conversions.ToString(ReasonGroupID) + " group by ReasonGroupID";
            objTable = this.objDB.List(strSQL, objCnn);
            if (objTable.Rows.Count > 0)
                return Conversions.ToInteger(objTable.Rows[0][0]);
            return 0;
        }

        /// <summary>
        /// Class count(Function update ordering)
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="Ordering">The ordering.</param>
        /// <param name="ReasonID">The reason identifier.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool UpdateOrdering(OdbcConnection objCnn, int Ordering, int ReasonID, ref string strErr)
        {
            string strSQL;
            bool functionReturnValue = false;
            try
            {
                // The ordering is written whatever the row's Deleted flag is. Swapping two rows
                // takes two calls, and there is no transaction here, so one call can succeed while
                // the other fails.
                strSQL = "update reasontext set Ordering=" + Conversions.ToString(Ordering) + " where ReasonID =" + Conversions.ToString(ReasonID);
                this.objDB.sqlExecute(strSQL, objCnn);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                strErr = ex.ToString();
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;

        }


        /// <summary>
        /// Class Max(Function return maximun record)
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="StrTable">The string table.</param>
        /// <param name="StrField">The string field.</param>
        /// <returns>The maximum value plus one, or 1 when there is none.</returns>
        public int SelectMaxID(OdbcConnection objCnn, string StrTable, string StrField)
        {
            DataTable objTable;
            // This is the same calculation as SearchMaxID with selectMaxID. It returns the stored
            // maximum plus one, or 1 for an empty table.
            string strSQL = " SELECT MAX(" + StrField + ") AS maxID FROM " + StrTable;

            objTable = this.objDB.List(strSQL, objCnn);
            if (!Information.IsDBNull(objTable.Rows[0][0]))
                return Conversions.ToInteger(Operators.AddObject(objTable.Rows[0][0], 1));
            return 1;
        }


        /// <summary>
        /// Search all expense
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <returns>DataTable.</returns>
        public DataTable expense(OdbcConnection objCnn)
        {
            // All expenses are returned. The expense table has no Deleted filter here.
            string strSQL = "select * from expense order by Ordering";
            return this.objDB.List(strSQL, objCnn);
        }

        /// <summary>
        /// Search expense by Epenseid
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ExpenseID">The expense identifier.</param>
        /// <returns>DataTable.</returns>
        public DataTable expenseByID(OdbcConnection objCnn, int ExpenseID)
        {
            // Deleting an expense removes the row for good, so a removed ID returns an empty
            // table.
            string strSQL = "select * from expense where ExpenseID =" + Conversions.ToString(ExpenseID);
            return this.objDB.List(strSQL, objCnn);
        }

        /// <summary>
        /// Search expenselink by Epenseid
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="expenseID">The expense identifier.</param>
        /// <returns>DataTable.</returns>
        public DataTable expenseLink(OdbcConnection objCnn, int expenseID)
        {
            // The comma join is an inner join, so an expense with no links returns no rows. Each
            // row holds the link columns together with the matching documenttypegroup columns.
            string strSQL = "select * from expenselink el, documenttypegroup dp where el.documenttypegroupID = dp.documenttypegroupID and el.expenseID = " + Conversions.ToString(expenseID);
            return this.objDB.List(strSQL, objCnn);
        }

        /// <summary>
        /// Search all documenttypegroup
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <returns>DataTable.</returns>
        public DataTable documenttypegroup(OdbcConnection objCnn)
        {
            string strSQL = "select * from documenttypegroup";
            return this.objDB.List(strSQL, objCnn);
        }

        /// <summary>
        /// Insert new epense
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ExpenseID">The expense identifier.</param>
        /// <param name="ExpenseName">Name of the expense.</param>
        /// <param name="ExpenseDesp">The expense desp.</param>
        /// <param name="Costing">The costing.</param>
        /// <param name="Ordering">The ordering.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool InsertExpense(OdbcConnection objCnn, int ExpenseID, string ExpenseName, string ExpenseDesp, int Costing, int Ordering, ref string strErr)
        {

            bool functionReturnValue = false;
            string strSQL = "";
            try
            {
                // ExpenseID must be supplied by the caller. The two text fields are bound as
                // parameters, so quotes in them are stored as typed.
                strSQL = "insert into expense(ExpenseID,ExpenseName,ExpenseDesp,Costing,Ordering)values(?,?,?,?,?)";
                this.ExecuteWithParameters(strSQL, objCnn, ExpenseID, ExpenseName, ExpenseDesp, Costing, Ordering);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                strErr = ex.ToString();
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Insert new expenselink.
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ExpenseID">The expense identifier.</param>
        /// <param name="DocumentTypeGroupID">The document type group identifier.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool InsertExpenselink(OdbcConnection objCnn, int ExpenseID, int DocumentTypeGroupID)
        {
            bool functionReturnValue = false;
            string strSQL = "";
            try
            {

                // Both values are ints, so they are placed into the text directly without quoting.
                strSQL = "insert into expenselink(ExpenseID,DocumentTypeGroupID)values(" + Conversions.ToString(ExpenseID) + "," + Conversions.ToString(DocumentTypeGroupID) + ")";
                this.objDB.sqlExecute(strSQL, objCnn);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                // This method has no strErr parameter, so a failure shows only as false and the
                // exception text is dropped.
                ProjectData.SetProjectError(ex);
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Data the expense.
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ExpenseID">The expense identifier.</param>
        /// <param name="ExpenseName">Name of the expense.</param>
        /// <param name="ExpenseDesp">The expense desp.</param>
        /// <param name="Costing">The costing.</param>
        /// <param name="Ordering">The ordering.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool UpdataExpense(OdbcConnection objCnn, int ExpenseID, string ExpenseName, string ExpenseDesp, int Costing, int Ordering, ref string strErr)
        {
            string strSQL;
            bool functionReturnValue = false;
            try
            {
                // The markers list ExpenseID last because it belongs to the WHERE clause. The
                // values that follow keep that order.
                strSQL = "update expense set ExpenseName =? ,ExpenseDesp =?,Costing =?,Ordering =? where ExpenseID =?";
                this.ExecuteWithParameters(strSQL, objCnn, ExpenseName, ExpenseDesp, Costing, Ordering, ExpenseID);

                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                strErr = ex.ToString();
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ExpenseID">The expense identifier.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool DeleteExpense(OdbcConnection objCnn, int ExpenseID)
        {
            bool functionReturnValue = false;
            try
            {
                // This is a hard delete of the expense row only. Its expenselink rows are not
                // touched by this statement, and DeleteEpenselinkAll removes them separately.
                string strSQL = "delete from expense where ExpenseID =" + Conversions.ToString(ExpenseID);
                this.objDB.sqlExecute(strSQL, objCnn);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);

                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;

        }





        /// <summary>
        /// Class Delete
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ExpenseID">The expense identifier.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool DeleteEpenselinkAll(OdbcConnection objCnn, int ExpenseID)
        {
            bool functionReturnValue = false;
            try
            {
                // This removes every link of the expense in one statement. It succeeds with zero
                // rows affected when there are no links.
                string strSQL = "delete from expenselink where ExpenseID =" + Conversions.ToString(ExpenseID);
                this.objDB.sqlExecute(strSQL, objCnn);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);

                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }


        /// <summary>
        /// Class Delete
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ExpenseID">The expense identifier.</param>
        /// <param name="DocumentTypeGropID">The document type grop identifier.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool DeleteEpenselinkByGroup(OdbcConnection objCnn, int ExpenseID, int DocumentTypeGropID)
        {
            bool functionReturnValue = false;
            try
            {
                // This removes the single link between this expense and this document type group
                // and leaves the expense's other links in place.
                string strSQL = "delete from expenselink where ExpenseID =" + Conversions.ToString(ExpenseID) + " and DocumentTypeGroupID = " + Conversions.ToString(DocumentTypeGropID);
                this.objDB.sqlExecute(strSQL, objCnn);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;

        }

        /// <summary>
        /// Class Search documenttypegroup by epenseid
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="ExpenseID">The expense identifier.</param>
        /// <returns>DataTable.</returns>
        public DataTable SearchDocumentTypeGroupByExpenseID(OdbcConnection objCnn, int ExpenseID)
        {
            // This is a three-way inner join, so an expense with no links returns an empty table
            // even if the expense exists. The columns of all three tables come back together in
            // each row.
            string strSQL = "select * from expense ep, expenselink el, documenttypegroup dp where ep.ExpenseID=el.ExpenseID and el.DocumentTypeGroupID=dp.DocumentTypeGroupID and ep.ExpenseID=" + Conversions.ToString(ExpenseID);
            return this.objDB.List(strSQL, objCnn);

        }







        /// <summary>
        /// Search all materialgroup
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <returns>DataTable.</returns>
        public DataTable SearchMaterialGrroup(OdbcConnection objCnn)
        {
            // Only material groups with Deleted=0 are listed.
            string strSQL = "select * from materialgroup where Deleted=0";
            return this.objDB.List(strSQL, objCnn);

        }

        /// <summary>
        /// Search all expensegroupname
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <returns>DataTable.</returns>
        public DataTable SearchExpenseGroupName(OdbcConnection objCnn)
        {
            // All expense groups are listed in their stored Ordering. This table has no Deleted
            // flag in this query.
            string strSQL = "select * from expensegroupname order by Ordering";
            return this.objDB.List(strSQL, objCnn);
        }


        /// <summary>
        /// Search all expensematerial by PMGroupID
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="PMGroupID">The pmgroup identifier.</param>
        /// <returns>DataTable.</returns>
        public DataTable SearchExpenseMaterialByPMGroupID(OdbcConnection objCnn, int PMGroupID)
        {
            // Material groups joined to the expense group are kept only while not soft-deleted.
            // PMGroupID is not qualified by a table alias, so it must name a column of only one of
            // the two tables for the query to run.
            string strSQL = "select * from expensematerial em, materialgroup mp where em.PMMaterialGroupID = mp.MaterialGroupID and mp.Deleted=0 and PMGroupID=" + Conversions.ToString(PMGroupID);
            return this.objDB.List(strSQL, objCnn);
        }

        /// <summary>
        /// Search all expenseproduct by PMGroupID
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="PMGroupID">The pmgroup identifier.</param>
        /// <returns>DataTable.</returns>
        public DataTable SearchExpenseProductByPMGroupID(OdbcConnection objCnn, int PMGroupID)
        {
            // Product groups are matched by code, not by a numeric ID, and soft-deleted product
            // groups are dropped from the result.
            string strSQL = "select * from expenseproduct ep, productgroup pg where ep.PMProductGroupCode= pg.ProductGroupCode and pg.Deleted =0 and PMGroupID =" + Conversions.ToString(PMGroupID);
            return this.objDB.List(strSQL, objCnn);
        }

        /// <summary>
        /// Search all productgroup
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <returns>DataTable.</returns>
        public DataTable SearchProductGroup(OdbcConnection objCnn)
        {
            // DISTINCT collapses rows that share the same code and name, so each pair appears once
            // even if productgroup holds several rows for it.
            string strSQL = "select distinct ProductGroupCode,ProductGroupName from productgroup where Deleted=0";
            return this.objDB.List(strSQL, objCnn);
        }

        /// <summary>
        /// Check the productgroup exist
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="PMGRoupID">The pmgroup identifier.</param>
        /// <param name="PMProductGroupCode">The pmproduct group code.</param>
        /// <returns><c>true</c> if the product group is linked, <c>false</c> otherwise.</returns>
        public bool CheckProductGroup(OdbcConnection objCnn, int PMGRoupID, string PMProductGroupCode)
        {
            DataTable objTable;
            string strSQL = "select * from expenseproduct where PMGroupID =? and PMProductGroupCode=?";
            // The product group code is bound with one space added to its end. Example: code "A1"
            // is compared against PMProductGroupCode as "A1 ".
            objTable = this.ListWithParameters(strSQL, objCnn, PMGRoupID, PMProductGroupCode + " ");
            // The method returns true as soon as at least one link row matches. It does not count
            // duplicates.
            if (objTable.Rows.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Insert expensegroupname
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="PMGroupID">The pmgroup identifier.</param>
        /// <param name="PMGroupName">Name of the pmgroup.</param>
        /// <param name="OtherProducts">The other products.</param>
        /// <param name="Ordering">The ordering.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool InsertExpenseGroupName(OdbcConnection objCnn, int PMGroupID, string PMGroupName, int OtherProducts, int Ordering, ref string strErr)
        {


            bool functionReturnValue = false;
            string strSQL;
            try
            {
                // The OtherProducts argument is stored in the OtherProduct column. PMGroupID must
                // come from the caller, for example from SelectMaxID on expensegroupname.
                strSQL = "insert into expensegroupname(PMGroupID,PMGroupName,OtherProduct,Ordering)values(? ,?,?,?)";
                this.ExecuteWithParameters(strSQL, objCnn, PMGroupID, PMGroupName, OtherProducts, Ordering);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                strErr = ex.ToString();
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Insert expensematerial
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="PMGroupID">The pmgroup identifier.</param>
        /// <param name="PMMaterialGroupID">The pmmaterial group identifier.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool InsertExpenseMaterialGroup(OdbcConnection objCnn, int PMGroupID, int PMMaterialGroupID, ref string strErr)
        {
            bool functionReturnValue = false;
            string strSQL;
            try
            {
                // Both IDs are ints and go straight into the statement text. Inserting the same
                // pair twice is not checked here.
                strSQL = "insert into expensematerial(PMGroupID,PMMaterialGroupID)values(" + Conversions.ToString(PMGroupID) + "," + Conversions.ToString(PMMaterialGroupID) + ")";
                this.objDB.sqlExecute(strSQL, objCnn);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                strErr = ex.ToString();
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }


        /// <summary>
        /// Insert expenseproduct
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="PMGroupID">The pmgroup identifier.</param>
        /// <param name="PMProductGroupCode">The pmproduct group code.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool InsertExpenseProductsGroup(OdbcConnection objCnn, int PMGroupID, string PMProductGroupCode, ref string strErr)
        {
            bool functionReturnValue = false;
            string strSQL;
            try
            {
                // The product group code is bound as a parameter, as given, in the order PMGroupID
                // then code.
                strSQL = "insert into expenseproduct(PMGroupID,PMProductGroupCode)values(?,?)";
                this.ExecuteWithParameters(strSQL, objCnn, PMGroupID, PMProductGroupCode);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                strErr = ex.ToString();

                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Delete Expenseproduct
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="PMGroupID">The pmgroup identifier.</param>
        public void DeleteExpenseProduc(OdbcConnection objCnn, int PMGroupID)
        {
            // There is no try block, so any exception from sqlExecute reaches the caller. The
            // statement removes every product link of the group.
            string strSQL = "delete from expenseproduct where PMGroupID=" + Conversions.ToString(PMGroupID);
            this.objDB.sqlExecute(strSQL, objCnn);
        }

        /// <summary>
        /// Delete Expensematerialgroup
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="PMGroupID">The pmgroup identifier.</param>
        public void DeleteExpenseMaterialGroup(OdbcConnection objCnn, int PMGroupID)
        {
            // Like DeleteExpenseProduc, this lets exceptions reach the caller. It removes all
            // material links of the group at once.
            string strSQL = "delete from expensematerial where PMGroupID=" + Conversions.ToString(PMGroupID);
            this.objDB.sqlExecute(strSQL, objCnn);
        }

        /// <summary>
        /// Delete expensegroupname
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="PMGroupID">The pmgroup identifier.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool DeleteExpenseGroupName(OdbcConnection objCnn, int PMGroupID, ref string strErr)
        {
            bool functionReturnValue = false;
            try
            {
                // Only the group row is deleted. Its expensematerial and expenseproduct rows are
                // removed only by the two delete methods above.
                string strSQL = "delete from expensegroupname where PMGroupID=" + Conversions.ToString(PMGroupID);
                this.objDB.sqlExecute(strSQL, objCnn);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                strErr = ex.ToString();
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;

        }

        /// <summary>
        /// Update expensegroupname
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        /// <param name="PMGroupID">The pmgroup identifier.</param>
        /// <param name="PMGroupName">Name of the pmgroup.</param>
        /// <param name="OrtherProduct">The ortherproduct.</param>
        /// <param name="Ordering">The ordering.</param>
        /// <param name="strErr">The string error.</param>
        /// <returns>Always <c>true</c>.</returns>
        public bool UpdateExpenseGroupName(OdbcConnection objCnn, int PMGroupID, string PMGroupName, int OrtherProduct, int Ordering, ref string strErr)
        {
            string strSQL;

            // Unlike the other write methods, this one has no try block. An exception from the
            // update reaches the caller, strErr is never set, and true is returned only when the
            // statement completes.
            strSQL = "update expensegroupname set PMGroupName=?,OtherProduct=?,Ordering=? where PMGroupID =?";
            // A null PMGroupName is stored as an empty string. PMGroupID is bound last to match
            // the WHERE marker.
            this.ExecuteWithParameters(strSQL, objCnn, PMGroupName ?? string.Empty, OrtherProduct, Ordering, PMGroupID);

            return true;
        }

        /// <summary>
        /// Check the ortherproduct
        /// </summary>
        /// <param name="objCnn">The object CNN.</param>
        public void UpdateOtherProduct(OdbcConnection objCnn)
        {
            // The statement has no WHERE clause, so the OtherProduct flag is reset to 0 on every
            // expense group at once.
            string strSQL = "update expensegroupname set OtherProduct=0";
            this.objDB.sqlExecute(strSQL, objCnn);
        }
    }
}
