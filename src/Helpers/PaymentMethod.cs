/*
 * Lists the gateways (PAGO, ACH, KUSHKI) and the payment types, credit card or PSE.
 */
namespace BRITEVEX.AdminPasarelas.Helpers
{
    public enum PaymentMethod
    {
        PAGO,
        ACH,
        KUSHKI
    }

    public enum TypePaymentMethod
    {
        CREDIT_CARD,
        PSE
    }
}
