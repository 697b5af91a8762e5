/*
 * Maps payment references onto payments_trans_req_references, each row holding one reference
 * string tied to an id_recaudo, with a database-generated id_reference.
 */
using FluentNHibernate.Mapping;
using BRITEVEX.AdminPasarelas.DTOs;

namespace BRITEVEX.AdminPasarelas.DAO.Mapping
{
    [AttrPayments]
    public class TransactionRequestReferencesMapping : ClassMap<TransactionRequestReferences>
    {
        public TransactionRequestReferencesMapping()
        {
            Table("payments_trans_req_references");

            Id(c => c.id_reference).GeneratedBy.Identity();

            Map(c => c.id_recaudo);
            Map(c => c.reference);
           
        }
    }
}
