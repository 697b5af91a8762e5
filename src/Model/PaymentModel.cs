/*
 * Models a payment and its outcome for the gateways. PaymentDataModel holds a request, either
 * built by a caller or reloaded from TransactionServices by collection id, and generates a random
 * id lazily when none is given. PaymentResultModel and PaymentStatusModel copy the stored result
 * and status rows, and PaymentResponse combines all three for one id. Every id-taking constructor
 * gets the service from Helper.GetService, so the Autofac container must already be registered.
 */
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRITEVEX.AdminPasarelas.Model
{
    public class PaymentResultModel
    {
        public string id_recaudo { get; set; }
        public string cod_respuesta { get; set; }
        public string message { get; set; }
        public decimal? cod_aut { get; set; }
        public string franchise { get; set; }
        public int Quotas { get; set; }
        public decimal ammount { get; set; }
        public decimal tax { get; set; }
        public string lastCard { get; set; }
        public DateTime date_transaction { get; set; }
        public virtual string bank_code { get; set; }
        public virtual string bank_name { get; set; }
        public virtual string service_code { get; set; }
        public virtual int? cycle_number { get; set; }

        public PaymentResultModel() { }

        /// <summary>
        /// Copies each field of the stored result for idRecaudo; if the service returns no object,
        /// the first field access throws.
        /// </summary>
        public PaymentResultModel(string idRecaudo)
        {
            TransactionServices service = Helper.GetService();
            TransactionResult transactionResult = service.GetTransactionResult(idRecaudo);
            this.id_recaudo = transactionResult.id_recaudo;
            this.cod_respuesta = transactionResult.cod_respuesta;
            this.message = transactionResult.message;
            this.cod_aut = transactionResult.cod_aut;
            this.franchise = transactionResult.franchise;
            this.Quotas = transactionResult.Quotas;
            this.ammount = transactionResult.ammount;
            this.tax = transactionResult.tax;
            this.lastCard = transactionResult.lastCard;
            this.date_transaction = transactionResult.date_transaction;
            this.bank_code = transactionResult.bank_code;
            this.bank_name = transactionResult.bank_name;
            this.service_code = transactionResult.service_code;
            this.cycle_number = transactionResult.cycle_number;
        }
    }

    public class PaymentStatusModel
    {  
        public string id_recaudo { get; set; }
        public string aplicacion { get; set; }
        public string url_respuesta { get; set; }
        public int tipo_forma_pago { get; set; }
        public int forma_pago { get; set; }
        public int cod_estado { get; set; }

        public PaymentStatusModel() { }

        /// <summary>
        /// Copies the stored status row field by field. tipo_forma_pago and forma_pago stay
        /// integers here, while PaymentDataModel casts them to enums.
        /// </summary>
        public PaymentStatusModel(string idRecaudo)
        {
            TransactionServices service = Helper.GetService();
            TransactionStatus transactionStatus = service.GetTransactionStatus(idRecaudo);
            this.id_recaudo = transactionStatus.id_recaudo;
            this.aplicacion = transactionStatus.aplicacion;
            this.url_respuesta = transactionStatus.url_respuesta;
            this.tipo_forma_pago = transactionStatus.tipo_forma_pago;
            this.forma_pago = transactionStatus.forma_pago;
            this.cod_estado = transactionStatus.cod_estado;
        }
    }

    /// <summary>
    /// One line item of a payment, filled from stored request details by GetListDetails.
    /// </summary>
    public class PaymentDetailModel
    {
        public string Description { get; set; }
        public decimal TotalAmmount { get; set; }
        public decimal TaxReturnBase { get; set; }
        public decimal Tax { get; set; }
    }

    public class PaymentDataModel
    {
        /// <summary>
        /// Backing field for IdRecaudo; null means no id has been set or generated yet.
        /// </summary>
        private string _idRecaudo = null;

        /// <summary>
        /// The first read with no id generates a random nonnegative one and keeps it, so later
        /// reads return the same value. Assigning null makes the next read generate a new id.
        /// </summary>
        public string IdRecaudo
        {
            get
            {
                if (this._idRecaudo == null)
                {
                    this._idRecaudo = GetIdRecaudo();
                }
                return this._idRecaudo;
            }
            set
            {
                this._idRecaudo = value;
            }
        }
        public string UrlResponse { get; set; }
        public TypePaymentMethod TypePaymentMethod { get; set; }
        public PaymentMethod PaymentMethod { get; set; }
        public string UserId { get; set; }
        public string PurchaseId { get; set; }
        public string Currency { get; set; }
        public string Description { get; set; }        
        public decimal TotalAmmount { get; set; }        
        public decimal Tax { get; set; }        
        public decimal TaxReturnBase { get; set; }
        public string BuyerEmail { get; set; }
        public string ipAddress { get; set; }
        public List<PaymentDetailModel> Details { get; set; }
        public List<string> ReferenciasPago { get; set; }
        public string urlConfirmation { get; set; }

        public PaymentDataModel() { }

        /// <summary>
        /// Rebuilds the model for an existing id with three service calls: request, references and
        /// details. It sets _idRecaudo directly, so no random id is generated.
        /// </summary>
        public PaymentDataModel(string idRecaudo)
        {
            var service = Helper.GetService();
            TransactionRequest transactionRequest = service.GetTransactionRequest(idRecaudo);
            this._idRecaudo = transactionRequest.id_recaudo;
            this.UrlResponse = transactionRequest.url_respuesta;
            this.TypePaymentMethod = (TypePaymentMethod)transactionRequest.tipo_forma_pago;
            this.PaymentMethod = (PaymentMethod)transactionRequest.forma_pago;
            this.UserId = transactionRequest.userId;
            this.ReferenciasPago = service.GetTransactionRequestReferencesLst(idRecaudo);
            // PurchaseId is the first payment reference, so the stored request needs at least one
            // reference or ElementAt throws.
            this.PurchaseId = ReferenciasPago.ElementAt(0);
            this.Currency = transactionRequest.currency;
            this.Description = transactionRequest.description;
            this.TotalAmmount = transactionRequest.totalAmmount;            
            this.Tax = transactionRequest.tax;
            this.TaxReturnBase = transactionRequest.taxReturnBase;     
            this.BuyerEmail = transactionRequest.buyerEmail;
            this.ipAddress = transactionRequest.ipAddress;
            this.Details = GetListDetails(idRecaudo);
            this.urlConfirmation = transactionRequest.url_confirmacion;
        }

        /// <summary>
        /// Draws random 32-bit integers from a cryptographic generator at least ten times and keeps
        /// the last. The loop also goes on while the value is negative, so the result lies from 0
        /// to 2147483647, for example "123456789".
        /// </summary>
        private string GetIdRecaudo()
        {
            long? idRecaudo = null;

            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                Byte[] intBytes = new byte[4];
                int attempts = 0;
                while (attempts < 10 || idRecaudo < 0)
                {
                    rng.GetBytes(intBytes);
                    idRecaudo = BitConverter.ToInt32(intBytes, 0);
                    attempts++;
                }
            }

            return idRecaudo.ToString();
        }

        /// <summary>
        /// Maps each stored detail row to a PaymentDetailModel in the same order; an empty detail
        /// list gives an empty list.
        /// </summary>
        private List<PaymentDetailModel> GetListDetails(string idRecaudo)
        {
            TransactionServices service = Helper.GetService();
            List<TransactionRequestDetails> details = service.GetTransactionRequestDetails(idRecaudo);

            List<PaymentDetailModel> payDetail = details.Select(pd => new PaymentDetailModel
            {
                Description = pd.description,
                TotalAmmount = pd.totalAmmount,
                TaxReturnBase = pd.taxReturnBase,
                Tax = pd.tax
            }).ToList();

            return payDetail;
        }
    }

    /// <summary>
    /// Pairs an endpoint with the XML body meant for it.
    /// </summary>
    public class PaymentRequest
    {
        public string EndPoint { get; set; }
        public string XmlData { get; set; }
        public PaymentRequest(string endPoint, string xmlData)
        {
            this.EndPoint = endPoint;
            this.XmlData = xmlData;
        }
    }

    public class PaymentResponse
    {
        public PaymentDataModel paymentData { get; set; }
        public PaymentResultModel paymentResult { get; set; }
        public PaymentStatusModel paymentStatus { get; set; }

        /// <summary>
        /// Each part looks the id up on its own, so building this makes several separate service
        /// calls for the same transaction.
        /// </summary>
        public PaymentResponse(string idRecaudo)
        {
            this.paymentData = new PaymentDataModel(idRecaudo);
            this.paymentResult = new PaymentResultModel(idRecaudo);
            this.paymentStatus = new PaymentStatusModel(idRecaudo);
        }
    }

    /// <summary>
    /// Carries urlResponse alongside the confirmation data for a processed payment.
    /// </summary>
    public class PaymentProcessResponse
    {
        public string urlResponse { get; set; }
        public PaymentConfirmResponse paymentConfirmResponse { get; set; }
    }

    /// <summary>
    /// Provider-independent confirmation of a payment; transactionState is an integer code and
    /// fecProc is kept as text, unlike date.
    /// </summary>
    public class PaymentConfirmResponse
    {
        public string idRecaudo { get; set; }
        public int transactionState { get; set; }
        public string message { get; set; }
        public string reference_sale { get; set; }
        public string reference_pol { get; set; }
        public string payment_method_name { get; set; }
        public DateTime date { get; set; }
        public string pse_bank { get; set; }
        public string bank_id { get; set; }
        public string cod_pse { get; set; }
        public string codAuth { get; set; }
        public string fecProc { get; set; }
        public string codRespuesta { get; set; }
        public string nroTarjeta { get; set; }
    }
}
