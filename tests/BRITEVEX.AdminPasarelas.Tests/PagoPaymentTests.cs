/*
 * Exercises the card gateway selected by PaymentMethod.PAGO. PaymentProcess must return the XML
 * for the configured endpoint and store the request with its references and details,
 * PaymentProcessResponse turns the result code into a transaction state, and GetResultProcess
 * renders the voucher from the stored data. Each test builds a payment with Comun.NuevoPago, runs
 * Comun.Procesar to create the stored request, and then resolves the gateway again by idRecaudo.
 * RespuestaPago supplies the gateway reply with a chosen result code and fixed card data.
 */
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.Model;
using BRITEVEX.AdminPasarelas.Services;
using System.Configuration;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace BRITEVEX.AdminPasarelas.Tests
{
    public class PagoPaymentTests
    {
        /// <summary>
        /// codRespuesta fills both the code and the message text, so code 00 gives the message
        /// "Transaccion 00", which the voucher shows as "00 - Transaccion 00". Card data such as
        /// last digits 4242 and 3 quotas is fixed.
        /// </summary>
        public static string RespuestaPago(string idRecaudo, string codRespuesta)
        {
            return "<data><message>Transaccion " + codRespuesta + "</message><codRespuesta>" + codRespuesta + "</codRespuesta><codAut>654321</codAut>"
                + "<franchise>VISA</franchise><quotas>3</quotas><purchaseCode>" + idRecaudo + "</purchaseCode><valor>119000</valor><iva>19000</iva>"
                + "<lastCard>4242</lastCard><fecha>2026-12-11 10:30:00</fecha></data>";
        }

        [Fact]
        public void PaymentProcess_guarda_el_pago_y_devuelve_el_xml_para_PaGo()
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.CREDIT_CARD, PaymentMethod.PAGO);
            PaymentRequest solicitud = Comun.Procesar(pago);

            Assert.Equal(ConfigurationManager.AppSettings["PaGoEndPoint"], solicitud.EndPoint);
            XElement data = XElement.Parse(solicitud.XmlData);
            Assert.Equal(pago.IdRecaudo, (string)data.Element("purchaseData").Element("purchaseCode"));
            Assert.Equal("170", (string)data.Element("purchaseData").Element("currencyCode"));
            // The expected amounts are the base and the tax multiplied by 100: 100000 becomes
            // 10000000 and 19000 becomes 1900000. TotalAmmount 119000 does not appear in the XML.
            Assert.Equal("10000000", (string)data.Element("purchaseData").Element("totalAmount"));
            Assert.Equal("1900000", (string)data.Element("purchaseData").Element("iva"));
            // localReference2 carries the second payment reference, CLI-2.
            Assert.Equal("CLI-2", (string)data.Element("orderWeb").Element("localReference2"));

            TransactionServices servicio = Helper.GetService();
            TransactionRequest solicitudGuardada = servicio.GetTransactionRequest(pago.IdRecaudo);
            Assert.Equal((int)PaymentMethod.PAGO, solicitudGuardada.forma_pago);
            // The stored row keeps the unscaled TotalAmmount 119000, unlike the value in the XML.
            Assert.Equal(119000m, solicitudGuardada.totalAmmount);
            Assert.Equal(solicitud.XmlData, servicio.GetTransactionStatus(pago.IdRecaudo).xml_request);
            Assert.Equal(pago.ReferenciasPago, servicio.GetTransactionRequestReferencesLst(pago.IdRecaudo));
            Assert.Equal("Prima", servicio.GetTransactionRequestDetails(pago.IdRecaudo).Single().description);
        }

        /// <summary>
        /// Only code 00 gives state 4. Any other code, including the empty string, gives 6, and the
        /// raw code is stored unchanged as cod_respuesta.
        /// </summary>
        [Theory]
        [InlineData("00", 4)]
        [InlineData("05", 6)]
        [InlineData("", 6)]
        public void PaymentProcessResponse_aprueba_solo_el_codigo_00(string codRespuesta, int estado)
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.CREDIT_CARD, PaymentMethod.PAGO);
            Comun.Procesar(pago);

            PaymentProcessResponse respuesta = Helper.CreateInstance(pago.IdRecaudo).PaymentProcessResponse(RespuestaPago(pago.IdRecaudo, codRespuesta));

            // The response must carry back the urlResponse given in the payment, so the caller
            // knows where to redirect.
            Assert.Equal(pago.UrlResponse, respuesta.urlResponse);
            Assert.Equal(estado, respuesta.paymentConfirmResponse.transactionState);
            Assert.Equal("TC", respuesta.paymentConfirmResponse.payment_method_name);
            Assert.Equal("10", respuesta.paymentConfirmResponse.bank_id);
            Assert.Equal(estado, Helper.GetService().GetTransactionStatus(pago.IdRecaudo).cod_estado);
            Assert.Equal(codRespuesta, Helper.GetService().GetTransactionResult(pago.IdRecaudo).cod_respuesta);
        }

        [Fact]
        public void GetResultProcess_arma_el_voucher_de_Credibanco()
        {
            PaymentDataModel pago = Comun.NuevoPago(TypePaymentMethod.CREDIT_CARD, PaymentMethod.PAGO);
            // Markup characters in the description must appear escaped in the voucher.
            pago.Description = "Poliza <hogar> & auto";
            Comun.Procesar(pago);
            IPaymentGateway pasarela = Helper.CreateInstance(pago.IdRecaudo);
            pasarela.PaymentProcessResponse(RespuestaPago(pago.IdRecaudo, "00"));

            string voucher = pasarela.GetResultProcess(pago.IdRecaudo);

            Assert.Contains("CREDIBANCO", voucher);
            Assert.Contains("<div class=\"dataVoucher\">Poliza &lt;hogar&gt; &amp; auto</div>", voucher);
            Assert.Contains("<div class=\"dataVoucher\">" + pago.IdRecaudo + "</div>", voucher);
            Assert.Contains("00 - Transaccion 00", voucher);
            // The card shows only its last four digits, preceded by twelve asterisks.
            Assert.Contains("************4242", voucher);
            // A dataVoucher div holding 3 is the quotas count from the reply.
            Assert.Contains("<div class=\"dataVoucher\">3</div>", voucher);
        }
    }
}
