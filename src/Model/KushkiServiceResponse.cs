/*
 * Flat result of a Kushki transaction lookup keyed by idRecaudo, holding status, date, bank and
 * authorization codes, and the amount with its iva.
 */
using System;

namespace BRITEVEX.AdminPasarelas.Model
{
    public class KushkiServiceResponse
    {
        public string idRecaudo { get; set; }
        public string status { get; set; }
        public DateTime transactionDate { get; set; }
        public string cus { get; set; }
        public int transactionCycle { get; set; }
        public string bankId { get; set; }
        public string bankName { get; set; }
        public string codAuth { get; set; }
        public string codRespuesta { get; set; }
        public decimal amount { get; set; }
        public decimal iva { get; set; }
    }
}
