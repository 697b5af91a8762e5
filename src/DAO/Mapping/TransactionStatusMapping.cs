/*
 * Maps the per-transaction status row onto payments_transaction_status. RepositoryPayments updates
 * it with raw SQL keyed by id_recaudo, touching only some of these columns in each statement.
 */
using FluentNHibernate.Mapping;
using BRITEVEX.AdminPasarelas.DTOs;

namespace BRITEVEX.AdminPasarelas.DAO.Mapping
{
    [AttrPayments]
    public class TransactionStatusMapping : ClassMap<TransactionStatus>
    {
        public TransactionStatusMapping()
        {
            Table("payments_transaction_status");

            Id(c => c.id_recaudo).GeneratedBy.Assigned();

            Map(c => c.aplicacion);
            Map(c => c.url_respuesta);
            Map(c => c.tipo_forma_pago);
            Map(c => c.forma_pago);
            Map(c => c.cod_estado);
            Map(c => c.fec_ult_estado); 
            Map(c => c.txt_response);
            Map(c => c.txt_confirmation);
            Map(c => c.xml_request);
            // The _pp and _ec groups (code, date, error) are written together by
            // UpdateTransaccionStatus, which sets both dates to the current time rather than to
            // the values held here.
            Map(c => c.cod_estado_sync_pp);
            Map(c => c.fec_estado_sync_pp);
            Map(c => c.error_estado_sync_pp);
            Map(c => c.cod_estado_sync_ec);
            Map(c => c.fec_estado_sync_ec);
            Map(c => c.error_estado_sync_ec);
            Map(c => c.url_confirmacion);
         
     
        }
    }
}
