/*
 * Handles ACH-PSE hosted payments: it registers a transaction with the PSE hosting SOAP service,
 * then reconciles the stored transaction once the gateway reports its outcome. A payment starts in
 * PaymentProcess, which returns a bank-selection URL, or the service's error message in the same
 * slot. The result then arrives by one of three routes: PaymentProcessResponse and
 * PaymentProcessConfirm query the service by id, while GetPaymentProcessConfirm takes
 * already-posted parameters. Each route maps the hosting state to status 4, 6 or 7 and writes it
 * through TransactionServices. It also writes the result record, and some routes then start a
 * thread that carries on the follow-up work.
 */
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.Model;
using BRITEVEX.AdminPasarelas.PSEHostingService;
using BRITEVEX.AdminPasarelas.Services;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Web;
using PSEHostingField = BRITEVEX.AdminPasarelas.PSEHostingService.PSEHostingField;

namespace BRITEVEX.AdminPasarelas.Proveedores
{
    /// <summary>
    /// Lists IPaymentGateway again even though it also derives from PaymentGateway. Because of
    /// that, interface calls bind to this class's public members, including PaymentProcess, which
    /// is declared with new.
    /// </summary>
    public class ACHPayment : PaymentGateway, IPaymentGateway
    {
        #region Atributos

        /// <summary>
        /// One SOAP client per gateway instance. Its Url is only valid after the constructor has
        /// run, so every call below depends on that assignment.
        /// </summary>
        private PSEHostingWS service = new PSEHostingWS();
        #endregion

        #region Constructor
        /// <summary>
        /// Points the SOAP client at the configured endpoint and sets certificate checking before
        /// any request is made.
        /// </summary>
        public ACHPayment()
        {
            // If urlAchService is missing from configuration, Url is set to null and the later
            // service calls have no endpoint.
            service.Url = ConfigurationManager.AppSettings["urlAchService"];
            // ServicePointManager is process-wide, so this callback applies to every HTTPS request
            // in the application domain. It accepts a certificate only when the policy errors are
            // None. The handler is added with +=, so each new ACHPayment adds one more handler.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
        }
        #endregion

        #region Métodos de Interfaz
        /// <summary>
        /// Declared with new rather than override. Through an ACHPayment or IPaymentGateway
        /// reference this version runs; through a plain PaymentGateway reference the base version
        /// runs instead. The base call records the incoming parameters first, and only then is the
        /// hosted transaction created.
        /// </summary>
        public new PaymentRequest PaymentProcess(PaymentDataModel parametros)
        {
            //actualizamos la transaccion en la base de datos de acuerdo a los parametros de entrada
            base.PaymentProcess(parametros);

            //cargar los parametros
            ACHPaymentModel ach = new ACHPaymentModel(parametros);

            //procesar el pago
            String response = ACHPaymentProcess(ach.ctp);

            // The first argument holds either urlAchBankList followed by the payment identifier,
            // or the service's error text. The caller cannot tell the two apart by type. No
            // payload is sent, hence null.
            return new PaymentRequest(response, null);
        }

        /// <summary>
        /// Pull-style reconciliation. It asks the hosting service for the state of id, saves the
        /// mapped status and a fresh result row, and starts a polling thread when the state is
        /// still open. It then returns the stored confirmation together with the merchant's return
        /// URL.
        /// </summary>
        public override PaymentProcessResponse PaymentProcessResponse(string id)
        {
            //consultar servicio local de pasarelas pagos PSE
            String ticketOfficeId = ConfigurationManager.AppSettings["ticketOfficeID"];
            // The ticket office id and password are read on every call, so configuration changes
            // apply without rebuilding this object.
            String productionPassword = ConfigurationManager.AppSettings["password"];
            // int.Parse throws when ticketOfficeID is missing or not numeric, and nothing is
            // written to the database in that case.
            PSEHostingTransactionInformationReturn consultaInfo = service.getTransactionInformationHosting(int.Parse(ticketOfficeId), productionPassword, id);
            getTransactionInformationHostingResult responseInformation = new getTransactionInformationHostingResult(consultaInfo);

            // The status record is looked up by the PaymentID that the service returns, not by the
            // id argument.
            TransactionServices obj = Helper.GetService();

            // actualizamos la transaccion
            TransactionStatus model = obj.GetTransactionStatus(responseInformation.PaymentID);
            // Mapping used in all three confirmation routes. OK becomes 4. FAILED or
            // NOT_AUTHORIZED becomes 6. Every other hosting state becomes 7, which the messages
            // below treat as still in process.
            int status = 0;

            if (responseInformation.State == PSEHostingTransactionState.OK)
            {
                status = 4;//approved PP
            }
            else if (responseInformation.State == PSEHostingTransactionState.FAILED || responseInformation.State == PSEHostingTransactionState.NOT_AUTHORIZED)
            {
                status = 6;//no apr
            }
            else
            {
                status = 7;
            }

            // The whole service answer, rendered with ToString, is kept as the raw response text
            // for the transaction.
            model.txt_response = responseInformation.ToString();
            model.cod_estado = status;

            TransactionResult modelResponse = new TransactionResult(responseInformation);
            // A null ReturnCode is stored as an empty string, so cod_respuesta is never null.
            modelResponse.cod_respuesta = string.IsNullOrEmpty(responseInformation.ReturnCode) ? "" : responseInformation.ReturnCode;
            // A non-empty ErrorMessage from the service always wins. Otherwise the text follows
            // the status. For example, state OK with an empty ErrorMessage gives status 4 and
            // "Aprobada". Since status can only be 4, 6 or 7 here, the last branch is reached only
            // by 4.
            modelResponse.message = string.IsNullOrEmpty(responseInformation.ErrorMessage) ? (status == 7 ? "La Transacción se encuentra en Proceso, esta será confirmada a su correo electronico" : (status == 6 ? "Rechazada" : "Aprobada")) : responseInformation.ErrorMessage;

            // Always inserts a result row. Unlike PaymentProcessConfirm, it does not check whether
            // one already exists for this transaction.
            obj.InsertTransactionResult(modelResponse);
            // The status update runs after the result insert, so both are stored before the
            // confirmation below is built.
            obj.UpdateTransaction(model);

            // Only the pending status 7 starts the follow-up thread. Statuses 4 and 6 return
            // without it.
            if (model.cod_estado == 7)
            {
                // The thread gets the original id argument, not the service's PaymentID. It is
                // started and never joined, so this method returns while GetProcessResponsePP may
                // still be running. A new Thread is a foreground thread by default.
                ThreadControlPayment control = new ThreadControlPayment();
                control.idRecaudo = id;
                ThreadStart threadDelegate = new ThreadStart(control.GetProcessResponsePP);
                Thread thread = new Thread(threadDelegate);
                thread.Start();
            }

            // Built only after the status and result have been written, from the stored
            // transaction's id_recaudo.
            PaymentResponse resp = new PaymentResponse(model.id_recaudo);

            // reference_sale takes the second payment reference when there are two or more, the
            // first when there is exactly one, and PurchaseId when the list is null or empty; for
            // example, ["A","B","C"] gives "B". For card payments, bank_id is "10" for franchise
            // "VISA" and "28" for any other franchise; otherwise it is the bank code. fecProc uses
            // day-first formatting.
            PaymentConfirmResponse paymentConfirmResponse = new PaymentConfirmResponse
            {
                idRecaudo = resp.paymentData.IdRecaudo,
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

            // The redirect target comes from the stored transaction's url_respuesta, not from the
            // hosting service.
            PaymentProcessResponse paymentProcessResponse = new PaymentProcessResponse
            {
                urlResponse = model.url_respuesta,
                paymentConfirmResponse = paymentConfirmResponse
            };



            return paymentProcessResponse;
        }

        /// <summary>
        /// Renders the payment voucher as an HTML fragment from the stored PaymentResponse for
        /// idRecaudo. Description, message and bank name go through WebUtility.HtmlEncode, while
        /// the other values are appended in their default string form. Amount and tax use the "C"
        /// currency format of the current culture, and the date is written year-first.
        /// </summary>
        public override string GetResultProcess(string idRecaudo)
        {
            PaymentResponse paymentResponse = new PaymentResponse(idRecaudo);

            StringBuilder html = new StringBuilder("");

            // Every data row follows the same pattern: a titlesVoucher label div next to a
            // dataVoucher value div, inside a row div. The service code shown comes from the
            // ServiceCode setting.
            html.Append("<div id=\"mainVoucherContainer\">")
                    .Append("<div class=\"row\">")
                        .Append("<div id=\"headerVoucher\">")
                        .Append("PAGO EN ACH-PSE")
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
                        .Append(ConfigurationManager.AppSettings["ServiceCode"])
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
                        .Append(paymentResponse.paymentResult.cod_respuesta)
                        .Append(" - ")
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

            // The outer mainVoucherContainer div closes last, so the fragment is balanced.
            return html.ToString();
        }

        /// <summary>
        /// Same query and status mapping as PaymentProcessResponse. Here, though, the result row is
        /// inserted or updated depending on whether it already exists, and no follow-up thread is
        /// started. Only the confirmation object is returned, with no redirect URL.
        /// </summary>
        public override PaymentConfirmResponse PaymentProcessConfirm(string transactionId)
        {
            //consultar servicio local de pasarelas pagos PSE
            String ticketOfficeId = ConfigurationManager.AppSettings["ticketOfficeID"];
            String productionPassword = ConfigurationManager.AppSettings["password"];
            PSEHostingTransactionInformationReturn consultaInfo = service.getTransactionInformationHosting(int.Parse(ticketOfficeId), productionPassword, transactionId);
            getTransactionInformationHostingResult responseInformation = new getTransactionInformationHostingResult(consultaInfo);

            // actualizamos la transaccion
            TransactionServices obj = BRITEVEX.AdminPasarelas.Helpers.Helper.GetService();
            // The transaction is looked up by the service's PaymentID, while the existence check
            // and the final read below use the transactionId argument.
            TransactionStatus model = obj.GetTransactionStatus(responseInformation.PaymentID);

            int status = 0;

            if (responseInformation.State == PSEHostingTransactionState.OK)
            {
                status = 4;//approved PP
            }
            else if (responseInformation.State == PSEHostingTransactionState.FAILED || responseInformation.State == PSEHostingTransactionState.NOT_AUTHORIZED)
            {
                status = 6;//no apr
            }
            else
            {
                status = 7;
            }

            model.txt_response = responseInformation.ToString();
            model.cod_estado = status;

            TransactionResult modelResponse = new TransactionResult(responseInformation);
            modelResponse.cod_respuesta = string.IsNullOrEmpty(responseInformation.ReturnCode) ? "" : responseInformation.ReturnCode;
            modelResponse.message = string.IsNullOrEmpty(responseInformation.ErrorMessage) ? (status == 7 ? "La Transacción se encuentra en Proceso, esta será confirmada a su correo electronico" : (status == 6 ? "Rechazada" : "Aprobada")) : responseInformation.ErrorMessage;

            // Makes repeated confirmations for the same transactionId update the existing result
            // instead of adding a second row.
            if (obj.GetTransactionResult(transactionId) == null)
            {
                obj.InsertTransactionResult(modelResponse);
            }
            else
            {

                obj.UpdateTransactionResult(modelResponse);
            }

            // Runs after the result row is saved, matching the order used in
            // PaymentProcessResponse.
            obj.UpdateTransaction(model);

            // Built from transactionId after both writes, so the confirmation reflects the values
            // just stored.
            PaymentResponse resp = new PaymentResponse(transactionId);

            PaymentConfirmResponse paymentConfirmResponse = new PaymentConfirmResponse
            {
                idRecaudo = resp.paymentData.IdRecaudo,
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

            return paymentConfirmResponse;
        }

        /// <summary>
        /// Push-style confirmation. The gateway's posted key/value parameters are turned into a
        /// hosting result without calling the service. Both the status and the result record must
        /// already exist for that PaymentID, because their fields are assigned without a null
        /// check.
        /// </summary>
        public void GetPaymentProcessConfirm(Dictionary<string, string> parametros)
        {
            getTransactionInformationHostingResult consultaInfo = new getTransactionInformationHostingResult(parametros);

            // actualizamos la transaccion
            TransactionServices obj = Helper.GetService();
            TransactionStatus model = obj.GetTransactionStatus(consultaInfo.PaymentID);
            TransactionResult modelResult = obj.GetTransactionResult(consultaInfo.PaymentID);

            int status = 0;

            if (consultaInfo.State == PSEHostingTransactionState.OK)
            {
                status = 4;//approved PP
            }
            else if (consultaInfo.State == PSEHostingTransactionState.FAILED || consultaInfo.State == PSEHostingTransactionState.NOT_AUTHORIZED)
            {
                status = 6;//no apr
            }
            else
            {
                status = 7;
            }

            // Here txt_response stores the ToString of the object built from the posted
            // parameters.
            model.txt_response = consultaInfo.ToString();
            model.cod_estado = status;

            modelResult.cod_respuesta = string.IsNullOrEmpty(consultaInfo.ReturnCode) ? "" : consultaInfo.ReturnCode;
            modelResult.message = string.IsNullOrEmpty(consultaInfo.ErrorMessage) ? (status == 7 ? "La Transacción se encuentra en Proceso, esta será confirmada a su correo electronico" : (status == 6 ? "Rechazada" : "Aprobada")) : consultaInfo.ErrorMessage;

            long codAut;
            // TrazabilityCode becomes cod_aut only when it parses as a long. For example, "123456"
            // gives 123456, while an empty or non-numeric value leaves the stored cod_aut
            // unchanged.
            if (long.TryParse(consultaInfo.TrazabilityCode, out codAut))
            {
                modelResult.cod_aut = codAut;
            }

            // A PSE payment has no card, so franchise carries the bank name and lastCard is
            // blanked.
            modelResult.franchise = consultaInfo.BankName;
            modelResult.ammount = consultaInfo.Amount;
            modelResult.tax = consultaInfo.VATAmount;
            modelResult.date_transaction = consultaInfo.SolicitedDate;
            modelResult.lastCard = "";
            modelResult.bank_code = consultaInfo.BankCode;
            modelResult.bank_name = consultaInfo.BankName;
            modelResult.service_code = consultaInfo.ServiceCode;
            modelResult.cycle_number = consultaInfo.CycleNumber;


            // The status is written before the result, and both are written before the
            // notification thread starts.
            obj.UpdateTransaction(model);
            obj.UpdateTransactionResult(modelResult);

            // Starts SendProcessResponseEC for every outcome, including the pending status 7. The
            // thread is not joined, so this method returns at once.
            ThreadControlPayment control = new ThreadControlPayment();
            control.idRecaudo = consultaInfo.PaymentID;
            ThreadStart threadDelegate = new ThreadStart(control.SendProcessResponseEC);
            Thread thread = new Thread(threadDelegate);
            thread.Start();
        }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Creates the hosted transaction and turns the reply into a single string: the bank-list
        /// URL on success, or the service's error message otherwise.
        /// </summary>
        private String ACHPaymentProcess(CreateTransactionPaymentHostingRequest req)
        {
            //extraemos los fields
            List<PSEHostingField> fields = new List<PSEHostingField>();
            // A null or empty field list sends an empty array rather than null.
            if (req.fields != null && req.fields.PSEHostingField != null && req.fields.PSEHostingField.Count > 0)
            {
                // Each field is copied into the service's own PSEHostingField type, the alias
                // declared at the top of the file, because the SOAP call needs that type.
                req.fields.PSEHostingField.ForEach(f => fields.Add(new PSEHostingField
                {
                    Name = f.Name,
                    Value = f.Value
                }));
            }

            // req.ticketOfficeID is parsed with int.Parse, so a non-numeric value throws before
            // the service is called.
            PSEHostingCreateTransactionReturn responseCreate = service.createTransactionPaymentHosting(
                int.Parse(req.ticketOfficeID),
                req.amount,
                req.vatAmount,
                req.paymentID,
                req.paymentDescription,
                req.referenceNumber1,
                req.referenceNumber2,
                req.referenceNumber3,
                req.serviceCode,
                req.email,
                fields.ToArray(),
                req.entity_url);

            //Validamos la respuesta de creacion de la transaccion
            if (responseCreate.ReturnCode == PSEHostingCreateTransactionReturnCode.OK)
            {
                // Plain concatenation with no separator. A setting of "X" and an identifier of
                // "123" give "X123", so the configured value must already end where the identifier
                // belongs.
                return ConfigurationManager.AppSettings["urlAchBankList"] + responseCreate.PaymentIdentifier;
            }
            else
            {
                // Any return code other than OK produces ErrorMessage, which can be null or empty
                // if the service sends none.
                return responseCreate.ErrorMessage;
            }
        }
        #endregion
    }
}
