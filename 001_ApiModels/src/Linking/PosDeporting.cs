/*
 * Request body for LinkingEndPoints.PosDeporting. It sends the journal entries together with the
 * POS deport records in one post.
 */
using System;
using System.Collections.Generic;

namespace Api.Models.Linking
{
    public class PosDeporting
    {
        public List<JournalEntryLinking> JournalEntries { get; set; }
        public List<PosDeport> PosDeports { get; set; }
    }
    public class PosDeport
    {
        /// <summary>
        /// Its Id is what LinkingEndPoints.PosUnDeporting takes to reverse a deport.
        /// </summary>
        public Guid Id { get; set; }
        public Guid TaxTypeId { get; set; }
        public string Kind { get; set; }
        public string Num { get; set; }
        public decimal Total { get; set; }
        public decimal TaxPer { get; set; }
        public string Note { get; set; }
        public DateTime CustomDate { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
