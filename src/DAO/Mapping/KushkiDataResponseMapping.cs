/*
 * Maps the Kushki response record onto kushki_dataresponse, with one column per mapped property
 * and a caller-assigned idRecaudo as key.
 */
using FluentNHibernate.Mapping;
using BRITEVEX.AdminPasarelas.DTOs;

namespace BRITEVEX.AdminPasarelas.DAO.Mapping
{
    [AttrKushki]
    public class KushkiDataResponseMapping : ClassMap<KushkiDataResponseDTO>
    {
        public KushkiDataResponseMapping()
        {
            Table("kushki_dataresponse");
            // Assigned means NHibernate never generates this key, so idRecaudo must be set before
            // the record is saved.
            Id(c => c.idRecaudo).GeneratedBy.Assigned();
            Map(c => c.token);
            Map(c => c.urlRedirect);
            Map(c => c.trazabilityCode);
            Map(c => c.code);
            Map(c => c.message);
            Map(c => c.status);
            Map(c => c.codTransaction);
            Map(c => c.fec_proc);
            Map(c => c.transactionCycle);
            Map(c => c.transactionDate);
            Map(c => c.bankId);
            Map(c => c.codAuth);
        }
    }
}
