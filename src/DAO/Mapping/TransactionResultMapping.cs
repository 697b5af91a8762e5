/*
 * Maps the outcome of a transaction onto payments_transaction_result, one row per caller-assigned
 * id_recaudo.
 */
using FluentNHibernate.Mapping;
using BRITEVEX.AdminPasarelas.DTOs;

namespace BRITEVEX.AdminPasarelas.DAO.Mapping
{
    [AttrPayments]
    public class TransactionResultMapping : ClassMap<TransactionResult>
    {
        public TransactionResultMapping()
        {
            Table("payments_transaction_result");

            Id(c => c.id_recaudo).GeneratedBy.Assigned();

            Map(c => c.cod_respuesta);
            Map(c => c.message);
            Map(c => c.cod_aut);
            Map(c => c.franchise);
            // RepositoryPayments.UpdateTransactionResult rewrites every mapped column here except
            // ammount and tax, which keep the values stored when the row was first saved.
            Map(c => c.Quotas);
            Map(c => c.ammount);
            Map(c => c.tax);
            Map(c => c.date_transaction);
            Map(c => c.lastCard);
            Map(c => c.bank_code);
            Map(c => c.bank_name);
            Map(c => c.service_code);
            Map(c => c.cycle_number);
           
        }
    }
}
