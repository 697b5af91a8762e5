/*
 * Builds the Pago request payload from a PaymentDataModel, reading merchant settings, the terminal
 * code and tax defaults from appSettings. Amounts are multiplied by 100, the currency code COP is
 * replaced by 170, and up to seven payment references go into orderWeb.
 */
using BRITEVEX.AdminPasarelas.Helpers;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Sockets;

namespace BRITEVEX.AdminPasarelas.Model
{
    public class PagoPaymentModel
    {
        public data data { get; set; }

        /// <summary>
        /// data is created first because GetConfigurationValues writes into it.
        /// </summary>
        public PagoPaymentModel(PaymentDataModel payment)
        {
            data = new data();
            GetConfigurationValues();

            data.additionalObservations = payment.Description;

            var purchase = new purchaseData();
            // Only the exact string COP is rewritten to 170; any other value, including lowercase
            // cop or null, passes through unchanged.
            purchase.currencyCode = payment.Currency == "COP" ? "170" : payment.Currency;
            purchase.purchaseCode = payment.IdRecaudo.ToString();
            purchase.terminalCode = ConfigurationManager.AppSettings["terminalCode"];
            // With tax, totalAmount comes from TaxReturnBase rather than TotalAmmount:
            // TaxReturnBase 1000 and Tax 190 give totalAmount 100000 and iva "19000". Without tax,
            // TotalAmmount 1190 gives 119000 and iva "0".
            if (payment.Tax != decimal.Zero)
            {
                purchase.totalAmount = payment.TaxReturnBase * 100;
                purchase.iva = (payment.Tax * 100).ToString();
            }
            else
            {
                purchase.totalAmount = payment.TotalAmmount * 100;
                purchase.iva = "0";
            }

            data.purchaseData = purchase;
            data.taxes = new taxes();
            data.orderWeb = new orderWeb(payment.ReferenciasPago);
        }

        /// <summary>
        /// Reads commerceName, commerceCode and urlResponse; the response URL key differs from the
        /// urlSapKushkiResponse key used by the Kushki model.
        /// </summary>
        public void GetConfigurationValues()
        {
            data.commerceName = ConfigurationManager.AppSettings["commerceName"];
            data.commerceCode = ConfigurationManager.AppSettings["commerceCode"];
            data.urlResponse = ConfigurationManager.AppSettings["urlResponse"];
            data.ipAddress = GetIPAddress();
        }

        /// <summary>
        /// Same lookup as the Kushki model: returns the last address DNS lists for the local host
        /// name.
        /// </summary>
        public string GetIPAddress()
        {
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            IPAddress ip = host.AddressList[host.AddressList.Length - 1];
            return ip.ToString();
        }
    }

    public class data
    {
        public string commerceName { get; set; }
        public string commerceCode { get; set; }
        public string ipAddress { get; set; }
        public string additionalObservations { get; set; }
        public purchaseData purchaseData { get; set; }
        public taxes taxes { get; set; }
        public string urlResponse { get; set; }
        public orderWeb orderWeb { get; set; }
    }

    public class purchaseData
    {        
        public string currencyCode { get; set; }
        public string purchaseCode { get; set; }
        public decimal totalAmount { get; set; }
        public string terminalCode { get; set; }
        public string iva { get; set; }
    }

    public class taxes
    {
        public string id { get; set; }
        public string name { get; set; }
        public string amount { get; set; }

        /// <summary>
        /// Every instance takes id, name and amount straight from the idTaxes, nameTaxes and
        /// amountTaxes settings, whatever the payment's own tax is.
        /// </summary>
        public taxes()
        {
            this.id = ConfigurationManager.AppSettings["idTaxes"];
            this.name = ConfigurationManager.AppSettings["nameTaxes"];
            this.amount = ConfigurationManager.AppSettings["amountTaxes"];
        }
    }

    public class orderWeb
    {
        public string localReference1 { get; set; }
        public string localReference2 { get; set; }
        public string localReference3 { get; set; }
        public string localReference4 { get; set; }
        public string localReference5 { get; set; }
        public string localReference6 { get; set; }
        public string localReference7 { get; set; }

        public orderWeb() { }

        /// <summary>
        /// Same positional mapping as References: the first seven entries fill localReference1 to
        /// 7, extras are dropped, and a null list leaves all seven null.
        /// </summary>
        public orderWeb(List<string> lstReferences)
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
