/*
 * Maps transaction request detail lines onto payments_trans_req_details; each row links back
 * through its id_recaudo column, not through an NHibernate relation.
 */
using FluentNHibernate.Mapping;
using BRITEVEX.AdminPasarelas.DTOs;

namespace BRITEVEX.AdminPasarelas.DAO.Mapping
{
    [AttrPayments]
    public class TransactionRequestDetailMapping : ClassMap<TransactionRequestDetails>
    {
        public TransactionRequestDetailMapping()
        {
            Table("payments_trans_req_details");

            // id_detail comes from a database identity column.
            Id(c => c.id_detail).GeneratedBy.Identity();

            Map(c => c.id_recaudo);
            Map(c => c.description);
            Map(c => c.totalAmmount);
            Map(c => c.taxReturnBase);
            Map(c => c.tax);
        }
    }
}
