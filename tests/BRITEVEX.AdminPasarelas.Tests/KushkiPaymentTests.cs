/*
 * Exercises the Kushki PSE gateway against the configured database and app settings.
 * PaymentProcess builds and stores the request XML, PaymentProcessResponse maps a Kushki status to
 * a transaction state, GetResultProcess renders the voucher, and GetPaymentProcessConfirm updates
 * the payment and sends the result to the merchant from a library thread. All tests except the
 * repository test run Comun.Procesar first, so a stored request exists before
 * Helper.CreateInstance resolves the gateway by idRecaudo. The confirmation tests pass a Comercio
 * listener as the response URL and poll the SRC thread-control row with Comun.EsperarHilo, because
 * the send happens on another thread.
 */
using BRITEVEX.AdminPasarelas.DAO.Repositorios;
using BRITEVEX.AdminPasarelas.DTOs;
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.Model;
using BRITEVEX.AdminPasarelas.Proveedores;
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;
using System.Net;
using System.Xml.Linq;
using Xunit;

namespace BRITEVEX.AdminPasarelas.Tests
{
    public class KushkiPaymentTests
    {
        /// <summary>
        /// Builds a Kushki reply in which the same estado fills both status and codRespuesta. The
        /// other fields are fixed, so the cus 112233445, bankId 1007 and bank name that the tests
        /// assert on come from here.
        /// </summary>
        private static string RespuestaKushki(string idRecaudo, string estado)
        {
            return "<KushkiServiceResponse><idRecaudo>" + idRecaudo + "</idRecaudo><status>" + estado + "</status>"
                + "<transactionDate>2026-12-11T11:00:00</transactionDate><cus>112233445</cus><transactionCycle>2</transactionCycle>"
                + "<bankId>1007</bankId><bankName>BANCOLOMBIA</bankName><codRespuesta>" + estado + "</codRespuesta>"
                + "<amount>119000</amount><iva>19000</iva></KushkiServiceResponse>";
        }

        /// <summary>
        /// Checks only the request side. The endpoint and urlConfirm come from app settings,
        /// purchaseCode is the idRecaudo, and subTotalAmount is TaxReturnBase (100000), not
        /// TotalAmmount (119000).
        /// </summary>
        [Fact]
        public void PaymentProcess_guarda_el_pago_y_devuelve_el_xml_para_Kushki()
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.KUSHKI);
            PaymentRequest solicitud = Comun.Procesar(pago);

            Assert.Equal(ConfigurationManager.AppSettings["KushkiEndPoint"], solicitud.EndPoint);
            XElement data = XElement.Parse(solicitud.XmlData);
            Assert.Equal("PSE", (string)data.Element("typePaymentMethod"));
            Assert.Equal(pago.IdRecaudo, (string)data.Element("purchaseData").Element("purchaseCode"));
            Assert.Equal("100000", (string)data.Element("purchaseData").Element("subTotalAmount"));
            Assert.Equal(ConfigurationManager.AppSettings["urlKushkiConfirm"], (string)data.Element("urlConfirm"));
            // The XML returned to the caller must be the exact string stored as xml_request.
            Assert.Equal(solicitud.XmlData, Helper.GetService().GetTransactionStatus(pago.IdRecaudo).xml_request);
            // Assert.Equal compares the lists in order, so the references must be stored as POL-1,
            // CLI-2, REF-3, REF-4.
            Assert.Equal(pago.ReferenciasPago, Helper.GetService().GetTransactionRequestReferencesLst(pago.IdRecaudo));
        }

        /// <summary>
        /// Each Kushki status maps to one state: approved maps to 4, declined to 6, and initialized
        /// to 7 with the in-process message. The stored cod_estado must match the state that is
        /// returned.
        /// </summary>
        [Theory]
        [InlineData("approvedTransaction", 4, "Aprobada")]
        [InlineData("declinedTransaction", 6, "Rechazada")]
        [InlineData("initializedTransaction", 7, "La Transacción se encuentra en Proceso, esta será confirmada a su correo electronico")]
        public void PaymentProcessResponse_fija_el_estado_segun_Kushki(string estadoKushki, int estado, string mensaje)
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.KUSHKI);
            Comun.Procesar(pago);

            // The gateway is resolved again from the stored payment, so the gateway choice saved
            // by Procesar is what gets exercised.
            PaymentProcessResponse respuesta = Helper.CreateInstance(pago.IdRecaudo).PaymentProcessResponse(RespuestaKushki(pago.IdRecaudo, estadoKushki));

            Assert.Equal(estado, respuesta.paymentConfirmResponse.transactionState);
            Assert.Equal(mensaje, respuesta.paymentConfirmResponse.message);
            Assert.Equal("PSE", respuesta.paymentConfirmResponse.payment_method_name);
            Assert.Equal("BANCOLOMBIA", respuesta.paymentConfirmResponse.pse_bank);
            TransactionStatus guardado = Helper.GetService().GetTransactionStatus(pago.IdRecaudo);
            Assert.Equal(estado, guardado.cod_estado);
            //solo los estados finales quedan sincronizados con la pasarela y el comercio
            Assert.Equal(estado == 7 ? (int?)null : 200, guardado.cod_estado_sync_ec);
        }

        /// <summary>
        /// The description contains &lt;, &gt; and &amp;, and the voucher must show them escaped as
        /// &amp;lt;, &amp;gt; and &amp;amp; inside the dataVoucher div.
        /// </summary>
        [Fact]
        public void GetResultProcess_arma_el_voucher_de_Kushki()
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.KUSHKI);
            pago.Description = "Poliza <hogar> & auto";
            Comun.Procesar(pago);
            IPaymentGateway pasarela = Helper.CreateInstance(pago.IdRecaudo);
            // The approved reply must be processed first, because the voucher shows the stored
            // state Aprobada and the cus and bank taken from that reply.
            pasarela.PaymentProcessResponse(RespuestaKushki(pago.IdRecaudo, "approvedTransaction"));

            string voucher = pasarela.GetResultProcess(pago.IdRecaudo);

            Assert.Contains("PAGO EN KUSHKI-PSE", voucher);
            Assert.Contains("<div class=\"dataVoucher\">Poliza &lt;hogar&gt; &amp; auto</div>", voucher);
            Assert.Contains(ConfigurationManager.AppSettings["KushkiPublicMerchantId"], voucher);
            Assert.Contains("<div class=\"dataVoucher\">Aprobada</div>", voucher);
            Assert.Contains("<div class=\"dataVoucher\">112233445</div>", voucher);
            // The bank line joins bankId and bankName with " - ".
            Assert.Contains("1007 - BANCOLOMBIA", voucher);
        }

        /// <summary>
        /// An initialized reply first leaves the payment in state 7. GetPaymentProcessConfirm then
        /// receives the approved result as a later confirmation.
        /// </summary>
        [Fact]
        public void GetPaymentProcessConfirm_actualiza_el_pago_y_envia_la_confirmacion_al_comercio()
        {
            using (Comercio comercio = new Comercio())
            {
                // The listener URL is passed as the response URL, so the library's confirmation
                // reaches this test.
                PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.KUSHKI, comercio.Url);
                Comun.Procesar(pago);
                Helper.CreateInstance(pago.IdRecaudo).PaymentProcessResponse(RespuestaKushki(pago.IdRecaudo, "initializedTransaction"));

                ((KushkiPayment)Helper.CreateInstance(pago.IdRecaudo)).GetPaymentProcessConfirm(RespuestaKushki(pago.IdRecaudo, "approvedTransaction"));

                Assert.Equal(4, Helper.GetService().GetTransactionStatus(pago.IdRecaudo).cod_estado);
                Assert.Equal("Aprobada", Helper.GetService().GetTransactionResult(pago.IdRecaudo).message);
                // EsperarConfirmacion waits up to 30 seconds for the first body the listener
                // received, and returns null on timeout, which would make the parse fail.
                JObject confirmacion = JObject.Parse(comercio.EsperarConfirmacion());
                Assert.Equal(pago.IdRecaudo, (string)confirmacion["idRecaudo"]);
                Assert.Equal(4, (int)confirmacion["transactionState"]);
                // reference_sale is the second entry of ReferenciasPago, not the first.
                Assert.Equal("CLI-2", (string)confirmacion["reference_sale"]);
                // Error 0 on the SRC row means the send finished. cod_estado_sync_ec then holds
                // the merchant's HTTP status, 200.
                Assert.Equal(0, Comun.EsperarHilo(pago.IdRecaudo, "SRC").error);
                Assert.Equal(200, Helper.GetService().GetTransactionStatus(pago.IdRecaudo).cod_estado_sync_ec);
            }
        }

        /// <summary>
        /// The listener answers every send with 500. The test expects exactly maxTries requests,
        /// error 1 on the SRC row with the exceeded-attempts text, and 500 kept as
        /// cod_estado_sync_ec.
        /// </summary>
        [Fact]
        public void La_confirmacion_rechazada_por_el_comercio_se_reintenta_hasta_maxTries_y_queda_con_error()
        {
            using (Comercio comercio = new Comercio(HttpStatusCode.InternalServerError))
            {
                PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.KUSHKI, comercio.Url);
                Comun.Procesar(pago);
                Helper.CreateInstance(pago.IdRecaudo).PaymentProcessResponse(RespuestaKushki(pago.IdRecaudo, "initializedTransaction"));

                ((KushkiPayment)Helper.CreateInstance(pago.IdRecaudo)).GetPaymentProcessConfirm(RespuestaKushki(pago.IdRecaudo, "declinedTransaction"));

                Assert.NotNull(comercio.EsperarConfirmacion());
                // EsperarHilo polls every 300 ms for up to 30 seconds and returns null if no SRC
                // row appears.
                ThreadControl control = Comun.EsperarHilo(pago.IdRecaudo, "SRC");
                Assert.Equal(1, control.error);
                Assert.EndsWith("Se han superado la cantidad de solicitudes parametrizadas", control.error_description);
                // Recibidas counts every request the listener answered, so a maxTries of 3
                // requires exactly 3 posts and no more.
                Assert.Equal(int.Parse(ConfigurationManager.AppSettings["maxTries"]), comercio.Recibidas);
                Assert.Equal(500, Helper.GetService().GetTransactionStatus(pago.IdRecaudo).cod_estado_sync_ec);
            }
        }

        /// <summary>
        /// Uses RepositoryKushki directly, without a gateway. It inserts a request and a response,
        /// updates both, and then reads them back through a second repository instance.
        /// </summary>
        [Fact]
        public void RepositoryKushki_guarda_y_actualiza_la_solicitud_y_la_respuesta()
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.PSE, PaymentMethod.KUSHKI);
            // The request DTO is built from KushkiPaymentModel's data for the payment, so
            // totalAmmount is expected to be 119000.
            KushkiDataRequestDTO solicitud = new KushkiDataRequestDTO(new KushkiPaymentModel(pago).data) { token = "tok-1" };
            KushkiDataResponseDTO respuesta = new KushkiDataResponseDTO
            {
                idRecaudo = pago.IdRecaudo, token = "tok-1", status = "initializedTransaction", fec_proc = DateTime.Now, transactionDate = DateTime.Now
            };
            using (RepositoryKushki repositorio = new RepositoryKushki())
            {
                repositorio.GrabarRegistroStateLess(solicitud);
                repositorio.GrabarRegistroStateLess(respuesta);
                solicitud.token = "tok-2";
                repositorio.UpdateKushkiDataRequestDTO(solicitud);
                respuesta.status = "approvedTransaction";
                respuesta.bankId = "1007";
                respuesta.transactionCycle = 3;
                // Setting transactionDate to null checks that the update writes nulls, not only
                // new non-null values.
                respuesta.transactionDate = null;
                repositorio.UpdateKushkiDataResponseDTO(respuesta);
            }

            using (RepositoryKushki repositorio = new RepositoryKushki())
            {
                KushkiDataRequestDTO solicitudGuardada = repositorio.KushkiDataRequestDTO.Obtener(pago.IdRecaudo);
                Assert.Equal("tok-2", solicitudGuardada.token);
                Assert.Equal(119000m, solicitudGuardada.totalAmmount);
                KushkiDataResponseDTO respuestaGuardada = repositorio.KushkiDataResponseDTO.Obtener(pago.IdRecaudo);
                Assert.Equal("approvedTransaction", respuestaGuardada.status);
                Assert.Equal("1007", respuestaGuardada.bankId);
                Assert.Equal(3, respuestaGuardada.transactionCycle);
                Assert.Null(respuestaGuardada.transactionDate);
            }
        }
    }
}
