/*
 * Base for payment providers. The constructor fixes the thread culture, getXmlData turns any
 * serializable object into compact single-line XML, and PaymentProcess stores the incoming payment
 * as request, status, detail and reference records. Subclasses call base.PaymentProcess first to
 * get those records stored, then supply their own request, response handling, result page and
 * confirmation.
 */
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.Model;
using BRITEVEX.AdminPasarelas.Services;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace BRITEVEX.AdminPasarelas.Proveedores
{
    public abstract class PaymentGateway : IPaymentGateway
    {
        public PaymentGateway()
        {
            // Setting both cultures on the current thread makes later formatting and parsing on
            // that thread follow Colombian Spanish conventions, including currency, dates and
            // decimal.Parse. Other threads keep their own culture.
            System.Globalization.CultureInfo objLanguage = System.Globalization.CultureInfo.GetCultureInfo("es-CO");
            System.Threading.Thread.CurrentThread.CurrentCulture = objLanguage;
            Thread.CurrentThread.CurrentUICulture = objLanguage;
        }

        public string getXmlData(object data)
        {
            XmlSerializer dataXmlSerializer = new XmlSerializer(data.GetType());
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps the xmlns:xsi and xmlns:xsd
            // attributes off the output.
            ns.Add("", "");
            MemoryStream hdrMemStream = new MemoryStream();
            //sin declaracion ni sangria
            XmlWriter hdrWriter = XmlWriter.Create(hdrMemStream, new XmlWriterSettings() { OmitXmlDeclaration = true });
            dataXmlSerializer.Serialize(hdrWriter, data, ns);
            // Flush is needed before reading because the writer buffers output; without it the
            // stream could be empty or truncated.
            hdrWriter.Flush();
            hdrMemStream.Position = 0;
            StreamReader hdrStreamReader = new StreamReader(hdrMemStream, Encoding.UTF8);
            string xml = hdrStreamReader.ReadToEnd();
            // Strips line breaks and two- or four-space gaps between tags so the XML travels as a
            // single line.
            xml = xml.Replace("<?xml version=\"1.0\"?>\r\n", "").Replace("\r\n", "").Replace(">  <", "><").Replace(">    <", "><");

            return xml;
        }

        /// <summary>
        /// Writes records in a fixed order: the request, then the status, then one row per detail
        /// and one per payment reference, each tagged with the IdRecaudo text. Null or empty lists
        /// add nothing. The method returns null, so subclasses build their own PaymentRequest.
        /// </summary>
        public virtual PaymentRequest PaymentProcess(PaymentDataModel parametros)
        {
            TransactionServices tService = Helper.GetService();
            TransactionRequest tr = new TransactionRequest(parametros);
            tService.InsertTransactionRequest(tr);

            TransactionStatus ts = new TransactionStatus(parametros);
            tService.InsertTransactionStatus(ts);

            if (parametros.Details != null && parametros.Details.Count > 0)
            {
                parametros.Details.ForEach(pd =>
                {
                    TransactionRequestDetails trd = new TransactionRequestDetails(pd, parametros.IdRecaudo.ToString());
                    tService.InsertTransactionRequestDetails(trd);
                });
            }

            if (parametros.ReferenciasPago != null && parametros.ReferenciasPago.Count > 0)
            {
                parametros.ReferenciasPago.ForEach(pr =>
                {
                    TransactionRequestReferences trf = new TransactionRequestReferences(pr, parametros.IdRecaudo.ToString());
                    tService.InsertTransactionRequestReferences(trf);
                });
            }
            return null;
        }


        public abstract PaymentProcessResponse PaymentProcessResponse(string arg);

        public abstract string GetResultProcess(string idRecaudo);

        public abstract PaymentConfirmResponse PaymentProcessConfirm(string transactionId);

    }
}
