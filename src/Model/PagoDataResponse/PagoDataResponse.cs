/*
 * Target for XmlSerializer when reading a Pago response whose root element is named data. Each
 * property maps to the child element named in its attribute.
 */
using System.Xml.Serialization;

namespace BRITEVEX.AdminPasarelas.Model.PagoDataResponse
{
    [XmlRoot(ElementName = "data")]
    public class PagoDataResponse
    {
        [XmlElement("message")]
        public string message { get; set; }

        [XmlElement("codRespuesta")]
        public string codRespuesta { get; set; }

        [XmlElement("codAut")]
        public string codAut { get; set; }

        [XmlElement("franchise")]
        public string franchise { get; set; }
        [XmlElement("quotas")]
        public string quotas { get; set; }

        [XmlElement("purchaseCode")]
        public string purchaseCode { get; set; }

        /// <summary>
        /// valor, iva and fecha are kept as strings like every other field, so parsing numbers and
        /// dates is left to the caller.
        /// </summary>
        [XmlElement("valor")]
        public string valor { get; set; }

        [XmlElement("iva")]
        public string iva { get; set; }

        [XmlElement("lastCard")]
        public string lastCard { get; set; }

        [XmlElement("fecha")]
        public string fecha { get; set; }

        /// <summary>
        /// Two fixed tax slots indexed 0 and 1; a response with more taxes has no place for them
        /// here.
        /// </summary>
        [XmlElement("taxName0")]
        public string taxName0 { get; set; }

        [XmlElement("taxValue0")]
        public string taxValue0 { get; set; }

        [XmlElement("taxName1")]
        public string taxName1 { get; set; }

        [XmlElement("taxValue1")]
        public string taxValue1 { get; set; }
    }
}
