/*
 * Runs background follow-up work for one payment, identified by idRecaudo, which must be set
 * before either method runs. GetProcessResponsePP polls the hosted payment service until the
 * transaction leaves state 7, stores each result, and then starts SendProcessResponseEC on a new
 * thread. SendProcessResponseEC posts the final status as JSON to the stored response URL,
 * retrying until the receiver answers 200. Both methods share the timeWaitConfirmPaymentFromPP
 * delay and the maxTries limit from appSettings, and both log their outcome as a ThreadControl row
 * typed "PRP" or "SRC".
 */
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.Model;
using BRITEVEX.AdminPasarelas.PSEHostingService;
using BRITEVEX.AdminPasarelas.Services;
using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Threading;

namespace BRITEVEX.AdminPasarelas.Proveedores
{
    class ThreadControlPayment
    {
        public string idRecaudo { get; set; }
        /// <summary>
        /// The service lookup and status load sit before the try block, so a failure there escapes
        /// instead of being logged. If the stored status is not 7 at the start, nothing happens and
        /// nothing is logged.
        /// </summary>
        public void GetProcessResponsePP()
        {
            ThreadControl tc = new ThreadControl()
            {
                id_recaudo = idRecaudo,
                time_start = DateTime.Now,
                type_thread = "PRP"
            };
            TransactionServices tService = Helper.GetService();
            TransactionStatus ts = tService.GetTransactionStatus(idRecaudo);

            try
            {
                int delay = int.Parse(ConfigurationManager.AppSettings["timeWaitConfirmPaymentFromPP"]);

                // Waits once before the first query. With delay 5000, maxTries 3 and a transaction
                // that stays pending, there are three queries and four waits, about 20 seconds,
                // before giving up. maxTries 0 skips the queries and logs the limit as exceeded at
                // once.
                Thread.Sleep(delay);

                bool continuar = true;
                int maxTries = int.Parse(ConfigurationManager.AppSettings["maxTries"]);
                int cont = 0;

                if (ts.cod_estado == 7)
                {

                    while (continuar && cont < maxTries)
                    {
                        GetTransaction gt = new GetTransaction(idRecaudo);
                        // A new request and service client are built on every try. ticketOfficeID
                        // must be integer text, or int.Parse throws and the catch below logs the
                        // error.
                        PSEHostingWS service = new PSEHostingWS() { Url = ConfigurationManager.AppSettings["urlAchService"] };
                        getTransactionInformationHostingResponse resp =  new getTransactionInformationHostingResponse() { getTransactionInformationHostingResult = new getTransactionInformationHostingResult(service.getTransactionInformationHosting(int.Parse(gt.gth.ticketOfficeID), gt.gth.password, gt.gth.paymentID)) };
                        getTransactionInformationHostingResult transactionInformation = resp.getTransactionInformationHostingResult;

                        TransactionResult tres = new TransactionResult(transactionInformation);

                        // The stored result is overwritten on every query, including queries that
                        // still report a pending state.
                        tService.UpdateTransactionResult(tres);

                        // CREATED and PENDING keep state 7, FAILED and NOT_AUTHORIZED map to 6,
                        // and OK or any other value maps to 4.
                        ts.cod_estado = transactionInformation.State == PSEHostingTransactionState.CREATED || transactionInformation.State == PSEHostingTransactionState.PENDING ? 7 : transactionInformation.State == PSEHostingTransactionState.FAILED || transactionInformation.State == PSEHostingTransactionState.NOT_AUTHORIZED ? 6 : 4;

                        if (ts.cod_estado != 7)
                        {
                            continuar = false;
                            ts.cod_estado_sync_pp = 4;
                            ts.fec_estado_sync_pp = DateTime.Now;
                            // The status is saved before the new thread starts, and that thread
                            // loads it again by idRecaudo. The new thread runs on this same
                            // instance, so it shares idRecaudo.
                            tService.UpdateTransaction(ts);

                            ThreadStart ths = new ThreadStart(SendProcessResponseEC);
                            Thread thrd = new Thread(ths);
                            thrd.Start();

                            tc.error = 0;
                            tc.time_stop = DateTime.Now;
                            tc.error_description = idRecaudo + " se actualizo la informacion del pago correctamente desde la PP";
                            tService.InsertThreadControl(tc);
                        }
                        else
                        {
                            Thread.Sleep(delay);
                            cont++;
                        }
                    }
                    // If continuar is still true, every try saw a pending state. The pp sync code
                    // is then set to 7 with an error text, and the thread log records error 1.
                    if (continuar)
                    {
                        ts.cod_estado_sync_pp = 7;
                        ts.fec_estado_sync_pp = DateTime.Now;
                        ts.error_estado_sync_pp = "Se han superado la cantidad de solicitudes parametrizadas";
                        tService.UpdateTransaction(ts);

                        tc.error = 1;
                        tc.time_stop = DateTime.Now;
                        tc.error_description = idRecaudo + " Se han superado la cantidad de solicitudes parametrizadas";
                        tService.InsertThreadControl(tc);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception inside the try block, such as a bad config number or a service
                // fault, ends polling and is logged with its message and stack trace; the status
                // row is not updated here.
                tc.error = 1;
                tc.time_stop = DateTime.Now;
                tc.error_description = ex.Message + "\r\n" + ex.StackTrace;
                tService.InsertThreadControl(tc);

            }

        }

        /// <summary>
        /// Reloads the status by idRecaudo on this thread. If the stored response URL is null or
        /// empty, nothing is sent and nothing is logged.
        /// </summary>
        public void SendProcessResponseEC()
        {
            ThreadControl tc = new ThreadControl()
            {
                id_recaudo = idRecaudo,
                time_start = DateTime.Now,
                type_thread = "SRC"
            };
            TransactionServices tService = Helper.GetService();
            TransactionStatus ts = tService.GetTransactionStatus(idRecaudo);

            try
            {
                
                PaymentResponse response = new PaymentResponse(idRecaudo);

                if (!string.IsNullOrEmpty(response.paymentStatus.url_respuesta))
                {
                    // reference_sale follows the same preference as in PagoPayment: the second
                    // reference, then a sole one, else PurchaseId. Here reference_pol is
                    // PurchaseId, and no card number is sent.
                    PaymentConfirmResponse body = new PaymentConfirmResponse()
                    {
                        idRecaudo = idRecaudo,
                        transactionState = response.paymentStatus.cod_estado,
                        message = response.paymentResult.message,
                        reference_sale = response.paymentData.ReferenciasPago != null ? response.paymentData.ReferenciasPago.Count > 1 ? response.paymentData.ReferenciasPago[1] : response.paymentData.ReferenciasPago.Count == 1 ? response.paymentData.ReferenciasPago[0] : response.paymentData.PurchaseId : response.paymentData.PurchaseId,
                        reference_pol = response.paymentData.PurchaseId,
                        payment_method_name = response.paymentData.TypePaymentMethod == TypePaymentMethod.CREDIT_CARD ? "TC" : "PSE",
                        date = response.paymentResult.date_transaction,
                        pse_bank = response.paymentData.TypePaymentMethod == TypePaymentMethod.CREDIT_CARD ? response.paymentResult.franchise : response.paymentResult.bank_name,
                        bank_id = response.paymentData.TypePaymentMethod == TypePaymentMethod.CREDIT_CARD ? (response.paymentResult.franchise == "VISA" ? "10" : "28") : response.paymentResult.bank_code,
                        fecProc = response.paymentResult.date_transaction.ToString("dd/MM/yyyy HH:mm:ss"),
                        cod_pse = response.paymentResult.cod_aut.ToString(),
                        codRespuesta = response.paymentResult.cod_respuesta,
                    };
                    
                    bool continuar = true;
                    int delay = int.Parse(ConfigurationManager.AppSettings["timeWaitConfirmPaymentFromPP"]);
                    int maxTries = int.Parse(ConfigurationManager.AppSettings["maxTries"]);
                    int cont = 0;

                    // There is a single initial wait, and the body is serialized to UTF-8 JSON
                    // once and reused for every attempt.
                    Thread.Sleep(delay);
                    string data = Newtonsoft.Json.JsonConvert.SerializeObject(body);
                    byte[] dataArray = Encoding.UTF8.GetBytes(data);
                    // The loop also stops at once if the loaded commerce sync code is already 200.
                    while (
                        continuar && cont < maxTries 
                        && ts.cod_estado_sync_ec != (int)HttpStatusCode.OK
                        )
                    {
                        HttpWebRequest request = WebRequest.Create(response.paymentStatus.url_respuesta) as HttpWebRequest;
                        // Each attempt is a fresh POST with a 10-second timeout, and the body
                        // length is set before the request stream is written.
                        request.Timeout = 10000;
                        request.Method = "POST";
                        request.ContentLength = dataArray.Length;
                        request.ContentType = "application/json; charset=utf-8";
                        var stream = request.GetRequestStream();
                        stream.Write(dataArray, 0, dataArray.Length);
                        stream.Close();

                        HttpWebResponse webResponse;
                        // An HTTP error status arrives as a WebException that carries a response;
                        // that response is used like a normal reply, so its status is recorded and
                        // the post is retried. A WebException without a response, such as a
                        // timeout or a name failure, is not caught here and ends all retries
                        // through the outer catch.
                        try
                        {
                            webResponse = request.GetResponse() as HttpWebResponse;
                        }
                        catch (WebException wex) when (wex.Response != null)
                        {
                            //el comercio respondio con un estado de error: se registra y se reintenta
                            webResponse = wex.Response as HttpWebResponse;
                        }

                        // The code, time and description of every attempt are saved, and the
                        // response is closed before the update.
                        ts.cod_estado_sync_ec = (int)webResponse.StatusCode;
                        ts.fec_estado_sync_ec = DateTime.Now;
                        ts.error_estado_sync_ec = webResponse.StatusDescription;
                        webResponse.Close();
                        tService.UpdateTransaction(ts);
                        // Only exactly 200 counts as delivered; any other status, including other
                        // 2xx codes, waits and retries. For example, a 500 followed by a 200 gives
                        // two POSTs and one wait after the initial one.
                        if (ts.cod_estado_sync_ec == (int)HttpStatusCode.OK)
                        {
                            continuar = false;

                            tc.error = 0;
                            tc.time_stop = DateTime.Now;
                            tc.error_description = idRecaudo + " se envio la informacion al comercio correctamente";
                            tService.InsertThreadControl(tc);
                        }
                        else
                        {
                            Thread.Sleep(delay);
                            cont++;
                        }
                    }
                    // If continuar is still true after the loop, error 1 is logged with the
                    // limit-exceeded text, and the status row keeps the last recorded code.
                    if (continuar)
                    {
                        tc.error = 1;
                        tc.time_stop = DateTime.Now;
                        tc.error_description = idRecaudo + " Se han superado la cantidad de solicitudes parametrizadas";
                        tService.InsertThreadControl(tc);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with their message and stack trace; the status row keeps
                // whatever the last completed attempt saved.
                tc.error = 1;
                tc.time_stop = DateTime.Now;
                tc.error_description = ex.Message + "\r\n" + ex.StackTrace;
                tService.InsertThreadControl(tc);

            }
        }
    }
}
