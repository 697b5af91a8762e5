/*
 * Static helpers that turn a string into a readable stream and fetch TransactionServices from the
 * Autofac container. They also choose the payment gateway class for a payment type and provider
 * pair, either directly or from the stored transaction request.
 */
using Autofac;
using BRITEVEX.AdminPasarelas.IoC;
using BRITEVEX.AdminPasarelas.Proveedores;
using System.IO;
using System.Security.Cryptography;

namespace BRITEVEX.AdminPasarelas.Helpers
{
    public class Helper
    {              

        /// <summary>
        /// Writes with the StreamWriter's default UTF-8 encoding and flushes so the bytes reach the
        /// MemoryStream. It then rewinds to position 0 so readers start at the beginning. The
        /// writer is left undisposed because disposing it would close the returned stream.
        /// </summary>
        public static Stream GetStreamFromString(string data)
        {            
            MemoryStream ms = new MemoryStream();
            StreamWriter writer = new StreamWriter(ms);
            writer.Write(data);
            writer.Flush();
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Needs AdminIOCServices.Register to have run first; before that Container is null and
        /// this call throws.
        /// </summary>
        public static Services.TransactionServices GetService()
        {
            return AdminIOCServices.Container.Resolve<Services.TransactionServices>();
        }

        /// <summary>
        /// Supported pairs are credit card with KUSHKI or PAGO, and PSE with KUSHKI or ACH. Any
        /// other pair returns null, so callers must check the result.
        /// </summary>
        public static IPaymentGateway CreateInstance(Helpers.TypePaymentMethod typePaymentMethod, Helpers.PaymentMethod paymentMethod)
        {
            IPaymentGateway paymentGateway = null;
            switch (typePaymentMethod)
            {
                case TypePaymentMethod.CREDIT_CARD:
                    switch (paymentMethod)
                    {
                        case PaymentMethod.KUSHKI:
                            paymentGateway = new KushkiPayment();
                            break;                        
                        case PaymentMethod.PAGO:
                            paymentGateway = new PagoPayment();                            
                            break;
                        default:
                            break;
                    }
                    break;
                case TypePaymentMethod.PSE:
                    switch (paymentMethod)
                    {
                        case PaymentMethod.KUSHKI:
                            paymentGateway = new KushkiPayment();                            
                            break;
                        case PaymentMethod.ACH:
                            paymentGateway = new ACHPayment();                            
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

            return paymentGateway;
        }

        /// <summary>
        /// Looks up the stored request by id and casts its integer tipo_forma_pago and forma_pago
        /// to the enums, so the stored numbers must match the enum values.
        /// </summary>
        public static IPaymentGateway CreateInstance(string idRecaudo)
        {
            var service = GetService();
            var trReq = service.GetTransactionRequest(idRecaudo);
            return CreateInstance((Helpers.TypePaymentMethod)trReq.tipo_forma_pago, (Helpers.PaymentMethod)trReq.forma_pago);
        }


    }
}
