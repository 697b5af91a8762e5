/*
 * Three-string request shape: office id, password and the payment id to query.
 */
namespace BRITEVEX.AdminPasarelas.Model
{
    public class GetTransactionInformationHostingRequest
    {
        public string ticketOfficeID { get; set; }
        public string password { get; set; }
        public string paymentID { get; set; }
    }
}
