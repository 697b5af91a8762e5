/*
 * Holds the result of a hosted-transaction lookup and can be filled from three sources: the
 * service's PSEHostingTransactionInformationReturn, a string dictionary read key by key, or
 * nothing at all. ToString turns the filled object back into an XML fragment with no namespace
 * attributes. The outer getTransactionInformationHostingResponse only wraps one result, which is
 * how ThreadControlPayment builds it.
 */
using System.Collections.Generic;
using BRITEVEX.AdminPasarelas.PSEHostingService;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System;

namespace BRITEVEX.AdminPasarelas.Model
{
    public class getTransactionInformationHostingResponse
    {
        public getTransactionInformationHostingResult getTransactionInformationHostingResult { get; set; }
    }
    public class getTransactionInformationHostingResult
    {
        /// <summary>
        /// A parameterless constructor is what XmlSerializer needs to handle this type in ToString.
        /// </summary>
        public getTransactionInformationHostingResult()
        {

        }

        /// <summary>
        /// Accepts an id but stores nothing, so every property keeps its default value.
        /// </summary>
        public getTransactionInformationHostingResult(string idRecaudo)
        {
        }

        /// <summary>
        /// Copies the service result field for field. ReturnCode is converted to text with
        /// ToString, and a null ptir throws NullReferenceException at the first access.
        /// </summary>
        public getTransactionInformationHostingResult(
            PSEHostingTransactionInformationReturn ptir)
        {
            this.ReturnCode = ptir.ReturnCode.ToString();
            this.ErrorMessage = ptir.ErrorMessage;
            this.State = ptir.State;
            this.PaymentID = ptir.PaymentID;
            this.Amount = ptir.Amount;
            this.VATAmount = ptir.VATAmount;
            this.BankCode = ptir.BankCode;
            this.BankName = ptir.BankName;
            this.ServiceCode = ptir.ServiceCode;
            this.TrazabilityCode = ptir.TrazabilityCode;
            this.CycleNumber = ptir.CycleNumber;
            this.Reference1 = ptir.Reference1;
            this.Reference2 = ptir.Reference2;
            this.Reference3 = ptir.Reference3;
            this.SolicitedDate = ptir.SolicitedDate;
        }

        /// <summary>
        /// Every key is optional: an absent key leaves its property at the default (null, 0 or
        /// DateTime.MinValue). Numbers and dates go through Parse without a format provider, so
        /// they are read with the current thread culture. A malformed value throws FormatException
        /// and aborts the whole construction, and a null dictionary throws at the first
        /// TryGetValue.
        /// </summary>
        public getTransactionInformationHostingResult(Dictionary<string, string> dic)
        {
            string returncode = null;

            if (dic.TryGetValue("ReturnCode", out returncode))
            {
                this.ReturnCode = returncode;
            }

            string ErrorMessage = null;

            if (dic.TryGetValue("ErrorMessage", out ErrorMessage))
            {
                this.ErrorMessage = ErrorMessage;
            }

            string State = null;

            if (dic.TryGetValue("State", out State))
            {
                // Only these five exact, case-sensitive texts are mapped; any other text, such as
                // "ok", leaves State at its default value.
                switch (State)
                {
                    case "OK":
                        this.State = PSEHostingTransactionState.OK;
                        break;
                    case "CREATED":
                        this.State = PSEHostingTransactionState.CREATED;
                        break;
                    case "FAILED":
                        this.State = PSEHostingTransactionState.FAILED;
                        break;
                    case "NOT_AUTHORIZED":
                        this.State = PSEHostingTransactionState.NOT_AUTHORIZED;
                        break;
                    case "PENDING":
                        this.State = PSEHostingTransactionState.PENDING;
                        break;
                }
            }

            string PaymentID = null;

            if (dic.TryGetValue("PaymentID", out PaymentID))
            {
                this.PaymentID = PaymentID;
            }

            string Amount = null;

            if (dic.TryGetValue("Amount", out Amount))
            {
                // Parsing follows the current culture's separators, so the same text can give
                // different amounts on threads with different cultures.
                this.Amount = decimal.Parse(Amount);
            }

            string VATAmount = null;

            if (dic.TryGetValue("VATAmount", out VATAmount))
            {
                this.VATAmount = decimal.Parse(VATAmount);
            }

            string BankCode = null;

            if (dic.TryGetValue("BankCode", out BankCode))
            {
                this.BankCode = BankCode;
            }

            string BankName = null;

            if (dic.TryGetValue("BankName", out BankName))
            {
                this.BankName = BankName;
            }

            string ServiceCode = null;

            if (dic.TryGetValue("ServiceCode", out ServiceCode))
            {
                this.ServiceCode = ServiceCode;
            }

            string TrazabilityCode = null;

            if (dic.TryGetValue("TrazabilityCode", out TrazabilityCode))
            {
                this.TrazabilityCode = TrazabilityCode;
            }

            string CycleNumber = null;

            if (dic.TryGetValue("CycleNumber", out CycleNumber))
            {
                // int.Parse accepts only integral text: "12" works, while "12.0" throws.
                this.CycleNumber = int.Parse(CycleNumber);
            }

            string Reference1 = null;

            if (dic.TryGetValue("Reference1", out Reference1))
            {
                this.Reference1 = Reference1;
            }

            string Reference2 = null;

            if (dic.TryGetValue("Reference2", out Reference2))
            {
                this.Reference2 = Reference2;
            }

            string Reference3 = null;

            if (dic.TryGetValue("Reference3", out Reference3))
            {
                this.Reference3 = Reference3;
            }

            string SolicitedDate = null;

            if (dic.TryGetValue("SolicitedDate", out SolicitedDate))
            {
                this.SolicitedDate = DateTime.Parse(SolicitedDate);
            }

        }

        public string ReturnCode { get; set; }
        public string ErrorMessage { get; set; }
        public PSEHostingTransactionState State { get; set; }
        public string PaymentID { get; set; }
        public decimal Amount { get; set; }
        public decimal VATAmount { get; set; }
        public string BankCode { get; set; }
        public string BankName { get; set; }
        public string ServiceCode { get; set; }
        public string TrazabilityCode { get; set; }
        public int CycleNumber { get; set; }
        public string Reference1 { get; set; }
        public string Reference2 { get; set; }
        public string Reference3 { get; set; }
        public DateTime SolicitedDate { get; set; }

        public override string ToString()
        {
            // Mapping the empty prefix to the empty namespace keeps the xmlns:xsi and xmlns:xsd
            // attributes off the root element.
            XmlSerializer dataXmlSerializer = new XmlSerializer(this.GetType());
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            MemoryStream hdrMemStream = new MemoryStream();
            dataXmlSerializer.Serialize(hdrMemStream, this, ns);
            // The stream is rewound because serializing leaves the position at the end, and
            // reading from there would return an empty string.
            hdrMemStream.Position = 0;
            StreamReader hdrStreamReader = new StreamReader(hdrMemStream, Encoding.UTF8);
            string xml = hdrStreamReader.ReadToEnd();
            // Removes the declaration line when it appears in exactly this form, so the result can
            // be embedded as a fragment.
            xml = xml.Replace("<?xml version=\"1.0\"?>\r\n", "");

            return xml;
        }
    }
}
