/*
 * A journal entry sent for linking, with its dated header and its debit and credit lines.
 * PosDeporting carries a list of these to the Linking/PosDeporting endpoint.
 */
using System;
using System.Collections.Generic;

namespace Api.Models.Linking
{
    public class JournalEntryLinking
    {
        public Guid Id { get; set; }

        public string BelongType { get; set; }
        /// <summary>
        /// Nullable, so an entry need not point at an owning record.
        /// </summary>
        public Guid? BelongId { get; set; }
        public string Note { get; set; }

        public DateTime CustomDate { get; set; }
        public List<JournalEntryLinkingRecord> LinkingRecords { get; set; }
    }
    public class JournalEntryLinkingRecord
    {
        public Guid ChartOfAccountId { get; set; }

        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public string Note { get; set; }
        public decimal CommissionTaxPer { get; set; }
    }
}
