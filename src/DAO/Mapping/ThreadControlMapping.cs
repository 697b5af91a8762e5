/*
 * Maps thread control entries onto payments_thread_control. Like the other payment tables, the
 * class is tagged AttrPayments.
 */
using FluentNHibernate.Mapping;
using BRITEVEX.AdminPasarelas.DTOs;

namespace BRITEVEX.AdminPasarelas.DAO.Mapping
{
    [AttrPayments]
    public class ThreadControlMapping : ClassMap<ThreadControl>
    {
        public ThreadControlMapping()
        {
            Table("payments_thread_control");

            // With identity, the database generates idThread on insert, so its value is known only
            // after the record is saved.
            Id(c => c.idThread).GeneratedBy.Identity();

            Map(c => c.id_recaudo);
            Map(c => c.time_start);
            Map(c => c.time_stop);
            Map(c => c.type_thread);
            Map(c => c.error);
            Map(c => c.error_description);

        }
    }
}
