/*
 * String constants for money record kinds. Each value equals its property name and matches a case
 * in TempHelper.TranslateMoney, which turns it into Arabic text.
 */
namespace Api.Models
{
    public static class MoneyKind
    {
        public static string Collect => "Collect";
        public static string Payment => "Payment";
        public static string Receipt => "Receipt";
        public static string Expense => "Expense";
        public static string Withdraw => "Withdraw";
        public static string Deposit => "Deposit";
        public static string Salary => "Salary";
        public static string Loan => "Loan";
        public static string Reward => "Reward";
        public static string Deduction => "Deduction";
    }
}
