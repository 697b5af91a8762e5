/*
 * Contract for a payment gateway: start a payment, serialize data to XML, read a result by
 * idRecaudo, and handle responses and confirmations.
 */
using BRITEVEX.AdminPasarelas.Model;

namespace BRITEVEX.AdminPasarelas
{
    public interface IPaymentGateway
    {
        PaymentRequest PaymentProcess(PaymentDataModel parametros);
        string getXmlData(object dataModel);
        string GetResultProcess(string idRecaudo);
        PaymentProcessResponse PaymentProcessResponse(string arg);
        PaymentConfirmResponse PaymentProcessConfirm(string transactionId);
    }
}
