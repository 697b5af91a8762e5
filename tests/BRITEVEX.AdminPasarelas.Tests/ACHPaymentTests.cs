/*
 * Integration tests of the PSE/ACH gateway. Each test creates a payment with Comun.NuevoPago and
 * Comun.Procesar, and most then settle it by calling the bank page URL over HTTP. They check the
 * gateway's answers, the rows read back through Helper.GetService(), and, where a Comercio is
 * used, the confirmation it receives. Because the bank page can be called more than once for the
 * same payment, tests can settle a payment, query it, and settle it again.
 */
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.Model;
using BRITEVEX.AdminPasarelas.Proveedores;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using Xunit;

namespace BRITEVEX.AdminPasarelas.Tests
{
    public class ACHPaymentTests
    {
        /// <summary>
        /// El comprador paga en la pagina de bancos de PSE, a la que lleva la url que devuelve PaymentProcess
        /// </summary>
        private static void PagarEnBanco(PaymentRequest solicitud, string estado)
        {
            // EndPoint already carries a query string, so the extra parameters start with "&".
            // State, BankCode and BankName are what the bank page reads to settle the transaction.
            // The fixed 1007 and BANCOLOMBIA are the values later assertions expect.
            new WebClient().DownloadString(solicitud.EndPoint + "&State=" + estado + "&BankCode=1007&BankName=BANCOLOMBIA");
        }

        [Fact]
        public void PaymentProcess_crea_la_transaccion_en_PSE_y_devuelve_la_pagina_de_bancos()
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.ACH);
            PaymentRequest solicitud = Comun.Procesar(pago);

            // The URL must start with urlAchBankList and be strictly longer, which shows that the
            // payment identifier from PSE was appended to it.
            Assert.StartsWith(ConfigurationManager.AppSettings["urlAchBankList"], solicitud.EndPoint);
            Assert.True(solicitud.EndPoint.Length > ConfigurationManager.AppSettings["urlAchBankList"].Length);
            // For ACH the payer is only redirected, so no XML body is returned to post.
            Assert.Null(solicitud.XmlData);
            Assert.Equal((int)PaymentMethod.ACH, Helper.GetService().GetTransactionRequest(pago.IdRecaudo).forma_pago);
            // Right after creation the stored status is 1, before PSE has been queried.
            Assert.Equal(1, Helper.GetService().GetTransactionStatus(pago.IdRecaudo).cod_estado);
            // The references must come back in the order they were sent, which relies on
            // GetTransactionRequestReferencesLst sorting by id_reference.
            Assert.Equal(pago.ReferenciasPago, Helper.GetService().GetTransactionRequestReferencesLst(pago.IdRecaudo));
        }

        [Fact]
        public void PaymentProcess_sin_correo_devuelve_el_error_de_PSE()
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.ACH);
            pago.BuyerEmail = null;
            PaymentRequest solicitud = Comun.Procesar(pago);

            // When PSE answers with an error, the assertion requires EndPoint to hold the PSE
            // error message instead of a URL.
            Assert.Equal("El correo electronico del comprador es obligatorio", solicitud.EndPoint);
        }

        /// <summary>
        /// The bank state is mapped to a stored state and message: OK gives 4 "Aprobada", and
        /// FAILED gives 6 "Rechazada".
        /// </summary>
        [Theory]
        [InlineData("OK", 4, "Aprobada")]
        [InlineData("FAILED", 6, "Rechazada")]
        public void PaymentProcessResponse_fija_el_estado_segun_PSE(string estadoBanco, int estado, string mensaje)
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.ACH);
            PaymentRequest solicitud = Comun.Procesar(pago);
            PagarEnBanco(solicitud, estadoBanco);

            PaymentProcessResponse respuesta = Helper.CreateInstance(pago.IdRecaudo).PaymentProcessResponse(pago.IdRecaudo);

            Assert.Equal(estado, respuesta.paymentConfirmResponse.transactionState);
            Assert.Equal(mensaje, respuesta.paymentConfirmResponse.message);
            // bank_id and bank_name must come from the BankCode and BankName passed in
            // PagarEnBanco.
            Assert.Equal("1007", respuesta.paymentConfirmResponse.bank_id);
            Assert.Equal(estado, Helper.GetService().GetTransactionStatus(pago.IdRecaudo).cod_estado);
            Assert.Equal("BANCOLOMBIA", Helper.GetService().GetTransactionResult(pago.IdRecaudo).bank_name);
        }

        [Fact]
        public void PaymentProcessResponse_pendiente_consulta_PSE_hasta_que_el_banco_liquida_y_avisa_al_comercio()
        {
            using (Comercio comercio = new Comercio())
            {
                // The merchant's URL goes into the payment so that the final confirmation can be
                // read back with EsperarConfirmacion.
                PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.ACH, comercio.Url);
                PaymentRequest solicitud = Comun.Procesar(pago);

                PaymentProcessResponse respuesta = Helper.CreateInstance(pago.IdRecaudo).PaymentProcessResponse(pago.IdRecaudo);
                // The bank page has not been called yet, so PSE does not report the payment as
                // settled and the gateway answers 7.
                Assert.Equal(7, respuesta.paymentConfirmResponse.transactionState);
                // The payment is settled only after PaymentProcessResponse has returned, so the
                // "PRP" background query must keep polling to see it.
                PagarEnBanco(solicitud, "OK");

                JObject confirmacion = JObject.Parse(comercio.EsperarConfirmacion());
                Assert.Equal(4, (int)confirmacion["transactionState"]);
                Assert.Equal("BANCOLOMBIA", (string)confirmacion["pse_bank"]);
                // The "PRP" thread record must end with error 0, meaning it stopped because it saw
                // a final state.
                Assert.Equal(0, Comun.EsperarHilo(pago.IdRecaudo, "PRP").error);
                TransactionStatus guardado = Helper.GetService().GetTransactionStatus(pago.IdRecaudo);
                Assert.Equal(4, guardado.cod_estado);
                // Both the status and its sync copy must reach 4, and an authorization code must
                // be stored in the result.
                Assert.Equal(4, guardado.cod_estado_sync_pp);
                Assert.NotNull(Helper.GetService().GetTransactionResult(pago.IdRecaudo).cod_aut);
            }
        }

        [Fact]
        public void La_consulta_a_PSE_se_rinde_tras_maxTries()
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.ACH);
            // The bank page is never called, so every later query to PSE stays pending.
            Comun.Procesar(pago);

            Helper.CreateInstance(pago.IdRecaudo).PaymentProcessResponse(pago.IdRecaudo);

            // This is the longest time to wait for the thread, computed with integer arithmetic.
            // For example, with timeWaitConfirmPaymentFromPP 5000 and maxTries 3 it is 5000 * 4 /
            // 1000 + 30 = 50.
            int esperaMaxima = int.Parse(ConfigurationManager.AppSettings["timeWaitConfirmPaymentFromPP"]) * (int.Parse(ConfigurationManager.AppSettings["maxTries"]) + 1) / 1000 + 30;
            ThreadControl control = Comun.EsperarHilo(pago.IdRecaudo, "PRP", esperaMaxima);
            // Giving up is recorded as error 1 on the thread, with the states left at 7 and the
            // retry message saved.
            Assert.Equal(1, control.error);
            TransactionStatus guardado = Helper.GetService().GetTransactionStatus(pago.IdRecaudo);
            Assert.Equal(7, guardado.cod_estado);
            Assert.Equal(7, guardado.cod_estado_sync_pp);
            Assert.Equal("Se han superado la cantidad de solicitudes parametrizadas", guardado.error_estado_sync_pp);
        }

        [Fact]
        public void GetResultProcess_arma_el_voucher_de_PSE()
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.ACH);
            // The description contains <, > and &, so the voucher assertion can check that they
            // are HTML-encoded.
            pago.Description = "Poliza <hogar> & auto";
            PaymentRequest solicitud = Comun.Procesar(pago);
            PagarEnBanco(solicitud, "OK");
            IPaymentGateway pasarela = Helper.CreateInstance(pago.IdRecaudo);
            pasarela.PaymentProcessResponse(pago.IdRecaudo);

            string voucher = pasarela.GetResultProcess(pago.IdRecaudo);

            Assert.Contains("PAGO EN ACH-PSE", voucher);
            Assert.Contains("<div class=\"dataVoucher\">Poliza &lt;hogar&gt; &amp; auto</div>", voucher);
            // ServiceCode from the settings must appear, since it is sent when the transaction is
            // created and returned when it is queried.
            Assert.Contains("<div class=\"dataVoucher\">" + ConfigurationManager.AppSettings["ServiceCode"] + "</div>", voucher);
            Assert.Contains("OK - Aprobada", voucher);
            Assert.Contains("1007 - BANCOLOMBIA", voucher);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PaymentProcessConfirm_guarda_o_actualiza_el_resultado(bool conResultadoPrevio)
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.ACH);
            PaymentRequest solicitud = Comun.Procesar(pago);
            // In the true case a FAILED result is stored first, so PaymentProcessConfirm must
            // update that row. In the false case no result row exists yet, so it must insert one.
            if (conResultadoPrevio)
            {
                PagarEnBanco(solicitud, "FAILED");
                Helper.CreateInstance(pago.IdRecaudo).PaymentProcessResponse(pago.IdRecaudo);
            }
            // Settling again with OK overwrites the FAILED state, and the later query sees OK.
            PagarEnBanco(solicitud, "OK");

            PaymentConfirmResponse confirmacion = Helper.CreateInstance(pago.IdRecaudo).PaymentProcessConfirm(pago.IdRecaudo);

            Assert.Equal(4, confirmacion.transactionState);
            Assert.Equal("Aprobada", confirmacion.message);
            Assert.Equal("Aprobada", Helper.GetService().GetTransactionResult(pago.IdRecaudo).message);
            Assert.Equal(4, Helper.GetService().GetTransactionStatus(pago.IdRecaudo).cod_estado);
        }

        [Fact]
        public void GetPaymentProcessConfirm_toma_la_notificacion_de_PSE_y_avisa_al_comercio()
        {
            using (Comercio comercio = new Comercio())
            {
                PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.ACH, comercio.Url);
                PaymentRequest solicitud = Comun.Procesar(pago);
                PagarEnBanco(solicitud, "FAILED");
                Helper.CreateInstance(pago.IdRecaudo).PaymentProcessResponse(pago.IdRecaudo);

                // The notification has the same keys as the fields of a transaction query result.
                // PaymentID holds IdRecaudo, the key used to read the saved rows afterwards.
                Dictionary<string, string> notificacion = new Dictionary<string, string>
                {
                    { "ReturnCode", "OK" }, { "State", "OK" }, { "PaymentID", pago.IdRecaudo }, { "Amount", "119000" }, { "VATAmount", "19000" },
                    { "BankCode", "1051" }, { "BankName", "DAVIVIENDA" }, { "TrazabilityCode", "778899" }, { "CycleNumber", "3" },
                    { "SolicitedDate", "2026-12-11 12:00:00" }
                };
                // The VATAmount string "19000" must be parsed into the decimal 19000.
                Assert.Equal(19000m, new getTransactionInformationHostingResult(notificacion).VATAmount);
                ((ACHPayment)Helper.CreateInstance(pago.IdRecaudo)).GetPaymentProcessConfirm(notificacion);

                // The earlier FAILED query stored 6, so the notification's OK state has to replace
                // it with 4.
                Assert.Equal(4, Helper.GetService().GetTransactionStatus(pago.IdRecaudo).cod_estado);
                TransactionResult resultado = Helper.GetService().GetTransactionResult(pago.IdRecaudo);
                Assert.Equal("DAVIVIENDA", resultado.bank_name);
                // cycle_number 3 comes from the CycleNumber string in the notification, not from a
                // query to PSE.
                Assert.Equal(3, resultado.cycle_number);
                JObject confirmacion = JObject.Parse(comercio.EsperarConfirmacion());
                Assert.Equal(4, (int)confirmacion["transactionState"]);
                Assert.Equal("1051", (string)confirmacion["bank_id"]);
                // Confirming from a notification is tracked under "SRC", not under the "PRP" of
                // the polling path.
                Assert.Equal(0, Comun.EsperarHilo(pago.IdRecaudo, "SRC").error);
            }
        }
    }
}
