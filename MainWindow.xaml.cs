/*
 * Runs a WPF window that takes investment requests from a remote client for five fixed companies,
 * A to E, and keeps per-company totals, simulated profits, per-investor totals and per-investor
 * bank balances on screen. Each accepted request in serverControl goes through the company's click
 * handler (count, running total, profit), then BankAccount (balance, and the charged amount in
 * _TransactionAmount), then Transaction (list entry, chart, investor total, saved row). On load,
 * ReadTransactionInfo replays the saved text file through the same profit, Transaction and
 * BankAccount methods. On closing, WriteTransactionInfo rewrites the file from the rows collected.
 * Profits come from random numbers, so replayed profits can differ from the first run.
 */
using DevExpress.Xpf.Charts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace PROG2120_Project
{

    public partial class MainWindow : Window
    {
        //keeps track of number of button clicks.
        int companyA = 0;
        /// <summary>
        /// Each counter grows by one per call to its click handler while below 25, is also raised
        /// by ReadTransactionInfo for each replayed line, and is zeroed by resetbutton_Click.
        /// </summary>
        int companyB = 0;
        int companyC = 0;
        int companyD = 0;
        int companyE = 0;

        //used for calculating total company investments.
        long valueA = 0;
        /// <summary>
        /// Each of these holds only the last amount received for its company in serverControl, not
        /// a sum. The click handler adds it to the matching running total, so a manual button click
        /// adds that same last amount again.
        /// </summary>
        long valueB = 0;
        long valueC = 0;
        long valueD = 0;
        long valueE = 0;

        //used for calculating profits based on number of button clicks.
        long valueA1 = 0;
        /// <summary>
        /// Running totals per company. The click handlers and ReadTransactionInfo add to them,
        /// profit receives them as its total, and TheChart plots them as the investment points.
        /// </summary>
        long valueB1 = 0;
        long valueC1 = 0;
        long valueD1 = 0;
        long valueE1 = 0;

        //Tracks investment for each company with a unique name for each
        public double aValue = 0;
        /// <summary>
        /// Written only by profit (xValue is its value, xProfit its base profit) and read by
        /// TheChart; they keep the last result until reset.
        /// </summary>
        public double aProfit = 0;
        public double bValue = 0;
        public double bProfit = 0;
        public double cValue = 0;
        public double cProfit = 0;
        public double dValue = 0;
        public double dProfit = 0;
        public double eValue = 0;
        public double eProfit = 0;

        /// <summary>
        /// Last amount text taken from a request; set to "0" when a request lacks an amount or
        /// investor or its button is disabled.
        /// </summary>
        string amount;

        //data determining what client input was recieved.
        private string _CompID;
        /// <summary>
        /// _CompName and _Investor are shared by the five blocks of serverControl and overwritten
        /// by each block that finds its key. The catch messages therefore name the investor of the
        /// failing block, or a previous one if reading the investor itself threw.
        /// </summary>
        private string _CompName;
        private string _Investor;
        /// <summary>
        /// Filled by BankAccount with the amount it just charged, or by ReadTransactionInfo from
        /// the file, and read by Transaction as the fourth column of each saved row. This is why
        /// BankAccount runs before Transaction in serverControl.
        /// </summary>
        private string _TransactionAmount;

        /// <summary>
        /// Maps an investor name to a running total across all companies, built by InvertorsProfit.
        /// Values are stored either as a double or as its string form, and both are read back with
        /// Convert.ToInt64.
        /// </summary>
        Hashtable records = new Hashtable();
        /// <summary>
        /// Maps an investor name to a bank balance that starts from 10000 on the first charge.
        /// "[OVER-DRAFT]" replaces the balance once it would fall below 1, and after that no later
        /// charge changes that investor's entry.
        /// </summary>
        Hashtable banking = new Hashtable();
        /// <summary>
        /// Rows of investor, amount, company and charged amount, added by Transaction and written
        /// to the text file on closing.
        /// </summary>
        StockMarketDataSet.TransactionInfoDataTable transactionInfoTable = new StockMarketDataSet.TransactionInfoDataTable();

        /// <summary>
        /// The chart is drawn once here, so it already holds fifteen points at zero before
        /// Window_Loaded replays the saved transactions and adds more.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            Start.StartServerConnection();
            txtinfo.Text = Start._Information;
            this.Background = new SolidColorBrush(Colors.Green);
            TheChart();
        }

        //loads transactions before calculating profits/investments etc.
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Replays the saved file first; txtLock then disables the text boxes it filled, and
            // their contents stay in place.
            ReadTransactionInfo();
            txtLock();
        }

        //saves all transactions as a text file.
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // transactionInfoTable holds the replayed rows as well as new ones, so rewriting the
            // file from it keeps earlier transactions.
            WriteTransactionInfo();
        }

        private void Start_Loaded(object sender, RoutedEventArgs e) { }

        //reads data recieved from client and stores it into variables.
        //Writes information to the following: profits, chart,investments and bank account.
        private void serverControl(object sender, RoutedEventArgs e1)
        {
            // If the event args are not the server's type, e is null and each block below throws
            // on e.parameters, which its catch reports as an invalid investment.
            Server.RemoteControlEventArgs e = e1 as Server.RemoteControlEventArgs;

            //Button A
            try
            {
                // The blocks for A to E run independently, so one request can invest in several
                // companies, all using the same "investor" and "name" entries; "name" carries the
                // amount.
                if (e.parameters.ContainsKey("A") == true)
                {
                    _CompName = "Microsoft Company";
                    _Investor = e.parameters["investor"];

                    // All three must hold: a non-empty amount, an enabled button (disabled once
                    // the company reaches its 25-request cap) and a non-empty investor name.
                    if (string.IsNullOrEmpty(e.parameters["name"]) == false && btnA.IsEnabled == true && string.IsNullOrEmpty(e.parameters["investor"]) == false)
                    {
                        amount = e.parameters["name"];
                        // Convert.ToInt64 throws on text that is not a whole number or does not
                        // fit in a long, which lands in the catch below. An amount below 1
                        // converts but is then skipped without any message.
                        valueA = Convert.ToInt64(amount);

                        if (valueA >= 1)
                        {
                            // Order matters: the click handler adds valueA to the running total
                            // and recalculates profit, BankAccount then sets _TransactionAmount,
                            // and only then does Transaction save the row that reads it.
                            btnA_Click(null, null);
                            BankAccount(_Investor, valueA);
                            Transaction(_Investor, amount, _CompName);
                        }
                    }
                    else
                    {
                        amount = "0";
                    }
                }
            }
            catch (Exception)
            {
                // Any exception in this block is reported here, and the next company's block still
                // runs.
                listOverDraft.Items.Add(_Investor + " investment was invalid.");
            }

            //Button B
            try
            {
                if (e.parameters.ContainsKey("B") == true)
                {
                    _CompName = "Apple";
                    _Investor = e.parameters["investor"];

                    if (string.IsNullOrEmpty(e.parameters["name"]) == false && btnB.IsEnabled == true && string.IsNullOrEmpty(e.parameters["investor"]) == false)
                    {
                        amount = e.parameters["name"];
                        valueB = Convert.ToInt64(amount);

                        if (valueB >= 1)
                        {
                            btnB_Click(null, null);
                            BankAccount(_Investor, valueB);
                            Transaction(_Investor, amount, _CompName);
                        }
                    }
                    else
                    {
                        amount = "0";
                    }
                }
            }
            catch (Exception)
            {
                listOverDraft.Items.Add(_Investor + " investment was invalid.");
            }

            //Button C
            try
            {
                if (e.parameters.ContainsKey("C") == true)
                {
                    _CompName = "Nokia";
                    _Investor = e.parameters["investor"];

                    if (string.IsNullOrEmpty(e.parameters["name"]) == false && btnC.IsEnabled == true && string.IsNullOrEmpty(e.parameters["investor"]) == false)
                    {
                        amount = e.parameters["name"];
                        valueC = Convert.ToInt64(amount);

                        if (valueC >= 1)
                        {
                            btnC_Click(null, null);
                            BankAccount(_Investor, valueC);
                            Transaction(_Investor, amount, _CompName);
                        }
                    }
                    else
                    {
                        amount = "0";
                    }
                }
            }
            catch (Exception)
            {
                listOverDraft.Items.Add(_Investor + " investment was invalid.");
            }

            //Button D
            try
            {
                if (e.parameters.ContainsKey("D") == true)
                {
                    _CompName = "Google";
                    _Investor = e.parameters["investor"];

                    if (string.IsNullOrEmpty(e.parameters["name"]) == false && btnD.IsEnabled == true && string.IsNullOrEmpty(e.parameters["investor"]) == false)
                    {
                        amount = e.parameters["name"];
                        valueD = Convert.ToInt64(amount);

                        if (valueD >= 1)
                        {
                            btnD_Click(null, null);
                            BankAccount(_Investor, valueD);
                            Transaction(_Investor, amount, _CompName);
                        }
                    }
                    else
                    {
                        amount = "0";
                    }
                }
            }
            catch (Exception)
            {
                listOverDraft.Items.Add(_Investor + " investment was invalid.");
            }

            //Button E
            try
            {
                if (e.parameters.ContainsKey("E") == true)
                {
                    _CompName = "Samsung";
                    _Investor = e.parameters["investor"];

                    if (string.IsNullOrEmpty(e.parameters["name"]) == false && btnE.IsEnabled == true && string.IsNullOrEmpty(e.parameters["investor"]) == false)
                    {
                        amount = e.parameters["name"];
                        valueE = Convert.ToInt64(amount);

                        if (valueE >= 1)
                        {
                            btnE_Click(null, null);
                            BankAccount(_Investor, valueE);
                            Transaction(_Investor, amount, _CompName);
                        }
                    }
                    else
                    {
                        amount = "0";
                    }
                }
            }
            catch (Exception)
            {
                listOverDraft.Items.Add(_Investor + " investment was invalid.");
            }

            // Selects and scrolls to the newest message so the latest invalid or over-draft entry
            // is visible.
            listOverDraft.SelectedIndex = listOverDraft.Items.Count - 1;
            listOverDraft.ScrollIntoView(listOverDraft.SelectedItem);
        }

        //Input for profit calculation and chart.
        private void btnA_Click(object sender, RoutedEventArgs e)
        {
            // The cap is checked before counting: the call that finds 25 already counted disables
            // the button instead of adding. After that, serverControl refuses this company because
            // the button is disabled.
            if (companyA < 25)
            {
                _CompID = "A";
                companyA += 1;
                txtA.Text = Convert.ToString(companyA);

                // Adds the last received amount; for example, requests of 40 and then 60 give a
                // running total of 100 after two calls.
                valueA1 = valueA1 + valueA;

                txtInvestA.Text = "$" + Convert.ToString(valueA1);

                // profit receives the running total, not the single amount, so its thresholds
                // apply to the company's whole investment.
                profit(_CompID, valueA1);
            }
            else
            {
                btnA.IsEnabled = false;
            }
        }

        //Input for profit calculation and chart.
        private void btnB_Click(object sender, RoutedEventArgs e)
        {
            // Same rule as btnA_Click for company B; the handlers for C, D and E differ only in
            // their fields and controls.
            if (companyB < 25)
            {
                _CompID = "B";
                companyB += 1;
                txtB.Text = Convert.ToString(companyB);

                valueB1 = valueB1 + valueB;

                txtInvestB.Text = "$" + Convert.ToString(valueB1);

                profit(_CompID, valueB1);
            }
            else
            {
                btnB.IsEnabled = false;
            }
        }

        //Input for profit calculation and chart.
        private void btnC_Click(object sender, RoutedEventArgs e)
        {
            if (companyC < 25)
            {
                _CompID = "C";
                companyC += 1;
                txtC.Text = Convert.ToString(companyC);

                valueC1 = valueC1 + valueC;

                txtInvestC.Text = "$" + Convert.ToString(valueC1);

                profit(_CompID, valueC1);
            }
            else
            {
                btnC.IsEnabled = false;
            }
        }

        //Input for profit calculation and chart.
        private void btnD_Click(object sender, RoutedEventArgs e)
        {
            
            if (companyD < 25)
            {
                _CompID = "D";
                companyD += 1;
                txtD.Text = Convert.ToString(companyD);

                valueD1 = valueD1 + valueD;

                txtInvestD.Text = "$" + Convert.ToString(valueD1);

                profit(_CompID, valueD1);
            }
            else
            {
                btnD.IsEnabled = false;
            }
        }

        //Input for profit calculation and chart.
        private void btnE_Click(object sender, RoutedEventArgs e)
        {

            if (companyE < 25)
            {
                _CompID = "E";
                companyE += 1;
                txtE.Text = Convert.ToString(companyE);

                valueE1 = valueE1 + valueE;

                txtInvestE.Text = "$" + Convert.ToString(valueE1);

                profit(_CompID, valueE1);
            }
            else
            {
                btnE.IsEnabled = false;
            }
        }

        //calculates profits based on the size of the investment.
        public void profit(string _ID, long _Total)
        {
            // Both results start at 0. For a total from 70 to 100 they stay at 0, since neither
            // branch below matches. A total below 70 gives a base profit of 0 and a value equal to
            // the total.
            double _BaseProfit = 0;
            double _ActualValue = 0;

            // A random number from 100 to 699 is drawn on every call, even when the total does not
            // reach the branch that uses it.
            long companyProfit = GetCompanyProfit();
            
            //less then $70 company profit is NIL.
            if(_Total <70)
            {
                _BaseProfit = 0;
                _ActualValue = _BaseProfit + _Total;
            }
            //greater then $100 company profit = a radom number of how users can profit.
            if (_Total >100)
            {
                // Worked example: for a total of 150 and a draw of 200, the base profit is 350 and
                // the value is 350 plus 150, so 500.
                _BaseProfit = _Total + companyProfit;
                _ActualValue = _BaseProfit + _Total;
            }
            //sets profits and investment values into the correct text boxes.
            if (_ID == "A")
            {
                aValue = _ActualValue;
                aProfit = _BaseProfit;

                txtValueA.Text = "$" + Convert.ToString(_ActualValue);
                txtProfitsA.Text = "$" + Convert.ToString(_BaseProfit);
            }
            if (_ID == "B")
            {
                bValue = _ActualValue;
                bProfit = _BaseProfit;

                txtValueB.Text = "$" + Convert.ToString(_ActualValue);
                txtProfitsB.Text = "$" + Convert.ToString(_BaseProfit);
            }
            if (_ID == "C")
            {
                cValue = _ActualValue;
                cProfit = _BaseProfit;

                txtValueC.Text = "$" + Convert.ToString(_ActualValue);
                txtProfitsC.Text = "$" + Convert.ToString(_BaseProfit);
            }
            if (_ID == "D")
            {
                dValue = _ActualValue;
                dProfit = _BaseProfit;

                txtValueD.Text = "$" + Convert.ToString(_ActualValue);
                txtProfitsD.Text = "$" + Convert.ToString(_BaseProfit);
            }
            if (_ID == "E")
            {
                eValue = _ActualValue;
                eProfit = _BaseProfit;

                txtValueE.Text = "$" + Convert.ToString(_ActualValue);
                txtProfitsE.Text = "$" + Convert.ToString(_BaseProfit);
            }
        }

        //recieves transactions for used printing in list box at the bottom of the page.
        public void Transaction(string _Investor, String _Amount, string _Company)
        {
            // The amount is converted before any check, so text that is not a whole number throws
            // here even when the investor is empty.
            long _amt = Convert.ToInt64(_Amount);

            if (_Investor != "")
            {
                // Only the exact text "0" counts as no amount; nothing is listed, charted or saved
                // in that case.
                if (_Amount != "0")
                    {
                        listIn.Items.Add(_Investor + "\t\t$" + _Amount+ "\t\t" + _Company);
                        listIn.SelectedIndex = listIn.Items.Count - 1;
                        listIn.ScrollIntoView(listIn.SelectedItem);

                        // Appends a fresh set of chart points before the investor total is
                        // updated; in both callers, profit has already run by this point.
                        TheChart();
                        InvertorsProfit(_Investor, _amt, _Company);

                        // The fourth column is whatever _TransactionAmount holds now, set just
                        // before by BankAccount or by the replay.
                        transactionInfoTable.Rows.Add(new object[] { _Investor, _Amount, _Company, _TransactionAmount });
                    }                               
            }
        }

        //saves transactions to txt file upon closure of program.
        public void WriteTransactionInfo()
        {
            // new StreamWriter overwrites any existing file. The relative path resolves against
            // the current working directory, the same path ReadTransactionInfo and
            // resetbutton_Click use.
            StreamWriter sw = new StreamWriter("Transaction Info.txt");

            //sets rows in transaction info table
            foreach (DataRow dr in transactionInfoTable.Rows)
            {
                object[] row = dr.ItemArray;

                // Writes every column but the last with a trailing '|' and the last without, so a
                // row of Ann, 50, Apple, 50 becomes the line Ann|50|Apple|50.
                for (int i = 0; i < row.Length - 1; i++)
                {
                    sw.Write(row[i].ToString() + "|");
                }

                sw.Write(row[row.Length - 1].ToString());
                sw.WriteLine();
            }

            sw.Close();
        }

        //reads transactions when program is started.
        public void ReadTransactionInfo()
        {
            // With no file, nothing is replayed, and the lists and totals start empty.
            if (File.Exists("Transaction Info.txt"))
            {
                StreamReader sr = File.OpenText("Transaction Info.txt");
                string line = "";
                char delimiter = '|';

                //loops through transaction info field 
                while ((line = sr.ReadLine()) !=null)
                {
                    //gets individual records from info field using delimiter
                    List<string> individualRecords = new List<string>();

                    //instantiation
                    string _ID = "";
                    double amt = 0;
                    double money = 0;
                    long total = 0;

                    // Expects investor|amount|company|charged amount, as written by
                    // WriteTransactionInfo. Fields are not trimmed. Only the investor name can hold
                    // a '|', so any extra fields are joined back into it.
                    string[] recordLine = line.Split(delimiter);

                    foreach(string record in recordLine)
                    {
                        individualRecords.Add(record);
                    }
                    // For example, Ann|Lee|50|Apple|50 splits into five fields and is merged back
                    // to Ann|Lee, 50, Apple, 50. A line with fewer than four fields makes the
                    // indexing below throw.
                    while (individualRecords.Count > 4)
                    {
                        individualRecords[0] += delimiter + individualRecords[1];
                        individualRecords.RemoveAt(1);
                    }

                    //checks to ensure individual records are not empty
                    //converts info into values and sends them to their own individual text boxes
                    if (individualRecords != null)
                    {
                        // Amounts are parsed as doubles under the current culture and truncated by
                        // the long casts below, so 50.9 counts as 50 in the totals.
                        amt = Convert.ToDouble(individualRecords[1]);
                        money = Convert.ToDouble(individualRecords[3]);

                        //displays individual info record through individual text boxes
                        if (individualRecords[2] == "Microsoft Company")
                        {
                            _ID = "A";
                            // Counters and totals are raised directly here rather than through
                            // btnA_Click, so the click handler's 25 check is not part of this
                            // path.
                            valueA1 = valueA1 + (long)amt;
                            total = valueA1;
                            companyA += 1;
                            txtInvestA.Text = "$" + Convert.ToString(valueA1);
                            txtA.Text = Convert.ToString(companyA);
                        }
                        else if (individualRecords[2] == "Apple")
                        {
                            _ID = "B";
                            valueB1 = valueB1 + (long)amt;
                            total = valueB1;
                            companyB += 1;
                            txtInvestB.Text = "$" + Convert.ToString(valueB1);
                            txtB.Text = Convert.ToString(companyB);
                        }
                        else if (individualRecords[2] == "Nokia")
                        {
                            _ID = "C";
                            valueC1 = valueC1 + (long)amt;
                            total = valueC1;
                            companyC += 1;
                            txtInvestC.Text = "$" + Convert.ToString(valueC1);
                            txtC.Text = Convert.ToString(companyC);
                        }
                        else if (individualRecords[2] == "Google")
                        {
                            _ID = "D";
                            valueD1 = valueD1 + (long)amt;
                            total = valueD1;
                            companyD += 1;
                            txtInvestD.Text = "$" + Convert.ToString(valueD1);
                            txtD.Text = Convert.ToString(companyD);
                        }
                        else if (individualRecords[2] == "Samsung")
                        {
                            _ID = "E";
                            valueE1 = valueE1 + (long)amt;
                            total = valueE1;
                            companyE += 1;
                            txtInvestE.Text = "$" + Convert.ToString(valueE1);
                            txtE.Text = Convert.ToString(companyE);
                        }

                        // Set before Transaction so the replayed row keeps the charged amount from
                        // the file; BankAccount then sets it again to that amount cut to a long.
                        // If the company name matched none of the five, _ID stays empty and total
                        // stays 0, so profit changes nothing, but Transaction and BankAccount
                        // still run. Transaction adds each replayed line to transactionInfoTable
                        // again, and InvertorsProfit draws a fresh random profit for it.
                        _TransactionAmount = Convert.ToString(money);

                        //sends the company's running total to profit, as the click handlers do
                        profit(_ID, total);
                        
                        //sends individual record to transaction and prints information
                        Transaction(individualRecords[0], individualRecords[1], individualRecords[2]);

                        //sends individual record to banking though money value
                        BankAccount(individualRecords[0], (long)money);
                    }
                }
                sr.Close();
            }
        }

        //creates a graphical chart of bank total invested and profits added.
        public void TheChart()
        {
            // Each call appends fifteen new points, three per company, to the first series without
            // removing earlier ones; only resetbutton_Click clears them. Investment points use the
            // running totals, and the other two use the last results of profit.
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Microsoft Investment", valueA1));
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Microsoft Profits", aProfit));
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Microsoft", aValue));

            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Apple Investment", valueB1));
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Apple Profits", bProfit));
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Apple", bValue));

            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Nokia Investment", valueC1));
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Nokia Profits", cProfit));
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Nokia", cValue));

            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Google Investment", valueD1));
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Google Profits", dProfit));
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Google", dValue));

            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Samsung Investment", valueE1));
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Samsung Profits", eProfit));
            chartControl1.Diagram.Series[0].Points.Add(new SeriesPoint("Samsung", eValue));
        }

        //adds the total profits of investors together.
        public void InvertorsProfit(string theInvestor, long theAmount, string theCompany)
        {
            // The investor's name is the key in records, so one total per investor is kept across
            // all five companies.
            string _Inverstment = theInvestor;
            // A random amount from 50 to 499, drawn on every call whether or not the company
            // matches.
            double _profit = GetInvestorProfit();
            double _Value = 0;
            string _Company = theCompany;

            double _currentValue = 0;

            // The list is emptied first and refilled from records only inside a matching company
            // branch, so an unknown company name leaves it empty.
            listInvestors.Items.Clear();

            if (_Company == "Microsoft Company")
            {
                // Worked example: a first investment of 200 with a draw of 120 stores 320. A later
                // 100 with a draw of 60 gives 160 plus the stored 320, so 480.
                _Value = theAmount + _profit;

                if (records.ContainsKey(_Inverstment))
                {
                    // Stored values are whole numbers, since amounts are longs and profits ints,
                    // so converting back to a long loses nothing.
                    _currentValue = Convert.ToInt64(records[_Inverstment]);

                    _Value += _currentValue;
                    records.Remove(_Inverstment);
                    // Removing then adding replaces the entry. This branch stores the sum as a
                    // string, while new entries and the Apple branch store a double.
                    records.Add(_Inverstment, Convert.ToString(_Value));
                }
                else
                {
                    records.Add(_Inverstment, _Value);
                }

                // Hashtable order is not insertion order, so rows appear in no fixed order, and
                // the last row selected below need not be the investor just updated.
                foreach (DictionaryEntry entry in records)
                {
                    listInvestors.Items.Remove(entry.Key);
                    listInvestors.Items.Add(entry.Key + "\t\t $" + entry.Value);
                }
            }

            // The remaining branches repeat the same steps for their own company name.
            if (_Company == "Apple")
            {
                _Value = theAmount + _profit;

                if (records.ContainsKey(_Inverstment))
                {
                    _currentValue = Convert.ToInt64(records[_Inverstment]);

                    _Value += _currentValue;
                    records.Remove(_Inverstment);
                    records.Add(_Inverstment, _Value);
                }
                else
                {
                    records.Add(_Inverstment, _Value);
                }

                foreach (DictionaryEntry entry in records)
                {
                    listInvestors.Items.Remove(entry.Key);
                    listInvestors.Items.Add(entry.Key + "\t\t $" + entry.Value);
                }
            }

            if (_Company == "Nokia")
            {
                _Value = theAmount + _profit;

                if (records.ContainsKey(_Inverstment))
                {
                    _currentValue = Convert.ToInt64(records[_Inverstment]);

                    _Value += _currentValue;
                    records.Remove(_Inverstment);
                    records.Add(_Inverstment, Convert.ToString(_Value));
                }
                else
                {
                    records.Add(_Inverstment, _Value);
                }

                foreach (DictionaryEntry entry in records)
                {
                    listInvestors.Items.Remove(entry.Key);
                    listInvestors.Items.Add(entry.Key + "\t\t $" + entry.Value);
                }
            }

            if (_Company == "Google")
            {
                _Value = theAmount + _profit;

                if (records.ContainsKey(_Inverstment))
                {
                    _currentValue = Convert.ToInt64(records[_Inverstment]);

                    _Value += _currentValue;
                    records.Remove(_Inverstment);
                    records.Add(_Inverstment, Convert.ToString(_Value));
                }
                else
                {
                    records.Add(_Inverstment, _Value);
                }

                foreach (DictionaryEntry entry in records)
                {
                    listInvestors.Items.Remove(entry.Key);
                    listInvestors.Items.Add(entry.Key + "\t\t $" + entry.Value);
                }
            }

            if (_Company == "Samsung")
            {
                _Value = theAmount + _profit;

                if (records.ContainsKey(_Inverstment))
                {
                    _currentValue = Convert.ToInt64(records[_Inverstment]);

                    _Value += _currentValue;
                    records.Remove(_Inverstment);
                    records.Add(_Inverstment, Convert.ToString(_Value));
                }
                else
                {
                    records.Add(_Inverstment, _Value);
                }

                foreach (DictionaryEntry entry in records)
                {
                    listInvestors.Items.Remove(entry.Key);
                    listInvestors.Items.Add(entry.Key + "\t\t $" + entry.Value);
                }
            }

            listInvestors.SelectedIndex = listInvestors.Items.Count - 1;
            listInvestors.ScrollIntoView(listInvestors.SelectedItem);
        }

        //sets investor profits to a random number between 50 and 500.
        private static int GetInvestorProfit()
        {
            // Each call builds a new Random seeded only with the millisecond part of the clock, 0
            // to 999, so two generators made in the same millisecond return the same value. Next
            // excludes its upper bound, so results run from 50 to 499.
            Thread.Sleep(1);
            return new Random(DateTime.Now.Millisecond).Next(50, 500);
        }

        //sets company profits to a random number between 100 and 700.
        private static int GetCompanyProfit()
        {
            // Same scheme as GetInvestorProfit; Next(100, 700) gives 100 to 699.
            Thread.Sleep(1);
            return new Random(DateTime.Now.Millisecond).Next(100, 700);
        }

        //resets all text fields, list boxs, tables etc back to zero and empty.
        private void resetbutton_Click(object sender, RoutedEventArgs e)
        {
            // With both maps cleared, the next request from any investor starts a new 10000
            // balance and a new investor total.
            records.Clear();
            banking.Clear();

            txtA.Text = "";
            txtB.Text = "";
            txtC.Text = "";
            txtD.Text = "";
            txtE.Text = "";

            txtInvestA.Text = "$0.00";
            txtInvestB.Text = "$0.00";
            txtInvestC.Text = "$0.00";
            txtInvestD.Text = "$0.00";
            txtInvestE.Text = "$0.00";

            txtProfitsA.Text = "$0.00";
            txtProfitsB.Text = "$0.00";
            txtProfitsC.Text = "$0.00";
            txtProfitsD.Text = "$0.00";
            txtProfitsE.Text = "$0.00";

            txtValueA.Text = "$0.00";
            txtValueB.Text = "$0.00";
            txtValueC.Text = "$0.00";
            txtValueD.Text = "$0.00";
            txtValueE.Text = "$0.00";

            companyA = 0;
            companyB = 0;
            companyC = 0;
            companyD = 0;
            companyE = 0;

            // Re-enabling the buttons lets serverControl accept every company again, since it
            // checks IsEnabled.
            btnA.IsEnabled = true;
            btnB.IsEnabled = true;
            btnC.IsEnabled = true;
            btnD.IsEnabled = true;
            btnE.IsEnabled = true;

            // Both the last amounts and the running totals are zeroed, so a manual click right
            // after reset adds 0.
            valueA = 0;
            valueB = 0;
            valueC = 0;
            valueD = 0;
            valueE = 0;
            valueA1 = 0;
            valueB1 = 0;
            valueC1 = 0;
            valueD1 = 0;
            valueE1 = 0;

            aValue = 0;
            aProfit = 0;
            bValue = 0;
            bProfit = 0;
            cValue = 0;
            cProfit = 0;
            dValue = 0;
            dProfit = 0;
            eValue = 0;
            eProfit = 0;

            listAccount.Items.Clear();
            listIn.Items.Clear();
            listInvestors.Items.Clear();
            listOverDraft.Items.Clear();

            // Clears the accumulated points and then draws fifteen zero points, as at start-up.
            chartControl1.Diagram.Series[0].Points.Clear();
            TheChart();

            // Emptying both the table and the file means that closing after a reset saves nothing
            // from before it.
            transactionInfoTable.Clear();
            File.WriteAllText("Transaction Info.txt", string.Empty);
        }

        //sets all text fields to read only so the info does not get deleted by user accidentaly.
        private void txtLock()
        {
            // Disabled boxes take no user input, while the code still sets their Text.
            txtA.IsEnabled = false;
            txtB.IsEnabled = false;
            txtC.IsEnabled = false;
            txtD.IsEnabled = false;
            txtE.IsEnabled = false;

            txtInvestA.IsEnabled = false;
            txtInvestB.IsEnabled = false;
            txtInvestC.IsEnabled = false;
            txtInvestD.IsEnabled = false;
            txtInvestE.IsEnabled = false;

            txtProfitsA.IsEnabled = false;
            txtProfitsB.IsEnabled = false;
            txtProfitsC.IsEnabled = false;
            txtProfitsD.IsEnabled = false;
            txtProfitsE.IsEnabled = false;

            txtValueA.IsEnabled = false;
            txtValueB.IsEnabled = false;
            txtValueC.IsEnabled = false;
            txtValueD.IsEnabled = false;
            txtValueE.IsEnabled = false;
        }

        //bank deducts money invested from accounts.
        private void BankAccount(string theInvestor, long theAmount)
        {
            string _Inverstment = theInvestor;
            // Starting balance for an investor not yet in banking; each charge is subtracted from
            // it.
            double _Value = 10000;
            double _currentValue = 0;

            listAccount.Items.Clear();

            // An existing investor whose entry is "[OVER-DRAFT]" fails this test and the next one
            // too, so their balance does not change and no new message is added.
            if (banking.ContainsKey(_Inverstment) && banking[_Inverstment] != "[OVER-DRAFT]")
            {
                // Stored balances are a double for a new account and a string after updates; both
                // convert to long here.
                _currentValue = Convert.ToInt64(banking[_Inverstment]);

                _Value = _currentValue - theAmount;

                // Worked example: a balance of 10000 charged 3000 leaves 7000. A further 8000
                // gives -1000, so the else branch marks the account and logs a $-1000 over draft.
                // A result of exactly 0 also counts as over draft, since it is below 1.
                if (_currentValue > 0 && _Value >0)
                {
                    banking.Remove(_Inverstment);
                    banking.Add(_Inverstment, Convert.ToString(_Value));
                }
                else if (_currentValue < 1 || _Value  < 1)
                {
                    banking.Remove(_Inverstment);
                    banking.Add(_Inverstment, "[OVER-DRAFT]");
                    listOverDraft.Items.Add(_Inverstment + " has a $" + _Value + " over draft please contact their banking institute.");
                }
            }
            else if(banking[_Inverstment] != "[OVER-DRAFT]")
            {
                // A Hashtable returns null for a missing key, so a new investor reaches this
                // branch and is charged from 10000. For example, a first charge of 12000 leaves
                // -2000, and the entry becomes "[OVER-DRAFT]" at once.
                _Value -= theAmount;
                banking.Add(_Inverstment, _Value);
                // A first amount that leaves less than 1 is an over-draft too.
                if (_Value < 1)
                {
                    banking[_Inverstment] = "[OVER-DRAFT]";
                    listOverDraft.Items.Add(_Inverstment + " has a $" + _Value + " over draft please contact their banking institute.");
                }
            }

            // As in InvertorsProfit, Hashtable order decides the row order of the rebuilt list.
            foreach (DictionaryEntry entry in banking)
            {
                listAccount.Items.Remove(entry.Key);
                listAccount.Items.Add(entry.Key + "\t\t\t$" + entry.Value);
            }

            listAccount.SelectedIndex = listAccount.Items.Count - 1;
            listAccount.ScrollIntoView(listAccount.SelectedItem);

            listOverDraft.SelectedIndex = listOverDraft.Items.Count - 1;
            listOverDraft.ScrollIntoView(listOverDraft.SelectedItem);

            // Left for Transaction, which serverControl calls right after this and which saves it
            // as the row's charged amount. An investor already in over draft is still recorded
            // with the amount asked for.
            _TransactionAmount = Convert.ToString(theAmount);
        }
    }
}
