/*
 * Handles Kushki payments exchanged as XML. PaymentProcess serializes the payment data and returns
 * it together with the configured Kushki endpoint. Kushki's XML answer then comes back through
 * PaymentProcessResponse, or through GetPaymentProcessConfirm when it is a later notification.
 * Both deserialize the XML into KushkiServiceResponse and map its status text to 4, 6 or 7. They
 * then write the transaction and its result through TransactionServices. Querying by id through
 * PaymentProcessConfirm is not supported.
 */
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.Model;
using BRITEVEX.AdminPasarelas.Services;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace BRITEVEX.AdminPasarelas.Proveedores
{
    /// <summary>
    /// Also lists IPaymentGateway, so interface calls bind to this class's public members. Here
    /// PaymentProcess is a true override.
    /// </summary>
    public class KushkiPayment : PaymentGateway, IPaymentGateway
    {
        #region Constructor
        /// <summary>
        /// Needs no setup; configuration is read inside each method.
        /// </summary>
        public KushkiPayment()
        {
        }
        #endregion

        #region Métodos de Interfaz
        /// <summary>
        /// The base call records the parameters first. The payment data is then serialized with
        /// getXmlData, and the XML is stored on the transaction through the five-argument
        /// UpdateTransaction, with 0 and two empty strings. The caller receives the endpoint
        /// together with that same XML as the payload.
        /// </summary>
        public override PaymentRequest PaymentProcess(PaymentDataModel parametros)
        {
            //actualizamos la transaccion en la base de datos de acuerdo a los parametros de entrada
            base.PaymentProcess(parametros);

            //cargar los parametros
            KushkiPaymentModel kushkiParameters = new KushkiPaymentModel(parametros);

            //serializar el objeto a xmlstring
            String xmlString = getXmlData(kushkiParameters.data);

            TransactionServices obj = Helper.GetService();
            obj.UpdateTransaction(parametros.IdRecaudo, 0, xmlString, "", "");

            // KushkiEndPoint is read on every call, so a missing setting yields a null endpoint
            // rather than an exception here.
            String endpoint = ConfigurationManager.AppSettings["KushkiEndPoint"];

            return new PaymentRequest(endpoint, xmlString);
        }


        /// <summary>
        /// Receives Kushki's XML answer, not an id. It stores the status and a new result row, then
        /// returns the stored confirmation with the merchant's return URL. Malformed XML, or XML
        /// that does not match KushkiServiceResponse, makes Deserialize throw an
        /// InvalidOperationException before anything is written.
        /// </summary>
        public override PaymentProcessResponse PaymentProcessResponse(string xmlString)
        {
            Stream XmlStream = Helper.GetStreamFromString(xmlString);
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            // ValidationType.None means no schema is checked; only the shape expected by the
            // XmlSerializer matters.
            xmlReaderSettings.ValidationType = ValidationType.None;
            XmlReader xmlReader = XmlReader.Create(XmlStream, xmlReaderSettings);
            XmlSerializer serializer = new XmlSerializer(typeof(KushkiServiceResponse));

            //deserializar el response a objeto KushkiServiceResponse
            KushkiServiceResponse objResponse = (KushkiServiceResponse)serializer.Deserialize(xmlReader);

            //actualizar la transaccion en estado pendiente <contexto local de kushkiTransaction Waiting for PP=7>
            TransactionServices obj = Helper.GetService();
            // The transaction is found by the idRecaudo carried inside the XML, so that element
            // must be present and match a stored record.
            TransactionStatus model = obj.GetTransactionStatus(objResponse.idRecaudo);

            int status = 0;
            // The status text must equal "approvedTransaction" exactly to give 4, and
            // "declinedTransaction" gives 6. Null, empty or any other text gives 7.
            if (!string.IsNullOrEmpty(objResponse.status) && objResponse.status.CompareTo("approvedTransaction") == 0)
            {
                status = 4;//approved PP
                //Pagos realizados en pasarelas que no implementen flujo de contexto asincrono fijamos la
                //bandera de envio a capa comercial padre, a estado aprobado
                model.cod_estado_sync_pp = 200;
                // Both sync markers are set to 200 with the local server time. This only happens
                // for approved or declined answers; status 7 leaves them as they were.
                model.fec_estado_sync_pp = DateTime.Now;
                model.cod_estado_sync_ec = 200;
                model.fec_estado_sync_ec = DateTime.Now;
            }
            else if (!string.IsNullOrEmpty(objResponse.status) && objResponse.status.CompareTo("declinedTransaction") == 0)
            {
                status = 6;//no apr
                //Pagos realizados en pasarelas que no implementen flujo de contexto asincrono fijamos la
                //bandera de envio a capa comercial padre, a estado no aprobado/denegado
                model.cod_estado_sync_pp = 200;
                model.fec_estado_sync_pp = DateTime.Now;
                model.cod_estado_sync_ec = 200;
                model.fec_estado_sync_ec = DateTime.Now;
            }
            else
            {
                status = 7;
            }

            // The raw XML is kept verbatim as the transaction's response text.
            model.txt_response = xmlString;
            model.cod_estado = status;
            obj.UpdateTransaction(model);

            // The result row is built straight from the deserialized answer and always inserted.
            // There is no existence check, unlike the result update in GetPaymentProcessConfirm.
            TransactionResult modelResponse = new TransactionResult(objResponse);
            obj.InsertTransactionResult(modelResponse);

            //Consultar Service Provider por resultado de ejecucion del process-payment
            PaymentResponse resp = new PaymentResponse(model.id_recaudo);

            // idRecaudo here comes from the stored model, while reference_pol still comes from
            // paymentData. The remaining fields use the same rules as the ACH confirmation: the
            // second reference when two or more exist, "10" or "28" by card franchise, and a
            // day-first date.
            PaymentConfirmResponse paymentConfirmResponse = new PaymentConfirmResponse
            {
                idRecaudo = model.id_recaudo,
                transactionState = resp.paymentStatus.cod_estado,
                message = resp.paymentResult.message,
                reference_sale = ((resp.paymentData.ReferenciasPago != null) && (resp.paymentData.ReferenciasPago.Count > 0)) ? (resp.paymentData.ReferenciasPago.Count > 1 ? resp.paymentData.ReferenciasPago[1] : (resp.paymentData.ReferenciasPago.Count == 1 ? resp.paymentData.ReferenciasPago[0] : resp.paymentData.PurchaseId)) : resp.paymentData.PurchaseId,
                reference_pol = resp.paymentData.IdRecaudo,
                payment_method_name = resp.paymentData.TypePaymentMethod == TypePaymentMethod.CREDIT_CARD ? "TC" : "PSE",
                date = resp.paymentResult.date_transaction,
                pse_bank = resp.paymentData.TypePaymentMethod == TypePaymentMethod.CREDIT_CARD ? resp.paymentResult.franchise : resp.paymentResult.bank_name,
                bank_id = resp.paymentData.TypePaymentMethod == TypePaymentMethod.CREDIT_CARD ? ((resp.paymentResult.franchise == "VISA") ? "10" : "28") : resp.paymentResult.bank_code,
                fecProc = resp.paymentResult.date_transaction.ToString("dd/MM/yyyy HH:mm:ss"),
                cod_pse = resp.paymentResult.cod_aut.ToString(),
                codRespuesta = resp.paymentResult.cod_respuesta
            };

            PaymentProcessResponse paymentProcessResponse = new PaymentProcessResponse
            {
                urlResponse = model.url_respuesta,
                paymentConfirmResponse = paymentConfirmResponse
            };

            return paymentProcessResponse;
        }

        /// <summary>
        /// Same voucher layout as the ACH version, but the service-code row shows
        /// KushkiPublicMerchantId, and the Respuesta row has only the encoded message, without a
        /// response code.
        /// </summary>
        public override string GetResultProcess(string idRecaudo)
        {
            PaymentResponse paymentResponse = new PaymentResponse(idRecaudo);

            StringBuilder html = new StringBuilder("");

            html.Append("<div id=\"mainVoucherContainer\">")
                    .Append("<div class=\"row\">")
                        .Append("<div id=\"headerVoucher\">")
                        .Append("PAGO EN KUSHKI-PSE")
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"subTitleVoucher\">")
                        .Append("INFORMACION DEL PAGO")
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Comercio")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append("TIENDA EJEMPLO")
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Codigo de Servicio PSE")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(ConfigurationManager.AppSettings["KushkiPublicMerchantId"])
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Fecha y Hora de la Operación")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(paymentResponse.paymentResult.date_transaction.ToString("yyyy/MM/dd HH:mm:ss"))
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Nro. de Transacción")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(paymentResponse.paymentResult.id_recaudo)
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Moneda")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(paymentResponse.paymentData.Currency)
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Valor Total")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(paymentResponse.paymentResult.ammount.ToString("C"))
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("IVA")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(paymentResponse.paymentResult.tax.ToString("C"))
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Descripción")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(WebUtility.HtmlEncode(paymentResponse.paymentData.Description))
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Respuesta")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(WebUtility.HtmlEncode(paymentResponse.paymentResult.message))
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Numero de Autorización(CUS)")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(paymentResponse.paymentResult.cod_aut)
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Banco")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(paymentResponse.paymentResult.bank_code)
                        .Append(" - ")
                        .Append(WebUtility.HtmlEncode(paymentResponse.paymentResult.bank_name))
                        .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"row\">")
                        .Append("<div class=\"titlesVoucher\">")
                        .Append("Numero de Ciclos")
                        .Append("</div>")
                        .Append("<div class=\"dataVoucher\">")
                        .Append(paymentResponse.paymentResult.cycle_number)
                        .Append("</div>")
                    .Append("</div>")
                .Append("</div>");

            // Returns the whole voucher fragment as one string; nothing is written to the database
            // here.
            return html.ToString();

        }

        /// <summary>
        /// Kushki has no id-based query in this gateway, so any caller of this override gets
        /// NotSupportedException.
        /// </summary>
        public override PaymentConfirmResponse PaymentProcessConfirm(string transactionId)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Applies a later Kushki XML notification to records that already exist. Both the status
        /// and the result for the XML's idRecaudo are assigned without a null check. Unlike
        /// PaymentProcessResponse, it does not touch the sync markers, and it updates the result
        /// row instead of inserting one.
        /// </summary>
        public void GetPaymentProcessConfirm(String xmlString)
        {

            Stream XmlStream = Helper.GetStreamFromString(xmlString);
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.ValidationType = ValidationType.None;
            XmlReader xmlReader = XmlReader.Create(XmlStream, xmlReaderSettings);
            XmlSerializer serializer = new XmlSerializer(typeof(KushkiServiceResponse));

            //deserializar el response a objeto KushkiServiceResponse
            KushkiServiceResponse objResponse = (KushkiServiceResponse)serializer.Deserialize(xmlReader);

            //actualizar la transaccion en estado pendiente <contexto local de kushkiTransaction Waiting for PP=7>
            TransactionServices obj = Helper.GetService();
            // Both lookups use the idRecaudo parsed from the XML.
            TransactionStatus model = obj.GetTransactionStatus(objResponse.idRecaudo);
            TransactionResult modelResult = obj.GetTransactionResult(objResponse.idRecaudo);

            int status = 0;
            // Same exact-text mapping as PaymentProcessResponse: "approvedTransaction" gives 4,
            // "declinedTransaction" gives 6, and anything else gives 7.
            if (!string.IsNullOrEmpty(objResponse.status) && objResponse.status.CompareTo("approvedTransaction") == 0)
            {
                status = 4;//approved PP
            }
            else if (!string.IsNullOrEmpty(objResponse.status) && objResponse.status.CompareTo("declinedTransaction") == 0)
            {
                status = 6;//no apr
            }
            else
            {
                status = 7;
            }

            model.txt_response = xmlString;
            model.cod_estado = status;

            // A null codRespuesta is stored as an empty string.
            modelResult.cod_respuesta = string.IsNullOrEmpty(objResponse.codRespuesta) ? "" : objResponse.codRespuesta;
            // The message follows the status text, not the numeric status, and there is no
            // error-message override. For example, "declinedTransaction" gives "Rechazada", while
            // a null or unknown status gives the in-process text.
            modelResult.message = string.IsNullOrEmpty(objResponse.status) ? "La Transacción se encuentra en Proceso, esta será confirmada a su correo electronico" : (objResponse.status.Equals("approvedTransaction") ? "Aprobada" : (objResponse.status.Equals("declinedTransaction") ? "Rechazada" : "La Transacción se encuentra en Proceso, esta será confirmada a su correo electronico"));
            long codAut;
            // cus fills cod_aut only when it parses as a long; otherwise the stored value stays.
            if (long.TryParse(objResponse.cus, out codAut))
            {
                modelResult.cod_aut = codAut;
            }
            // As with PSE in the ACH gateway, franchise carries the bank name and lastCard is
            // blanked.
            modelResult.franchise = objResponse.bankName;
            modelResult.ammount = objResponse.amount;
            modelResult.tax = objResponse.iva;
            modelResult.date_transaction = objResponse.transactionDate;
            modelResult.lastCard = "";
            modelResult.bank_code = objResponse.bankId;
            modelResult.bank_name = objResponse.bankName;
            // service_code receives the same codRespuesta value as cod_respuesta.
            modelResult.service_code = objResponse.codRespuesta;
            modelResult.cycle_number = objResponse.transactionCycle;

            // Runs after the cus step, so a numeric codAuth replaces it. For example, cus "111"
            // with codAuth "222" stores 222, while codAuth "abc" leaves 111.
            if (long.TryParse(objResponse.codAuth, out codAut))
            {
                modelResult.cod_aut = codAut;
            }

            // The status is written before the result, and both are written before the
            // notification thread starts.
            obj.UpdateTransaction(model);
            obj.UpdateTransactionResult(modelResult);

            // SendProcessResponseEC is started for every outcome and is not joined, so this method
            // returns while the thread runs.
            ThreadControlPayment control = new ThreadControlPayment();
            control.idRecaudo = objResponse.idRecaudo;
            ThreadStart threadDelegate = new ThreadStart(control.SendProcessResponseEC);
            Thread thread = new Thread(threadDelegate);
            thread.Start();
        }
        #endregion
    }
}
