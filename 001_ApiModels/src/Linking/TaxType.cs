/*
 * Identifier and display title of one linking tax type.
 */
using System;

namespace Api.Models.Linking
{
    public class TaxType
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
    }
}
