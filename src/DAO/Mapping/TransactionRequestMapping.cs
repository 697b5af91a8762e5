/*
 * Maps the incoming transaction request onto payments_transaction_request, one row per id_recaudo,
 * the same key value that the details, references, result and status tables also store.
 */
using FluentNHibernate.Mapping;
using BRITEVEX.AdminPasarelas.DTOs;

namespace BRITEVEX.AdminPasarelas.DAO.Mapping
{
    [AttrPayments]
    public class TransactionRequestMapping : ClassMap<TransactionRequest>
    {
        public TransactionRequestMapping()
        {
            Table("payments_transaction_request");

            // id_recaudo is set by the caller, not generated, so it must be filled before the
            // request is saved.
            Id(c => c.id_recaudo).GeneratedBy.Assigned();

            Map(c => c.url_respuesta);
            Map(c => c.tipo_forma_pago);
            Map(c => c.forma_pago);
            Map(c => c.userId);
            Map(c => c.currency);
            Map(c => c.description);
            Map(c => c.totalAmmount);
            Map(c => c.taxReturnBase);
            Map(c => c.tax);
            Map(c => c.fec_recive_req);
            Map(c => c.buyerEmail); 
            Map(c => c.ipAddress);
            Map(c => c.url_confirmacion);
        }
    }
}
