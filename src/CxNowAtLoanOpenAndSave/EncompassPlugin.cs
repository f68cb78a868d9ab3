using System;
using System.Windows.Forms;
using EllieMae.Encompass.ComponentModel;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.Automation;

namespace CxNowAtLoanOpenAndSave
{
    /// <summary>
    /// The Plugin attribute marks this class for Encompass to load and construct.
    /// </summary>
    [Plugin]
    public class EncompassPlugin
    {
        public EncompassPlugin()
        {
            // Attach to EncompassApplication-level events
            EncompassApplication.Login += Application_Login;
        }

        /// <summary>
        /// Loan-level events are subscribed only once a user has logged in.
        /// </summary>
        private void Application_Login(object sender, EventArgs e)
        {
            EncompassApplication.LoanOpened += LoanOpenedEvent;
            EncompassApplication.LoanClosing += LoanClosingEvent;
        }

        /// <summary>
        /// Fires when a loan is opened in Encompass.
        /// </summary>
        private void LoanOpenedEvent(object sender, EventArgs e)
        {
            // Attach to loan-level BeforeCommit event
            EncompassApplication.CurrentLoan.BeforeCommit += BeforeCommitEvent;

            // Set CX.NOW when the loan is opened
            SetCxNowField();
        }

        /// <summary>
        /// Fires when a loan is being closed in Encompass.
        /// </summary>
        private void LoanClosingEvent(object sender, EventArgs e)
        {
            // Detach BeforeCommit event to avoid leaking event subscriptions
            EncompassApplication.CurrentLoan.BeforeCommit -= BeforeCommitEvent;
        }

        /// <summary>
        /// BeforeCommit event for the loan.
        /// </summary>
        private void BeforeCommitEvent(object source, CancelableEventArgs e)
        {
            // Update CX.NOW before saving
            SetCxNowField();
        }

        /// <summary>
        /// Updates the CX.NOW field to the current date/time.
        /// </summary>
        private void SetCxNowField()
        {
            // Errors are shown, not rethrown, and e.Cancel is never set, so a failure here never
            // blocks the save; it goes ahead without the update.
            try
            {
                // Get the current open loan
                Loan currentLoan = EncompassApplication.CurrentLoan;
                // CurrentLoan can be null when no loan is open.
                if (currentLoan != null)
                {
                    // Set the CX.NOW field to the current date/time string
                    currentLoan.Fields["CX.NOW"].Value = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
                }
            }
            catch (Exception ex)
            {
                // Show the error to the user
                MessageBox.Show("SetCxNowField Error: " + ex.Message);
            }
        }
    }
}
