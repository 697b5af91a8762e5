/*
 * Row shape for a Kushki response keyed by idRecaudo; members are virtual so NHibernate can proxy
 * the entity.
 */
using System;

namespace BRITEVEX.AdminPasarelas.DTOs
{
    public class KushkiDataResponseDTO
    {
        public virtual string idRecaudo { get; set; }
        public virtual string token { get; set; }
        public virtual string urlRedirect { get; set; }
        public virtual string trazabilityCode { get; set; }
        public virtual string code { get; set; }
        public virtual string message { get; set; }
        public virtual string status { get; set; }
        public virtual string codTransaction { get; set; }
        public virtual DateTime fec_proc { get; set; }
        public virtual int transactionCycle { get; set; }
        /// <summary>
        /// Nullable, so the column may stay empty, while fec_proc is always filled by the
        /// repository update.
        /// </summary>
        public virtual DateTime? transactionDate { get; set; }
        public virtual string bankId { get; set; }
        public virtual string codAuth { get; set; }
    }
}
