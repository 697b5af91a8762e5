/*
 * Builds the Kushki request payload from a PaymentDataModel. The constructor first fills merchant
 * settings and the host IP from appSettings. It then copies the description, payment type,
 * currency, purchase code, amounts and up to seven references into the nested KushkiData,
 * KushkiPurchaseData and References objects. The token is not set here.
 */
using BRITEVEX.AdminPasarelas.Helpers;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Sockets;

namespace BRITEVEX.AdminPasarelas.Model
{
    public class KushkiPaymentModel
    {
        public KushkiData data { get; set; }

        /// <summary>
        /// data must exist before GetConfigurationValues runs, since that method writes into it.
        /// Reading payment.IdRecaudo generates a random id if none was set.
        /// </summary>
        public KushkiPaymentModel(PaymentDataModel payment)
        {
            data = new KushkiData();
            GetConfigurationValues();

            data.additionalObservations = payment.Description;
            data.typePaymentMethod = payment.TypePaymentMethod;

            var purchase = new KushkiPurchaseData();
            purchase.currencyCode = payment.Currency;
            purchase.purchaseCode = payment.IdRecaudo.ToString();
            purchase.totalAmount = payment.TotalAmmount;
            // The amount is split only when Tax is nonzero: Tax 19 and TaxReturnBase 100 give
            // subTotalAmount 100 and iva 19. With Tax 0 both are 0, and totalAmount is always
            // TotalAmmount.
            if (payment.Tax != decimal.Zero)
            {
                purchase.subTotalAmount = payment.TaxReturnBase;
                purchase.iva = payment.Tax;
            }
            else
            {
                purchase.subTotalAmount = decimal.Zero;
                purchase.iva = decimal.Zero;
            }
            
            data.purchaseData = purchase;
            data.references = new References(payment.ReferenciasPago);
        }

        /// <summary>
        /// Reads commerceName, merchantIdPrivate, urlSapKushkiResponse and urlKushkiConfirm from
        /// appSettings; a missing key leaves the field null.
        /// </summary>
        public void GetConfigurationValues()
        {
            data.commerceName = ConfigurationManager.AppSettings["commerceName"];
            data.merchantIdPrivate = ConfigurationManager.AppSettings["merchantIdPrivate"];
            data.urlResponse = ConfigurationManager.AppSettings["urlSapKushkiResponse"];
            data.urlConfirm = ConfigurationManager.AppSettings["urlKushkiConfirm"];
            data.ipAddress = GetIPAddress();
        }

        /// <summary>
        /// Resolves the local host name and returns the last entry of the address list DNS gives
        /// back, which may be IPv4 or IPv6 depending on the host.
        /// </summary>
        public string GetIPAddress()
        {
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            IPAddress ip = host.AddressList[host.AddressList.Length - 1];
            return ip.ToString();
        }
    }

    /// <summary>
    /// Payload shape sent to Kushki; the constructor above never fills token.
    /// </summary>
    public class KushkiData
    {
        public string commerceName { get; set; }
        public string merchantIdPrivate { get; set; }
        public string token { get; set; }
        public TypePaymentMethod typePaymentMethod { get; set; }
        public string ipAddress { get; set; }
        public string additionalObservations { get; set; }
        public KushkiPurchaseData purchaseData { get; set; }
        public string urlResponse { get; set; }
        public string urlConfirm { get; set; }
        public References references { get; set; }
    }

    public class KushkiPurchaseData
    {
        public string currencyCode { get; set; }
        public string purchaseCode { get; set; }
        public decimal totalAmount { get; set; }
        public decimal subTotalAmount { get; set; }
        public decimal iva { get; set; }
    }

    public class References
    {
        public string localReference1 { get; set; }
        public string localReference2 { get; set; }
        public string localReference3 { get; set; }
        public string localReference4 { get; set; }
        public string localReference5 { get; set; }
        public string localReference6 { get; set; }
        public string localReference7 { get; set; }

        public References() { }

        /// <summary>
        /// Maps list position to property: entries 0 to 6 go to localReference1 to 7, and anything
        /// past the seventh is ignored. Three entries fill references 1 to 3 and leave 4 to 7 null,
        /// and a null list leaves all seven null.
        /// </summary>
        public References(List<string> lstReferences)
        {
            if (lstReferences != null)
            {
                int cont = 0;
                foreach (var reference in lstReferences)
                {
                    switch (cont)
                    {
                        case 0:
                            this.localReference1 = reference;
                            break;
                        case 1:
                            this.localReference2 = reference;
                            break;
                        case 2:
                            this.localReference3 = reference;
                            break;
                        case 3:
                            this.localReference4 = reference;
                            break;
                        case 4:
                            this.localReference5 = reference;
                            break;
                        case 5:
                            this.localReference6 = reference;
                            break;
                        case 6:
                            this.localReference7 = reference;
                            break;
                        default:
                            break;
                    }
                    cont++;
                }
            }
        }
    }
}
