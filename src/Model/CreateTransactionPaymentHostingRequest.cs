/*
 * Request shape for creating a hosted payment transaction: amounts, ids, three references, buyer
 * email and callback URL, plus a list of extra name/value fields for references beyond the third.
 */
using System.Collections.Generic;

namespace BRITEVEX.AdminPasarelas.Model
{
    public class CreateTransactionPaymentHostingRequest
    {
        public string ticketOfficeID { get; set; }
        public decimal amount { get; set; }
        public decimal vatAmount { get; set; }
        public string paymentID { get; set; }
        public string paymentDescription { get; set; }
        public string referenceNumber1 { get; set; }
        public string referenceNumber2 { get; set; }
        public string referenceNumber3 { get; set; }
        public string serviceCode { get; set; }
        public string email { get; set; }
        public fields fields { get; set; }
        public string entity_url { get; set; }

    }

    public class fields
    {
        public List<PSEHostingField> PSEHostingField { get; set; }

        /// <summary>
        /// The list is created here so callers such as ACHPaymentModel can add to PSEHostingField
        /// without a null check.
        /// </summary>
        public fields()
        {
            PSEHostingField = new List<PSEHostingField>();
        }
    }

    public class PSEHostingField
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
