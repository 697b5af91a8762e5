/*
 * Sends payments to the endpoint configured as PaGoEndPoint and handles that provider's XML
 * replies. PaymentProcess stores the request through the base class, serializes a PagoPaymentModel
 * to XML, saves that XML on the transaction, and returns it together with the endpoint.
 * PaymentProcessResponse parses the reply, sets the transaction state from the response code,
 * stores the result, and returns a confirmation together with the stored response URL.
 * GetResultProcess renders a stored transaction as an HTML voucher, and confirmation by
 * transaction id throws.
 */
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.Model;
using BRITEVEX.AdminPasarelas.Model.PagoDataResponse;
using BRITEVEX.AdminPasarelas.Services;
using System;
using System.Net;
using System.Xml;
using System.Xml.Serialization;

namespace BRITEVEX.AdminPasarelas.Proveedores
{
    public class PagoPayment : PaymentGateway, IPaymentGateway
    {
        public PagoPayment()
        {
            
        }

        public override PaymentRequest PaymentProcess(PaymentDataModel parametros)
        {
            // This call must run first: it inserts the request, status, detail and reference rows
            // for this IdRecaudo, which UpdateTransaction below then amends with the generated
            // XML. Its null return is ignored.
            base.PaymentProcess(parametros);

            PagoPaymentModel pagoModel = new PagoPaymentModel(parametros);
            // getXmlData yields single-line XML without a declaration, and the same string is both
            // stored and returned, so the stored copy matches what the caller receives.
            string xmlString = getXmlData(pagoModel.data);

            TransactionServices tService = Helper.GetService();
            tService.UpdateTransaction(parametros.IdRecaudo, 0, xmlString, "", "");
            string secureEndPoint = System.Configuration.ConfigurationManager.AppSettings["PaGoEndPoint"];

            // The endpoint is read straight from appSettings; if the key is absent, the
            // PaymentRequest gets a null URL.
            return new PaymentRequest(secureEndPoint, xmlString);
        }

        public override PaymentProcessResponse PaymentProcessResponse(string xmlString)
        {
            System.IO.Stream s = Helper.GetStreamFromString(xmlString);
            // Validation is switched off and the reader is passed through XmlSerializer into
            // PagoDataResponse. Malformed XML makes Deserialize throw InvalidOperationException,
            // which is not caught here.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.None;
            XmlReader r = XmlReader.Create(s, settings);
            XmlSerializer serializer = new XmlSerializer(typeof(PagoDataResponse));
            PagoDataResponse resp = (PagoDataResponse)serializer.Deserialize(r);
            TransactionServices tService = Helper.GetService();
            // The stored status is found by the reply's purchaseCode, so that code has to equal
            // the IdRecaudo used when the payment was created.
            TransactionStatus ts = tService.GetTransactionStatus(resp.purchaseCode.ToString());
            int estado = 0;
            // Only the exact code "00" gives state 4; any other code, or an empty or missing one,
            // gives 6. For example, "05" gives 6.
            if (!string.IsNullOrEmpty(resp.codRespuesta) && (resp.codRespuesta.CompareTo("00") == 0))
            {
                estado = 4;
            }
            else
            {
                estado = 6;
            }
            ts.txt_response = xmlString;
            ts.cod_estado = estado;
            // Both sync codes are set to 200, the value SendProcessResponseEC compares with
            // HttpStatusCode.OK, and its retry loop does not post while the commerce code is
            // already 200. Both sync dates are set to the current time.
            ts.cod_estado_sync_ec = 200;
            ts.cod_estado_sync_pp = 200;
            ts.fec_estado_sync_pp = DateTime.Now;
            ts.fec_estado_sync_ec = DateTime.Now;
            tService.UpdateTransaction(ts);

            // The result row is built from the parsed reply.
            TransactionResult tres = new TransactionResult(resp);
            tService.InsertTransactionResult(tres);

            // PaymentResponse is created from the id alone, and only after the status update and
            // the result insert above.
            PaymentResponse paymentResponse = new PaymentResponse(ts.id_recaudo);

            // reference_sale prefers the second payment reference, then a sole one, and falls back
            // to PurchaseId for a null or empty list: ["R1","R2"] gives R2 and ["R1"] gives R1.
            // Card payments report "TC", use the franchise as bank, and get bank_id "10" for a
            // franchise of exactly "VISA" or "28" for any other. Every other method reports "PSE"
            // with the bank name and code. reference_pol is the IdRecaudo, and fecProc is the
            // transaction date as dd/MM/yyyy HH:mm:ss text.
            PaymentConfirmResponse paymentConfirmResponse = new PaymentConfirmResponse()
            {
                idRecaudo = ts.id_recaudo,
                transactionState = paymentResponse.paymentStatus.cod_estado,
                message = paymentResponse.paymentResult.message,
                reference_sale = paymentResponse.paymentData.ReferenciasPago != null ? paymentResponse.paymentData.ReferenciasPago.Count > 1 ? paymentResponse.paymentData.ReferenciasPago[1] : paymentResponse.paymentData.ReferenciasPago.Count == 1 ? paymentResponse.paymentData.ReferenciasPago[0] : paymentResponse.paymentData.PurchaseId : paymentResponse.paymentData.PurchaseId,
                reference_pol = paymentResponse.paymentData.IdRecaudo,
                payment_method_name = paymentResponse.paymentData.TypePaymentMethod == TypePaymentMethod.CREDIT_CARD ? "TC" : "PSE",
                date = paymentResponse.paymentResult.date_transaction,
                pse_bank = paymentResponse.paymentData.TypePaymentMethod == TypePaymentMethod.CREDIT_CARD ? paymentResponse.paymentResult.franchise : paymentResponse.paymentResult.bank_name,
                bank_id = paymentResponse.paymentData.TypePaymentMethod == TypePaymentMethod.CREDIT_CARD ? (paymentResponse.paymentResult.franchise == "VISA" ? "10" : "28") : paymentResponse.paymentResult.bank_code,
                fecProc = paymentResponse.paymentResult.date_transaction.ToString("dd/MM/yyyy HH:mm:ss"),
                cod_pse = paymentResponse.paymentResult.cod_aut.ToString(),
                codRespuesta = paymentResponse.paymentResult.cod_respuesta,
                nroTarjeta = paymentResponse.paymentResult.lastCard
            };

            // urlResponse comes from the stored status row, not from the provider's reply.
            PaymentProcessResponse paymentProcessResponse = new PaymentProcessResponse()
            {
                urlResponse = ts.url_respuesta,
                paymentConfirmResponse = paymentConfirmResponse
            };

            return paymentProcessResponse;
        }

        /// <summary>
        /// Builds the voucher as one HTML string from the PaymentResponse for the id, plus the
        /// commerceCode and terminalCode appSettings. Only Description and the result message go
        /// through HtmlEncode; every other value is inserted as it is.
        /// </summary>
        public override string GetResultProcess(string idRecaudo)
        {
            PaymentResponse respuesta = new PaymentResponse(idRecaudo);
            
            System.Text.StringBuilder mainHtml = new System.Text.StringBuilder("");
            // Fixed header, subtitle and legal text, identical on every voucher.
            mainHtml.Append("<div id=\"mainVoucherContainer\">")
                    .Append("<div class=\"row\">")
                        .Append("<div id=\"headerVoucher\">CREDIBANCO</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"subTitleVoucher\">VENTA NO PRESENCIAL</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"preTextVoucher\">PAGARE INCONDICIONALMENTE A LA ORDEN DEL ACREEDOR, EL VALOR DE ESTE PAGARE JUNTO CON LOS INTERESES A LAS TASAS MAXIMAS PERMITIDAS POR LA LEY</div>")
                    .Append("</div>");
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Comercio</div>")
                        .Append("<div class=\"dataVoucher\">ASEGURADORA EJEMPLO</div>")
                    .Append("</div>");
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Codigo Unico de Comercio</div>")
                        .Append("<div class=\"dataVoucher\">" + System.Configuration.ConfigurationManager.AppSettings["commerceCode"] + "</div>")
                    .Append("</div>");
            // The date uses yyyy/MM/dd HH:mm:ss here, while the confirmation's fecProc uses
            // dd/MM/yyyy HH:mm:ss.
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Fecha y Hora de la Operación</div>")
                        .Append("<div class=\"dataVoucher\">" + respuesta.paymentResult.date_transaction.ToString("yyyy/MM/dd HH:mm:ss") + "</div>")
                    .Append("</div>");
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Nro. de Terminal</div>")
                        .Append("<div class=\"dataVoucher\">" + System.Configuration.ConfigurationManager.AppSettings["terminalCode"] + "</div>")
                    .Append("</div>");
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Nro. de Transacción</div>")
                        .Append("<div class=\"dataVoucher\">" + respuesta.paymentResult.id_recaudo + "</div>")
                    .Append("</div>");
            // The currency is printed as stored. The two amounts that follow use the "C" format of
            // the current culture, which the base constructor sets to es-CO on the thread that
            // built this object.
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Moneda</div>")
                        .Append("<div class=\"dataVoucher\">"+ respuesta.paymentData.Currency + "</div>")
                    .Append("</div>");
            //Total
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Valor Total</div>")
                        .Append("<div class=\"dataVoucher\">" + respuesta.paymentResult.ammount.ToString("C") + "</div>")
                    .Append("</div>");
            //IVA
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">IVA</div>")
                        .Append("<div class=\"dataVoucher\">" + respuesta.paymentResult.tax.ToString("C") + "</div>")
                    .Append("</div>");
            //Descripcion
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Descripción</div>")
                        .Append("<div class=\"dataVoucher\">" + WebUtility.HtmlEncode(respuesta.paymentData.Description) + "</div>")
                    .Append("</div>");
            //Respuesta
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Respuesta</div>")
                        .Append("<div class=\"dataVoucher\">" + respuesta.paymentResult.cod_respuesta + " - " + WebUtility.HtmlEncode(respuesta.paymentResult.message) + "</div>")
                    .Append("</div>");
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Numero de Autorización</div>")
                        .Append("<div class=\"dataVoucher\">" + respuesta.paymentResult.cod_aut + "</div>")
                    .Append("</div>");
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Nro. de Cuotas</div>")
                        .Append("<div class=\"dataVoucher\">" + respuesta.paymentResult.Quotas + "</div>")
                    .Append("</div>");
            // The card number is shown as twelve asterisks followed by lastCard exactly as stored,
            // so a four-digit lastCard gives a sixteen-character mask.
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Nro. Tarjeta</div>")
                        .Append("<div class=\"dataVoucher\">************" + respuesta.paymentResult.lastCard + "</div>")
                    .Append("</div>");
            mainHtml.Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">Franquicia</div>")
                        .Append("<div class=\"dataVoucher\">" + respuesta.paymentResult.franchise + "</div>")
                    .Append("</div>");

            // Closes mainVoucherContainer, opened in the first Append chain; each row div above is
            // closed within its own chain.
            mainHtml.Append("</div>");

            return mainHtml.ToString();
        }

        /// <summary>
        /// Confirmation by transaction id is not offered for this provider; every call throws
        /// NotSupportedException.
        /// </summary>
        public override PaymentConfirmResponse PaymentProcessConfirm(string transactionId)
        {
            throw new System.NotSupportedException();
        }
    }
}
