// Stand-in for Encompass and its SDK, which starts the plug-in.
using System;
using System.Collections.Generic;
using System.Linq;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.ComponentModel;

namespace EllieMae.Encompass.ComponentModel
{
    public class PluginAttribute : Attribute
    {
    }

    public class CancelableEventArgs : EventArgs
    {
    }
}

namespace EllieMae.Encompass.BusinessObjects.Loans
{
    public class LoanField
    {
        public object Value;
    }

    public class Loan
    {
        public Dictionary<string, LoanField> Fields;

        public event EventHandler<CancelableEventArgs> BeforeCommit;

        public Loan(params string[] fieldIds)
        {
            Fields = fieldIds.ToDictionary(id => id, id => new LoanField());
        }

        /// <summary>
        /// Commit here only raises BeforeCommit and saves nothing, unlike the Encompass SDK, which
        /// commits the loan's changes.
        /// </summary>
        public void Commit()
        {
            BeforeCommit?.Invoke(this, new CancelableEventArgs());
        }
    }
}

namespace EllieMae.Encompass.Automation
{
    public static class EncompassApplication
    {
        public static event EventHandler Login;
        public static event EventHandler LoanOpened;
        public static event EventHandler LoanClosing;

        public static Loan CurrentLoan;

        public static void LogIn()
        {
            Login?.Invoke(null, EventArgs.Empty);
        }

        public static void OpenLoan(Loan loan)
        {
            CurrentLoan = loan;
            LoanOpened?.Invoke(null, EventArgs.Empty);
        }

        public static void CloseLoan()
        {
            LoanClosing?.Invoke(null, EventArgs.Empty);
            CurrentLoan = null;
        }

        private static void Main(string[] args)
        {
            foreach (Type type in System.Reflection.Assembly.LoadFrom(args[0]).GetTypes().Where(t => t.IsDefined(typeof(PluginAttribute), false)))
            {
                Activator.CreateInstance(type);
            }
            LogIn();
            Action print = () => Console.WriteLine(string.Join(", ", CurrentLoan.Fields.Select(field => field.Key + " = " + field.Value.Value)));
            OpenLoan(new Loan(args.Skip(1).ToArray()));
            print();
            System.Threading.Thread.Sleep(1000);
            CurrentLoan.Commit();
            print();
            CloseLoan();
        }
    }
}
