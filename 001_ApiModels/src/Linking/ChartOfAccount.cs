/*
 * Identifier and display name of one account in the linking chart of accounts.
 */
using System;

namespace Api.Models.Linking
{
    public class ChartOfAccount
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
