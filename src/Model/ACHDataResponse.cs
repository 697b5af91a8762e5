/*
 * Plain data shape for a create-transaction reply, holding a return code, an error message and the
 * payment identifier inside one nested result object.
 */
namespace BRITEVEX.AdminPasarelas.Model
{
    public class ACHDataResponse
    {
        public createTransactionPaymentHostingResult createTransactionPaymentHostingResult { get; set; }
    }
    public class createTransactionPaymentHostingResult
    {
        public string ReturnCode { get; set; }
        public string ErrorMessage { get; set; }
        public string PaymentIdentifier { get; set; }

    }
}
