namespace BRITEVEX.AdminPasarelas.PSEHostingService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PSEHostingWSSoap", Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public partial class PSEHostingWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public PSEHostingWS() {
            this.Url = global::BRITEVEX.AdminPasarelas.Properties.Settings.Default.SM_AdminPasarelas_PSEHostingService_PSEHostingWS;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.achcolombia.com.co/PSEHostingWS/createTransactionPaymentHosting", RequestNamespace="http://www.achcolombia.com.co/PSEHostingWS", ResponseNamespace="http://www.achcolombia.com.co/PSEHostingWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PSEHostingCreateTransactionReturn createTransactionPaymentHosting(int ticketOfficeID, decimal amount, decimal vatAmount, string paymentID, string paymentDescription, string referenceNumber1, string referenceNumber2, string referenceNumber3, string serviceCode, string email, PSEHostingField[] fields, string entity_url) {
            object[] results = this.Invoke("createTransactionPaymentHosting", new object[] {
                        ticketOfficeID,
                        amount,
                        vatAmount,
                        paymentID,
                        paymentDescription,
                        referenceNumber1,
                        referenceNumber2,
                        referenceNumber3,
                        serviceCode,
                        email,
                        fields,
                        entity_url});
            return ((PSEHostingCreateTransactionReturn)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.achcolombia.com.co/PSEHostingWS/getTransactionInformationHosting", RequestNamespace="http://www.achcolombia.com.co/PSEHostingWS", ResponseNamespace="http://www.achcolombia.com.co/PSEHostingWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PSEHostingTransactionInformationReturn getTransactionInformationHosting(int ticketOfficeID, string password, string paymentID) {
            object[] results = this.Invoke("getTransactionInformationHosting", new object[] {
                        ticketOfficeID,
                        password,
                        paymentID});
            return ((PSEHostingTransactionInformationReturn)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public class PSEHostingCreateTransactionReturn {
        
        private PSEHostingCreateTransactionReturnCode returnCodeField;
        
        private string paymentIdentifierField;
        
        private string errorMessageField;
        
        /// <remarks/>
        public PSEHostingCreateTransactionReturnCode ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public string PaymentIdentifier {
            get {
                return this.paymentIdentifierField;
            }
            set {
                this.paymentIdentifierField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public class PSEHostingTransactionInformationReturn {
        
        private PSEHostingTransactionInformationReturnCode returnCodeField;
        
        private string errorMessageField;
        
        private PSEHostingTransactionState stateField;
        
        private string paymentIDField;
        
        private decimal amountField;
        
        private decimal vATAmountField;
        
        private string bankCodeField;
        
        private string bankNameField;
        
        private string serviceCodeField;
        
        private string trazabilityCodeField;
        
        private int cycleNumberField;
        
        private string reference1Field;
        
        private string reference2Field;
        
        private string reference3Field;
        
        private System.DateTime solicitedDateField;
        
        /// <remarks/>
        public PSEHostingTransactionInformationReturnCode ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        /// <remarks/>
        public PSEHostingTransactionState State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public string PaymentID {
            get {
                return this.paymentIDField;
            }
            set {
                this.paymentIDField = value;
            }
        }
        
        /// <remarks/>
        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        public decimal VATAmount {
            get {
                return this.vATAmountField;
            }
            set {
                this.vATAmountField = value;
            }
        }
        
        /// <remarks/>
        public string BankCode {
            get {
                return this.bankCodeField;
            }
            set {
                this.bankCodeField = value;
            }
        }
        
        /// <remarks/>
        public string BankName {
            get {
                return this.bankNameField;
            }
            set {
                this.bankNameField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceCode {
            get {
                return this.serviceCodeField;
            }
            set {
                this.serviceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string TrazabilityCode {
            get {
                return this.trazabilityCodeField;
            }
            set {
                this.trazabilityCodeField = value;
            }
        }
        
        /// <remarks/>
        public int CycleNumber {
            get {
                return this.cycleNumberField;
            }
            set {
                this.cycleNumberField = value;
            }
        }
        
        /// <remarks/>
        public string Reference1 {
            get {
                return this.reference1Field;
            }
            set {
                this.reference1Field = value;
            }
        }
        
        /// <remarks/>
        public string Reference2 {
            get {
                return this.reference2Field;
            }
            set {
                this.reference2Field = value;
            }
        }
        
        /// <remarks/>
        public string Reference3 {
            get {
                return this.reference3Field;
            }
            set {
                this.reference3Field = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime SolicitedDate {
            get {
                return this.solicitedDateField;
            }
            set {
                this.solicitedDateField = value;
            }
        }
    }
}
