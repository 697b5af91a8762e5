/*
 * Checks that Helper.CreateInstance, given only an idRecaudo, returns the gateway class that
 * matches the payment type and gateway stored for that payment.
 */
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.Model;
using BRITEVEX.AdminPasarelas.Proveedores;
using System;
using Xunit;

namespace BRITEVEX.AdminPasarelas.Tests
{
    public class HelperTests
    {
        [Theory]
        [InlineData(TypePaymentMethod.CREDIT_CARD, PaymentMethod.PAGO, typeof(PagoPayment))]
        [InlineData(TypePaymentMethod.PSE, PaymentMethod.KUSHKI, typeof(KushkiPayment))]
        [InlineData(TypePaymentMethod.PSE, PaymentMethod.ACH, typeof(ACHPayment))]
        public void CreateInstance_por_idRecaudo_devuelve_la_pasarela_del_pago(TypePaymentMethod tipo, PaymentMethod pasarela, Type clase)
        {
            PaymentDataModel pago = Comun.NuevoPago(tipo, pasarela);
            // The request is stored directly, without PaymentProcess, so the lookup below depends
            // only on the saved request row for this idRecaudo.
            Helper.GetService().InsertTransactionRequest(new TransactionRequest(pago));

            Assert.IsType(clase, Helper.CreateInstance(pago.IdRecaudo));
        }
    }
}
