/*
 * Checks ClsSQL's queries against a live database reached through the ODBC string in CLSSQL_ODBC.
 * Each test first empties the tables it reads with Execute, seeds rows with literal inserts, then
 * calls ClsSQL and compares results column by column through Column, so expected arrays check both
 * values and row order. No test relies on rows left by another, since every one clears its own
 * tables first.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Xunit;

namespace ClsSQLForWeb.Tests
{
    /// <summary>
    /// The jobs of ClsSQL against the MariaDB that tests/with-db.sh starts. One class, so the tests run one at a time.
    /// </summary>
    public class ClsSQLTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so these fields, including the error text
        /// passed by ref, start fresh each time.
        /// </summary>
        private readonly ClsSQL objSQL = new ClsSQL();
        private readonly OdbcConnection objCnn = new OdbcConnection(Environment.GetEnvironmentVariable("CLSSQL_ODBC"));
        private string strErr = "";

        /// <summary>
        /// Runs each statement on the test database.
        /// </summary>
        private void Execute(params string[] strSQLs)
        {
            // Open throws if the connection is already open, so Execute needs it closed; the
            // finally block closes it again even when a statement fails, handing ClsSQL a closed
            // connection. Statements run in the given order, so leading deletes clear a table
            // before the inserts that follow.
            objCnn.Open();
            try
            {
                foreach (string strSQL in strSQLs)
                    using (OdbcCommand objCmd = new OdbcCommand(strSQL, objCnn))
                        objCmd.ExecuteNonQuery();
            }
            finally
            {
                objCnn.Close();
            }
        }

        private static object[] Column(DataTable objTable, string strField)
        {
            // Values keep the DataTable's row order, so comparing with an expected array also
            // asserts the order ClsSQL returned.
            return objTable.Rows.Cast<DataRow>().Select(objRow => objRow[strField]).ToArray();
        }

        [Fact]
        public void NextFreeIDIsMaxPlusOneOrOne()
        {
            Execute("delete from reasontext");
            // Empty table: the next free ID falls back to 1.
            Assert.Equal(1, objSQL.SelectMaxID(objCnn, "reasontext", "ReasonID"));
            Execute("insert into reasontext(ReasonID,ReasonGroupID,ReasonText,Ordering) values (4,1,'a',7),(2,2,'b',9)");
            // Seeded IDs 4 and 2 give a maximum of 4, so the next is 5; the selectMaxID call with
            // argument 2 gives the same 5.
            Assert.Equal(5, objSQL.SelectMaxID(objCnn, "reasontext", "ReasonID"));
            Assert.Equal(5, objSQL.SearchMaxID(objCnn, "reasontext", "ReasonID", ClsSQL.SelectMax.selectMaxID, 2));
            // Group 1's only Ordering is 7, giving 8; group 3 has no rows, so the result falls
            // back to 1.
            Assert.Equal(8, objSQL.SearchMaxID(objCnn, "reasontext", "Ordering", ClsSQL.SelectMax.selectMaxOrdering, 1));
            Assert.Equal(1, objSQL.SearchMaxID(objCnn, "reasontext", "Ordering", ClsSQL.SelectMax.selectMaxOrdering, 3));
        }

        [Fact]
        public void CheckForInsertDoublesQuotes()
        {
            // Each of the three single quotes is doubled, the SQL string-literal escape.
            Assert.Equal("it''s ''ok''", objSQL.Check_For_Insert("it's 'ok'"));
        }

        [Fact]
        public void ReasontextGroupListsEnabledOnly()
        {
            // Only the row whose third value is 1 is expected; 'Old', with 0, is left out.
            Execute("delete from reasontextgroup", "insert into reasontextgroup values (1,'Returns',1),(2,'Old',0)");
            Assert.Equal(new object[] { "Returns" }, Column(objSQL.ReasontextGroup(objCnn), "ReasonGroupName"));
        }

        [Fact]
        public void ReasontextInsertUpdateAndOrdering()
        {
            Execute("delete from reasontext");
            Assert.True(objSQL.ReasontextInsert(objCnn, 1, 1, "Damaged", 2, ref strErr));
            Assert.True(objSQL.ReasontextInsert(objCnn, 2, 1, "Customer's mind", 1, ref strErr));
            Assert.True(objSQL.ReasontextUpdate(objCnn, 1, 1, "Broken", ref strErr));
            // Group 1 comes back by Ordering, so ID 2 (Ordering 1) precedes ID 1 (Ordering 2), now
            // renamed Broken; the apostrophe in the inserted text survives the round trip.
            Assert.Equal(new object[] { "Customer's mind", "Broken" }, Column(objSQL.ReasontextByGroupID(objCnn, 1), "ReasonText"));
            Assert.True(objSQL.UpdateOrdering(objCnn, 3, 2, ref strErr));
            // Only ID 2 moving to Ordering 3 puts ID 1 (Ordering 2) first, which is the order
            // asserted here.
            Assert.Equal(new object[] { 1, 2 }, Column(objSQL.Reasontext(objCnn), "ReasonID"));
        }

        [Fact]
        public void SoftDeletedReasontextLeavesAllListings()
        {
            Execute("delete from reasontext", "insert into reasontext(ReasonID,ReasonGroupID,ReasonText,Ordering) values (1,1,'a',1),(2,1,'b',2)");
            Assert.True(objSQL.ReasontextDelete(objCnn, 1, ref strErr));
            // After deleting ID 1 it disappears from the full list, the group list and the lookup
            // by ID, while ID 2 remains in all three.
            Assert.Equal(new object[] { 2 }, Column(objSQL.Reasontext(objCnn), "ReasonID"));
            Assert.Equal(new object[] { 2 }, Column(objSQL.ReasontextByGroupID(objCnn, 1), "ReasonID"));
            Assert.Empty(objSQL.ReasontextByID(objCnn, 1).Rows);
            Assert.Single(objSQL.ReasontextByID(objCnn, 2).Rows);
        }

        [Fact]
        public void RefusedInsertReturnsFalseWithError()
        {
            Execute("delete from reasontext");
            Assert.True(objSQL.ReasontextInsert(objCnn, 1, 1, "a", 1, ref strErr));
            Assert.False(objSQL.ReasontextInsert(objCnn, 1, 1, "b", 2, ref strErr));
            // The second insert reuses key 1; the method returns false instead of throwing and
            // leaves the database's duplicate-key message in strErr.
            Assert.Contains("Duplicate", strErr);
        }

        [Fact]
        public void ReasontextFiguresPerGroup()
        {
            Execute("delete from reasontext", "insert into reasontext(ReasonID,ReasonGroupID,ReasonText,Deleted) values (3,1,'a',0),(5,1,'b',0),(8,1,'c',0),(9,2,'d',0),(10,1,'e',1),(1,1,'f',1),(11,4,'g',1)");
            // Group 1 has live IDs 3, 5 and 8; the deleted 10 and 1 would otherwise change the
            // maximum and minimum, so these asserts show deleted rows are skipped.
            Assert.Equal(8, objSQL.SelectMaxReasonTextByGroupID(objCnn, 1));
            Assert.Equal(3, objSQL.SelectMinReasonTextByGroupID(objCnn, 1));
            Assert.Equal(3, objSQL.CountReasonTextByGroupID(objCnn, 1));
            // Group 4 holds only a deleted row, and all three figures give 0, unlike SelectMaxID's
            // fallback to 1.
            Assert.Equal(0, objSQL.SelectMaxReasonTextByGroupID(objCnn, 4));
            Assert.Equal(0, objSQL.SelectMinReasonTextByGroupID(objCnn, 4));
            Assert.Equal(0, objSQL.CountReasonTextByGroupID(objCnn, 4));
        }

        [Fact]
        public void ExpenseInsertUpdateDelete()
        {
            Execute("delete from expense");
            Assert.True(objSQL.InsertExpense(objCnn, 1, "Rent", "Shop", 1, 2, ref strErr));
            Assert.True(objSQL.InsertExpense(objCnn, 2, "Power", "Bill", 0, 1, ref strErr));
            Assert.Equal(new object[] { "Power", "Rent" }, Column(objSQL.expense(objCnn), "ExpenseName"));
            Assert.True(objSQL.UpdataExpense(objCnn, 1, "Lease", "Shop's lease", 0, 3, ref strErr));
            // The update stores a description containing an apostrophe, and the lookup by ID
            // returns just that row.
            Assert.Equal(new object[] { "Shop's lease" }, Column(objSQL.expenseByID(objCnn, 1), "ExpenseDesp"));
            // DeleteExpense reports only through its return value; it takes no error text.
            Assert.True(objSQL.DeleteExpense(objCnn, 2));
            Assert.Equal(new object[] { 1 }, Column(objSQL.expense(objCnn), "ExpenseID"));
        }

        [Fact]
        public void ExpenseDocumentTypeGroupLinks()
        {
            Execute("delete from expense", "delete from expenselink", "delete from documenttypegroup",
                "insert into documenttypegroup values (1,'Sale'),(2,'Purchase'),(3,'Transfer')",
                "insert into expense values (7,'Rent','Shop',0,1)");
            Assert.Equal(3, objSQL.documenttypegroup(objCnn).Rows.Count);
            Assert.True(objSQL.InsertExpenselink(objCnn, 7, 1));
            Assert.True(objSQL.InsertExpenselink(objCnn, 7, 2));
            // Links come back with their group names, Sale then Purchase, for the two linked of
            // the three groups.
            Assert.Equal(new object[] { "Sale", "Purchase" }, Column(objSQL.expenseLink(objCnn, 7), "DocumentTypeGroupName"));
            // Removing the link to group 1 leaves only group 2; DeleteEpenselinkAll then clears
            // every link of expense 7.
            Assert.True(objSQL.DeleteEpenselinkByGroup(objCnn, 7, 1));
            Assert.Equal(new object[] { "Purchase" }, Column(objSQL.SearchDocumentTypeGroupByExpenseID(objCnn, 7), "DocumentTypeGroupName"));
            Assert.True(objSQL.DeleteEpenselinkAll(objCnn, 7));
            Assert.Empty(objSQL.expenseLink(objCnn, 7).Rows);
        }

        [Fact]
        public void ExpenseGroupNames()
        {
            Execute("delete from expensegroupname");
            Assert.True(objSQL.InsertExpenseGroupName(objCnn, 1, "Kitchen", 1, 2, ref strErr));
            Assert.True(objSQL.InsertExpenseGroupName(objCnn, 2, "Bar", 0, 1, ref strErr));
            Assert.True(objSQL.UpdateExpenseGroupName(objCnn, 2, "Bar's", 1, 3, ref strErr));
            // Listed Kitchen then Bar's; the update changed Bar's name, keeping its apostrophe,
            // and its last value from 1 to 3.
            Assert.Equal(new object[] { "Kitchen", "Bar's" }, Column(objSQL.SearchExpenseGroupName(objCnn), "PMGroupName"));
            objSQL.UpdateOtherProduct(objCnn);
            // UpdateOtherProduct takes no key and leaves OtherProduct at 0 on both rows.
            Assert.Equal(new object[] { 0, 0 }, Column(objSQL.SearchExpenseGroupName(objCnn), "OtherProduct"));
            Assert.True(objSQL.DeleteExpenseGroupName(objCnn, 1, ref strErr));
            // Deleting ID 1 leaves only ID 2.
            Assert.Equal(new object[] { 2 }, Column(objSQL.SearchExpenseGroupName(objCnn), "PMGroupID"));
        }

        [Fact]
        public void ExpenseMaterialGroupsSkipDeleted()
        {
            Execute("delete from expensematerial", "delete from materialgroup", "insert into materialgroup values (1,'Meat',0),(2,'Old',1)");
            // Material group 2 has flag 1 and is left out of the search.
            Assert.Equal(new object[] { "Meat" }, Column(objSQL.SearchMaterialGrroup(objCnn), "MaterialGroupName"));
            Assert.True(objSQL.InsertExpenseMaterialGroup(objCnn, 5, 1, ref strErr));
            Assert.True(objSQL.InsertExpenseMaterialGroup(objCnn, 5, 2, ref strErr));
            // Linking expense group 5 to the flagged group 2 still succeeds, but the listing by
            // PMGroupID shows only Meat.
            Assert.Equal(new object[] { "Meat" }, Column(objSQL.SearchExpenseMaterialByPMGroupID(objCnn, 5), "MaterialGroupName"));
            // Returns nothing; it removes all of group 5's links, as the empty result confirms.
            objSQL.DeleteExpenseMaterialGroup(objCnn, 5);
            Assert.Empty(objSQL.SearchExpenseMaterialByPMGroupID(objCnn, 5).Rows);
        }

        [Fact]
        public void ExpenseProductGroups()
        {
            Execute("delete from expenseproduct", "delete from productgroup",
                "insert into productgroup values ('A','Drinks',0),('A','Drinks',0),('B','Old',1),('C','Food',0)");
            // The two identical 'A' rows yield one Drinks entry and flagged 'B' is dropped, so the
            // list is distinct and skips flagged groups.
            Assert.Equal(new object[] { "Drinks", "Food" }, Column(objSQL.SearchProductGroup(objCnn), "ProductGroupName"));
            Assert.True(objSQL.InsertExpenseProductsGroup(objCnn, 5, "C", ref strErr));
            // CheckProductGroup is true only for a code linked to group 5: C after the insert,
            // never A.
            Assert.True(objSQL.CheckProductGroup(objCnn, 5, "C"));
            Assert.False(objSQL.CheckProductGroup(objCnn, 5, "A"));
            Assert.Equal(new object[] { "Food" }, Column(objSQL.SearchExpenseProductByPMGroupID(objCnn, 5), "ProductGroupName"));
            // After group 5's product links are cleared, the check for C turns false.
            objSQL.DeleteExpenseProduc(objCnn, 5);
            Assert.False(objSQL.CheckProductGroup(objCnn, 5, "C"));
        }
    }
}
