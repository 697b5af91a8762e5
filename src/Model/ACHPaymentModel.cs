/*
 * Converts a PaymentDataModel into a CreateTransactionPaymentHostingRequest. The office, service
 * and callback URL come from appSettings, and the amounts, references and extra fields come from
 * the payment. The constructor does all the work, so the finished request is available in ctp as
 * soon as the object exists.
 */
using BRITEVEX.AdminPasarelas.Model;
using System.Configuration;
using System.Linq;

namespace BRITEVEX.AdminPasarelas.Model
{
    public class ACHPaymentModel
    {

        public CreateTransactionPaymentHostingRequest ctp { get; set; }

        public ACHPaymentModel(PaymentDataModel payment)
        {
            // ctp must exist before GetConfigurationValues writes into it. That call must also
            // come before entity_url is appended to, because it assigns entity_url outright.
            ctp = new CreateTransactionPaymentHostingRequest();
            GetConfigurationValues();
            ctp.amount = payment.TotalAmmount;
            // With a nonzero Tax, the amount sent is the tax base rather than the total:
            // TotalAmmount 119, TaxReturnBase 100 and Tax 19 give amount 100 and vatAmount 19.
            if (payment.Tax != 0)
            {
                ctp.amount = payment.TaxReturnBase;
                ctp.vatAmount = payment.Tax;
            }
            else
            {
                ctp.amount = payment.TotalAmmount;
                ctp.vatAmount = 0;
            }
            ctp.paymentID = payment.IdRecaudo;
            ctp.entity_url += payment.IdRecaudo;
            ctp.paymentDescription = payment.Description;
            // Missing second or third references fall back to the first: references ["A", "B"]
            // give A, B, A, and a null list gives "", "", "".
            ctp.referenceNumber1 = payment.ReferenciasPago != null && payment.ReferenciasPago.Count >= 1 && payment.ReferenciasPago.ElementAt(0) != null ? payment.ReferenciasPago.ElementAt(0) : "";
            ctp.referenceNumber2 = payment.ReferenciasPago != null && payment.ReferenciasPago.Count >= 2 && payment.ReferenciasPago.ElementAt(1) != null ? payment.ReferenciasPago.ElementAt(1) : ctp.referenceNumber1;
            ctp.referenceNumber3 = payment.ReferenciasPago != null && payment.ReferenciasPago.Count >= 3 && payment.ReferenciasPago.ElementAt(2) != null ? payment.ReferenciasPago.ElementAt(2) : ctp.referenceNumber1;
            ctp.email = payment.BuyerEmail;
            fields fl = new fields();
            if (payment.ReferenciasPago != null && payment.ReferenciasPago.Count > 3)
            {
                int cont = 4;
                int indice = 0;
                // indice is post-incremented, so items 0 to 2 are skipped and every later item
                // becomes a named field: ["A","B","C","D","E"] yields "Referencia de Pago No. 4" =
                // D and "Referencia de Pago No. 5" = E.
                payment.ReferenciasPago.ForEach(rp =>
                {
                    if (indice++ > 2)
                    {
                        PSEHostingField fi = new PSEHostingField();
                        fi.Name = "Referencia de Pago No. " + cont;
                        fi.Value = rp;
                        fl.PSEHostingField.Add(fi);
                        cont++;
                    }
                });
            }
            ctp.fields = fl;
        }

        public void GetConfigurationValues()
        {
            ctp.ticketOfficeID = ConfigurationManager.AppSettings["ticketOfficeID"];
            ctp.serviceCode = ConfigurationManager.AppSettings["serviceCode"];
            // The "?id=" suffix is completed by the constructor, which appends IdRecaudo after it.
            ctp.entity_url = ConfigurationManager.AppSettings["entity_url"] + "?id=";
        }
    }
}
