/*
 * Flat row of a Kushki payment request, keyed by collection id. It is built from the nested
 * KushkiData model, and its members are virtual so NHibernate can proxy it.
 */
using BRITEVEX.AdminPasarelas.Model;
using System;

namespace BRITEVEX.AdminPasarelas.DTOs
{
    public class KushkiDataRequestDTO
    {
        public virtual string idRecaudo { get; set; }
        public virtual string description { get; set; }
        public virtual string urlResponse { get; set; }
        public virtual string urlConfirm { get; set; }
        public virtual string token { get; set; }
        public virtual string currencyCode { get; set; }
        public virtual decimal totalAmmount { get; set; }
        public virtual decimal subTotalAmmount { get; set; }
        public virtual decimal iva { get; set; }
        public virtual DateTime fecha_rec { get; set; }

        public KushkiDataRequestDTO() { }

        /// <summary>
        /// Flattens data.purchaseData into the row, so purchaseData must not be null. idRecaudo
        /// comes from the purchase code, and fecha_rec is stamped with the local current time.
        /// </summary>
        public KushkiDataRequestDTO(KushkiData data) {
            this.idRecaudo = data.purchaseData.purchaseCode;
            this.description = data.additionalObservations;
            this.urlResponse = data.urlResponse;
            this.urlConfirm = data.urlConfirm;
            this.token = data.token;
            this.currencyCode = data.purchaseData.currencyCode;
            this.totalAmmount = data.purchaseData.totalAmount;
            this.subTotalAmmount = data.purchaseData.subTotalAmount;
            this.iva = data.purchaseData.iva;
            this.fecha_rec = DateTime.Now;
        }
    }
}
