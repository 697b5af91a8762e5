/*
 * Defines the persistent records for a payment collection: the incoming request, its detail lines
 * and references, the outcome returned by a gateway, a worker run log, and a status row. Every
 * property is virtual and every class has a public parameterless constructor, which NHibernate
 * needs to build and proxy entities. All records share the string key id_recaudo.
 * TransactionRequest and TransactionStatus are filled from a PaymentDataModel. TransactionResult
 * turns three different gateway response shapes into one row.
 */
using System;
using System.Web;
using NHibernate;
using PrileTia.DAO.ORM.NH.Infraestructura;
using System.Security.Cryptography;
using System.Text;
using BRITEVEX.AdminPasarelas;
using System.Linq;
using NHibernate.Context;


namespace BRITEVEX.AdminPasarelas
{
    /// <summary>
    /// One reference string tied to a collection. The constructor never sets id_reference, so it
    /// stays 0 until something else assigns it.
    /// </summary>
    public class TransactionRequestReferences {

        public virtual int id_reference { get; set; }
        public virtual string id_recaudo { get; set; }
        public virtual string reference { get; set; }        

        public TransactionRequestReferences() { }

        /// <summary>
        /// The parameters come in the order (reference, id_recaudo), the reverse of the property
        /// order. Swapping the arguments at a call site still compiles, because both are strings.
        /// </summary>
        public TransactionRequestReferences(string reference, string id_recaudo) {
            this.id_recaudo = id_recaudo;
            this.reference = reference;
        }
    }

    public class TransactionRequestDetails
    {

        public virtual int id_detail { get; set; }
        public virtual string id_recaudo { get; set; }
        public virtual string description { get; set; }
        public virtual decimal totalAmmount { get; set; }
        public virtual decimal taxReturnBase { get; set; }
        public virtual decimal tax { get; set; }


        public TransactionRequestDetails() { }

        /// <summary>
        /// Copies the amount and tax figures from one detail model. id_detail is left at 0.
        /// </summary>
        public TransactionRequestDetails(Model.PaymentDetailModel pdm, string id_recaudo)
        {
            this.id_recaudo = id_recaudo;
            this.description = pdm.Description;
            this.totalAmmount = pdm.TotalAmmount;
            this.taxReturnBase = pdm.TaxReturnBase;
            this.tax = pdm.Tax;
        }
    }

    /// <summary>
    /// Holds start and stop times, a type label, and an error code with its text for one
    /// collection. There is only a parameterless constructor, so callers set every value.
    /// </summary>
    public class ThreadControl {

        public virtual int idThread { get; set; }
        public virtual string id_recaudo { get; set; }
        public virtual DateTime time_start { get; set; }
        public virtual DateTime time_stop { get; set; }
        public virtual string type_thread { get; set; }
        public virtual int error { get; set; }
        public virtual string error_description { get; set; }

        public ThreadControl() {
        }
    }

    /// <summary>
    /// Each constructor fills only the fields its source provides, and the rest keep their
    /// defaults. For example, the PagoDataResponse constructor leaves bank_code, bank_name,
    /// service_code and cycle_number null.
    /// </summary>
    public class TransactionResult {
        public virtual string id_recaudo { get; set; }
        public virtual string cod_respuesta { get; set; }
        public virtual string message { get; set; }
        /// <summary>
        /// Nullable, so it stays null whenever no authorization code parses as a long.
        /// </summary>
        public virtual decimal? cod_aut { get; set; }
        public virtual string franchise { get; set; }
        public virtual int Quotas { get; set; }
        public virtual decimal ammount { get; set; }
        public virtual decimal tax { get; set; }
        public virtual string lastCard { get; set; }
        public virtual DateTime date_transaction { get; set; }
        public virtual string bank_code { get; set; }
        public virtual string bank_name { get; set; }
        public virtual string service_code { get; set; }
        public virtual int? cycle_number { get; set; }

        public TransactionResult(Model.PagoDataResponse.PagoDataResponse pdr)
        {
            id_recaudo = pdr.purchaseCode;
            // A null or empty source string becomes "", so these fields are never null in this
            // constructor.
            cod_respuesta = string.IsNullOrEmpty(pdr.codRespuesta) ? "" : pdr.codRespuesta;
            message = string.IsNullOrEmpty(pdr.message) ? "" : pdr.message;
            // An authorization code of "12345" gives cod_aut 12345. A value such as "AB12" or null
            // leaves cod_aut null.
            long d;
            if (long.TryParse(pdr.codAut, out d))
            {
                cod_aut = d;
            }
            franchise = string.IsNullOrEmpty(pdr.franchise) ? "" : pdr.franchise;
            int q;
            // A quotas value that is not numeric, or is null, gives 0.
            if (int.TryParse(pdr.quotas, out q))
            {
                Quotas = q;
            }
            else
            {
                Quotas = 0;
            }
            // decimal.Parse and DateTime.Parse throw on null or malformed text, and they read the
            // text with the current culture. For example, "1.500" could mean 1.5 or 1500 depending
            // on the server's culture settings.
            ammount = decimal.Parse(pdr.valor);
            tax = decimal.Parse(pdr.iva);
            date_transaction = DateTime.Parse(pdr.fecha);
            lastCard = string.IsNullOrEmpty(pdr.lastCard) ? "" : pdr.lastCard;
        }

        public TransactionResult(Model.KushkiServiceResponse pdr)
        {
            id_recaudo = pdr.idRecaudo;
            cod_respuesta = string.IsNullOrEmpty(pdr.codRespuesta) ? "" : pdr.codRespuesta;
            // The status becomes "Aprobada" for "approvedTransaction" and "Rechazada" for
            // "declinedTransaction". Null, empty or any other value gives the in-process message.
            // The comparison is case-sensitive, so "ApprovedTransaction" falls to the in-process
            // message.
            message = string.IsNullOrEmpty(pdr.status) ? "La Transacción se encuentra en Proceso, esta será confirmada a su correo electronico" :
                                                         pdr.status.Equals("approvedTransaction") ? "Aprobada" :
                                                         pdr.status.Equals("declinedTransaction") ? "Rechazada" : 
                                                         "La Transacción se encuentra en Proceso, esta será confirmada a su correo electronico";
                                                     
            // cus is tried first, and codAuth below overrides it when it parses. With cus "987"
            // and codAuth "555", cod_aut ends as 555. With codAuth "x", cod_aut stays 987.
            long d;
            if (long.TryParse(pdr.cus, out d))
            {
                cod_aut = d;
            }
            
            // franchise holds the bank name here, the same value as bank_name.
            franchise = pdr.bankName;
            
            ammount = pdr.amount;
            tax = pdr.iva;
            date_transaction = pdr.transactionDate;
            lastCard = "";
            bank_code = pdr.bankId;
            bank_name = pdr.bankName;
            // service_code repeats the response code that is also stored in cod_respuesta.
            service_code = pdr.codRespuesta;
            cycle_number =  pdr.transactionCycle;
            long c;
            if (long.TryParse(pdr.codAuth, out c))
            {
                cod_aut = c;
            }
        }

        /// <summary>
        /// Unlike the other constructors, strings are copied as they are, so cod_respuesta and
        /// message can be null. Quotas stays 0.
        /// </summary>
        public TransactionResult(Model.getTransactionInformationHostingResult pdr)
        {
            id_recaudo = pdr.PaymentID;
            cod_respuesta = pdr.ReturnCode;
            message = pdr.ErrorMessage;
            long d;
            if (long.TryParse(pdr.TrazabilityCode, out d))
            {
                cod_aut = d;
            }

            franchise = pdr.BankName;
            
            ammount = pdr.Amount;
            tax = pdr.VATAmount;
            date_transaction = pdr.SolicitedDate;
            lastCard = "";
            bank_code = pdr.BankCode;
            bank_name = pdr.BankName;
            service_code = pdr.ServiceCode;
            cycle_number =  pdr.CycleNumber;
        }

        public TransactionResult()
        { }

        /// <summary>
        /// Writes one "name = value" line per field, in a fixed order. Null strings and a null
        /// cod_aut or cycle_number print as empty after the "=".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbTransaccionResult = new StringBuilder("");
            sbTransaccionResult.Append("id_recaudo = " + id_recaudo);
            sbTransaccionResult.Append("\ncod_respuesta = " + cod_respuesta);
            sbTransaccionResult.Append("\nmessage = " + message);
            sbTransaccionResult.Append("\ncod_aut = " + cod_aut);
            sbTransaccionResult.Append("\nfranchise = " + franchise);
            sbTransaccionResult.Append("\nQuotas = " + Quotas);
            sbTransaccionResult.Append("\nammount = " + ammount);
            sbTransaccionResult.Append("\ntax = " + tax);
            sbTransaccionResult.Append("\nlastCard = " + lastCard);
            sbTransaccionResult.Append("\ndate_transaction = " + date_transaction);
            sbTransaccionResult.Append("\nbank_code = " + bank_code);
            sbTransaccionResult.Append("\nbank_name = " + bank_name);
            sbTransaccionResult.Append("\nservice_code = " + service_code);
            sbTransaccionResult.Append("\ncycle_number = " + cycle_number);
            return sbTransaccionResult.ToString();
        }
    }

    /// <summary>
    /// A snapshot of the incoming payment request, keyed by the collection id turned into a string.
    /// </summary>
    public class TransactionRequest
    {
        public virtual string id_recaudo { get; set; }        
        public virtual string url_respuesta { get; set; }
        public virtual int tipo_forma_pago { get; set; }
        public virtual int forma_pago { get; set; }
        public virtual string userId { get; set; }
        public virtual string currency { get; set; }
        public virtual string description { get; set; }
        public virtual decimal totalAmmount { get; set; }
        public virtual decimal taxReturnBase { get; set; }
        public virtual decimal tax { get; set; }
        public virtual DateTime fec_recive_req { get; set; }  
        public virtual string buyerEmail { get; set; }
        public virtual string ipAddress { get; set; }      
        public virtual string url_confirmacion { get; set; }


        public TransactionRequest() { }

        public TransactionRequest(Model.PaymentDataModel pdm)
        {
            id_recaudo = pdm.IdRecaudo.ToString();
            url_respuesta = pdm.UrlResponse;
            // The stored number is whatever GetHashCode returns for these values. For an int-based
            // enum, that is its numeric value.
            tipo_forma_pago = pdm.TypePaymentMethod.GetHashCode();
            forma_pago = pdm.PaymentMethod.GetHashCode();
            userId = pdm.UserId;
            currency = pdm.Currency;
            description = pdm.Description;
            totalAmmount = pdm.TotalAmmount;
            taxReturnBase = pdm.TaxReturnBase;
            tax = pdm.Tax;
            // The receipt time comes from the server's local clock when the object is built, not
            // from the model.
            fec_recive_req = DateTime.Now;
            buyerEmail = pdm.BuyerEmail;
            ipAddress = pdm.ipAddress;            
            url_confirmacion = pdm.urlConfirmation;
        }
    }

    /// <summary>
    /// A status row for one collection, plus separate sync fields for two targets, each with its
    /// own code, date and error.
    /// </summary>
    public class TransactionStatus
    {
        public virtual string id_recaudo { get; set; }
        public virtual string aplicacion { get; set; }
        public virtual string url_respuesta { get; set; }
        public virtual int tipo_forma_pago { get; set; }
        public virtual int forma_pago { get; set; }
        public virtual int cod_estado { get; set; }
        public virtual DateTime fec_ult_estado { get; set; }
        public virtual string txt_response { get; set; }
        public virtual string txt_confirmation { get; set; }        
        public virtual string xml_request { get; set; }
        public virtual int? cod_estado_sync_pp { get; set; }
        public virtual DateTime? fec_estado_sync_pp { get; set; }
        public virtual string error_estado_sync_pp { get; set; }
        public virtual int? cod_estado_sync_ec { get; set; }
        public virtual DateTime? fec_estado_sync_ec { get; set; }
        public virtual string error_estado_sync_ec { get; set; }     
        public virtual string url_confirmacion { get; set; }


        public TransactionStatus() { }

        public TransactionStatus(Model.PaymentDataModel pdm)
        {
            id_recaudo = pdm.IdRecaudo.ToString();
            // aplicacion takes the model's UserId.
            aplicacion = pdm.UserId;

            url_respuesta = pdm.UrlResponse;
            tipo_forma_pago = pdm.TypePaymentMethod .GetHashCode();
            forma_pago = pdm.PaymentMethod.GetHashCode();
            // Every status built from a payment model starts at code 1.
            cod_estado = 1;
            fec_ult_estado = DateTime.Now;
            url_confirmacion = pdm.urlConfirmation;
            // The sync dates are set to null explicitly. The sync codes and errors are null by
            // default, so both targets start with no sync recorded.
            fec_estado_sync_pp = null;
            fec_estado_sync_ec = null;
        }
    }
}
