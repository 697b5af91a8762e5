/*
 * Builds a transaction-lookup request for one payment id, reading the office id and password from
 * appSettings when it is constructed; the result is exposed through gth.
 */
using System.Configuration;

namespace BRITEVEX.AdminPasarelas.Model
{
    public class GetTransaction
    {
        public GetTransactionInformationHostingRequest gth { get; set; }

        public GetTransaction(string idRecaudo)
        {
            gth = new GetTransactionInformationHostingRequest();
            gth.ticketOfficeID = ConfigurationManager.AppSettings["ticketOfficeID"];
            gth.password = ConfigurationManager.AppSettings["password"];
            gth.paymentID = idRecaudo;
        }
    }
}
