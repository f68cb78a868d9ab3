/*
 * xUnit tests check that the plug-in writes the current time into CX.NOW when a loan opens and
 * when it is committed, but not when a closed loan is committed.
 */
using System;
using CxNowAtLoanOpenAndSave;
using EllieMae.Encompass.BusinessObjects.Loans;
using Xunit;
using static EllieMae.Encompass.Automation.EncompassApplication;

public class EncompassPluginTests
{
    private Loan loan = new Loan("CX.NOW");

    static EncompassPluginTests()
    {
        new EncompassPlugin();
        LogIn();
    }

    private void AssertNow()
    {
        // Passes only if CX.NOW holds a date string from the last two seconds; a null value makes
        // DateTime.Parse throw.
        Assert.InRange(DateTime.Now - DateTime.Parse((string)loan.Fields["CX.NOW"].Value), TimeSpan.Zero, TimeSpan.FromSeconds(2));
    }

    [Fact]
    public void OpeningSetsCxNow()
    {
        OpenLoan(loan);
        CloseLoan();
        AssertNow();
    }

    [Fact]
    public void SavingSetsCxNowAgain()
    {
        OpenLoan(loan);
        loan.Fields["CX.NOW"].Value = null;
        loan.Commit();
        CloseLoan();
        AssertNow();
    }

    [Fact]
    public void SavingAfterClosingLeavesCxNow()
    {
        OpenLoan(loan);
        CloseLoan();
        OpenLoan(new Loan("CX.NOW"));
        CurrentLoan.Fields["CX.NOW"].Value = null;
        // Commits the old, closed loan while a new loan is current; the new loan's field must stay
        // null.
        loan.Commit();
        Assert.Null(CurrentLoan.Fields["CX.NOW"].Value);
        CloseLoan();
    }
}
