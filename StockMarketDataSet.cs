using System.Data;

namespace PROG2120_Project
{
    // Holds the transactions that MainWindow lists, saves and replays.
    public class StockMarketDataSet : DataSet
    {
        public class TransactionInfoDataTable : DataTable
        {
            //same order as the lines of Transaction Info.txt.
            public TransactionInfoDataTable() : base("TransactionInfo")
            {
                Columns.Add("Investor");
                Columns.Add("Amount");
                Columns.Add("Company");
                Columns.Add("ChargedAmount");
            }
        }
    }
}
