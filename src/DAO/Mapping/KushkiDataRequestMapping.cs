/*
 * Maps the Kushki request record onto table kushki_datarequest, one column per mapped property.
 * idRecaudo is assigned, so the caller must set it before saving; the class carries AttrKushki,
 * not AttrPayments.
 */
using FluentNHibernate.Mapping;
using BRITEVEX.AdminPasarelas.DTOs;

namespace BRITEVEX.AdminPasarelas.DAO.Mapping
{
    [AttrKushki]
    public class KushkiDataRequestMapping : ClassMap<KushkiDataRequestDTO>
    {
        public KushkiDataRequestMapping()
        {
            Table("kushki_datarequest");
            Id(c => c.idRecaudo).GeneratedBy.Assigned();
            Map(c => c.description);
            Map(c => c.urlResponse);
            Map(c => c.urlConfirm);
            Map(c => c.token);
            Map(c => c.currencyCode);
            Map(c => c.totalAmmount);
            Map(c => c.subTotalAmmount);
            Map(c => c.iva);
            Map(c => c.fecha_rec);
        }
    }
}
